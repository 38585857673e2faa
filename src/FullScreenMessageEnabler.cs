/*
 * Shows this object's GuiGroup only while the full-screen setting is enabled. The setting is
 * applied on start and again whenever the static value changes.
 */
using UnityEngine;

public class FullScreenMessageEnabler : MonoBehaviour
{
    bool prevState;

	// Use this for initialization
	void Start ()
    {
        prevState = ConfigParams.canGoFullScreen;
        GuiGroup gg = gameObject.GetComponent( typeof( GuiGroup ) ) as GuiGroup;
        if( gg != null )
        {
            gg.visible = ConfigParams.canGoFullScreen;
            Debug.Log( "gg.visible changed: " + ConfigParams.canGoFullScreen );
        }
        else
            Debug.Log( "Cannot find GUIGroup" );
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The group's visibility is written only when the value has changed since the last frame,
        // so a config load that finishes after Start still takes effect.
        if( ConfigParams.canGoFullScreen != prevState )
        {
            GuiGroup gg = gameObject.GetComponent( typeof( GuiGroup ) ) as GuiGroup;
            if( gg != null )
            {
                gg.visible = ConfigParams.canGoFullScreen;
                Debug.Log( "gg.visible changed: " + ConfigParams.canGoFullScreen );
            }
            else
                Debug.Log( "Cannot find GUIGroup" );
            prevState = ConfigParams.canGoFullScreen;
        }
	}
}
