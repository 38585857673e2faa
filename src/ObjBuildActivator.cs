using UnityEngine;

public class ObjBuildActivator : MonoBehaviour
{

    public ObjBuild build;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider c)
    {
            // Any collider entering starts the build, not only the player.
            build.StartBuilding();
    }

    void OnTriggerExit(Collider c)
    {
            build.StopBuilding();
    }

}
