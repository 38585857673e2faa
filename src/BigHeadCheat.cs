/*
 * Scales each listed head bone uniformly by headScale while the BIGHEADS cheat is on.
 */
using UnityEngine;

public class BigHeadCheat : MonoBehaviour
{
    public bool isCheatEnabled = false;
    public GameObject[] headBone;
    public float headScale = 2f;
	// Use this for initialization
	void Start ()
    {
	
	}
	
    void OnEnable() 
    {
        isCheatEnabled = CheatMaster.instance.HasCheatEnabled( CheatMaster.BIGHEADS );
    }
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// This runs after animation each frame, so the scale is reapplied over the clips. The cheat
    /// state is read only in OnEnable.
    /// </summary>
    void LateUpdate() 
    {
        if( isCheatEnabled && headBone != null )
        {
            for( int i = 0; i < headBone.Length; ++i )
            {
                Transform t = headBone[ i ].transform;
                Vector3 v = new Vector3( headScale, headScale, headScale );
                t.localScale = v;	
            }
        }
    }
}
