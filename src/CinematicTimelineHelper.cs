/*
 * Holds the textures used to draw a cinematic timeline and the playhead. It records each frame
 * whether the left mouse button is held. The mouse-down and mouse-up handlers on this object only
 * write log messages.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CinematicTimelineHelper : MonoBehaviour
{
    public Texture2D timelineTopLeft;

    public Texture2D timelineLayer;

    public Texture2D timelineTopFrames;
    public Texture2D timelineFrames;

    public Texture2D timelineKFBegin;
    public Texture2D timelineKFMiddle;
    public Texture2D timelineKFEnd;
    public Texture2D timelineKFUnique;

    public Texture2D playhead;
    public Texture2D playheadLine;

    public bool mouseDown;

    int firstValue, secondValue;
    public CinematicTimelineHelper()
    {
    }
    private void Awake()
    {
        mouseDown = false;
    }

    private void Update()
    {
        // Overwritten on every Update, so it reflects the button state of the current frame only.
        mouseDown = Input.GetMouseButton(0);
    }

    void OnMouseDown()
    {
        Debug.Log("Mouse Down");
    }

    void OnMouseUp()
    {
        Debug.Log("Mouse Up");
    }
}
