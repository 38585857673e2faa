using UnityEngine;

public class PickerTest : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame; logs the event type and object name whenever index 0 has an event.
        GuiEvent evt = Picker3D.GetLastEvent(0);
        if (evt != null)
        {
            Debug.Log(string.Format("{0} on {1}", evt.type, evt.go.name));
        }
    }
}
