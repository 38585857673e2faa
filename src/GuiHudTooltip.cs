/*
 * Tooltip singleton that sizes itself to its text and slides in and out through
 * AnimPositionFromTo. A show resets its y, sets the height from the measured text and can set a
 * timed hide. Each show or hide cancels pending Invokes, so an older timer can't close newer text.
 */
using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Awake run in the editor too.
/// </summary>
[ExecuteInEditMode]
public class GuiHudTooltip : GuiObjectContainer
{
    public static GuiHudTooltip instance;
	
	GuiLabel TextObject;

	AnimPositionFromTo anim;
	float minDuration = 3f;
	float timePerChar = 0.065f;
	int minHeight = 44;	// this is the area over text that contains shadows and reflection
	int minLineHeight = 5; // normally, height calc is ok, but sometimes not
	
	void Awake()
	{
        instance = this;
		visible = false;
        TextObject = GetComponentInChildren(typeof(GuiLabel)) as GuiLabel;
		anim = gameObject.GetComponent(typeof(AnimPositionFromTo)) as AnimPositionFromTo;
	}
	
	int getTextHeight()
	{
		GUIStyle label;
		if (TextObject.GUISkin == null)
        {
            label = TextObject.GUIStyle;
        }
        else
        {
            label = TextObject.GUISkin.GetStyle("Label");
        }
		
		Vector2 textDimensions = label.CalcSize(new GUIContent( TextObject.text));
		// The text is measured as one line and split by the label width: 500 px of text in a 200
		// px label gives ceil(2.5) = 3 lines.
		float textLines = Mathf.Ceil( textDimensions.x / TextObject.finalRect.width );
		
		// With a 20 px line that is 3 × (20 + 5) + 44 = 119 px.
		return (int)(textLines * ( textDimensions.y + minLineHeight)) + minHeight ;
		
	}
	
	void setHeight()
	{
		height = getTextHeight();
	}
	
	public void showTooltip()
	{
		visible = true;
		anim.goToPosition(name);
		
	}
	
    /// <summary>
    /// The display time is 3 s plus 0.065 s per character, so 40 characters stay for 5.6 s.
    /// </summary>
    public void showTooltip(string text)
    {
		// algoritmo que calcula cuanto tiempo debe estar visible el tooltip :S
		float dur = minDuration + (text.Length * timePerChar);
		showTooltip(text, dur);
		
		Debug.Log(dur);
    }
    
    public void showTooltip(string text, float duration)
    {
        CancelInvoke();
        setText(text);
        showTooltip();
        
        // A duration of zero or less sets no timer, so the tooltip stays until it is hidden.
        if (duration > 0)
		{
			Invoke("hideTooltip", duration);
		}
    }
    
    public void hideTooltip()
    {
		CancelInvoke();
        anim.comeFromPosition(name);
        // It becomes invisible only after the slide-out, which takes positionFromDuration seconds.
        Invoke("onHidden", anim.positionFromDuration);
    }
    
    public void HideToolTipNow()
    {
		CancelInvoke();
		visible = false;
    }

		
	void onHidden ()
	{
		visible = false;
	}

	public void setText(string text)
	{
		// The label is found again if needed, so setText works even when Awake has not run.
		if(TextObject == null)
		{
			TextObject = GetComponentInChildren(typeof(GuiLabel)) as GuiLabel;
		}
		TextObject.text = text;
		setHeight();
		
		// Resetting y to the animation's start keeps the next slide-in from starting where the
		// last one stopped.
		y = (int)anim.positionFrom.y;
	}
	
}
