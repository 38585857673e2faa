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
            // Only the player entering starts the build.
            if (c.gameObject.tag == "Player")
                build.StartBuilding();
    }

    void OnTriggerExit(Collider c)
    {
            if (c.gameObject.tag == "Player")
                build.StopBuilding();
    }

}
