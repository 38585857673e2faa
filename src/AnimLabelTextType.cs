/*
 * Types out a GuiLabel's text one character per Interval tick at playFPS. Start stores the label's
 * text and blanks the label. startTyping, addressed by GameObject name, types from the first
 * character, and skipTyping stops the timer and shows the full text.
 */
using UnityEngine;

public class AnimLabelTextType : MonoBehaviour
{
	public float playFPS = 30f;
	
	private GuiLabel obj;
	private string currentText;
	private int currentCharNum;
	private int playIntervalId;

	void Start ()
	{
		obj = gameObject.GetComponent (typeof(GuiLabel)) as GuiLabel;
		currentText = obj.text;
		obj.text = "";
	}
	
	void startTyping (string id)
	{
		if (id == name)
		{
			currentCharNum = 0;
			obj.text = "";

			// The first character appears at once instead of after one interval; with empty text
			// this call only clears the timer.
			typeChar (this, null);

			if (currentText.Length > 0)
			{
				float intervalDuration = 1 / playFPS;
				playIntervalId = Interval.SetInterval (intervalDuration, new TimerElapsed (typeChar), true);
			}
		}
	}
	
	void skipTyping (string id)
	{
		if (id == name)
		{
			Interval.ClearInterval (playIntervalId);
			obj.text = currentText;			
		}
	}
	
	void typeChar (object source, System.EventArgs e)
	{
		// After the last character the timer clears itself.
		if (currentCharNum < currentText.Length)
		{
			obj.text += currentText [currentCharNum];
			currentCharNum++;
		}
		else
		{
			Interval.ClearInterval (playIntervalId);
		}
	}
	
	void OnDisable ()
	{
		Interval.ClearInterval (playIntervalId);
	}
}
