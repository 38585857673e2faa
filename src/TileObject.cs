using UnityEngine;

/// <summary>
/// Base for tile pieces; its Start, Update and LateUpdate bodies are empty.
/// </summary>
public class TileObject : MonoBehaviour 
{
	// Use this for initialization
	protected void Start () 
	{
	
	}
	
	// Update is called once per frame
	protected void Update () 
	{
	}
  
    protected void LateUpdate()
    {
	    
    }
}
