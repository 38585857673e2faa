/*
 * Self-destroying pop-up run by timed Invoke steps. Start hides it and disables the OK button,
 * then the pop-up is coloured with the scene's team and opened. The shadow and contents fade in
 * after 0.15 and 0.5 seconds. Releasing OK runs the sequence in reverse, then makes the player
 * taunt and destroys the GameObject.
 */
using UnityEngine;

public class GuiPopup : MonoBehaviour 
{
	public GuiSpecialButton okButton;
	
	GuiObject obj;

	// Use this for initialization
	void Start () 
	{
		obj = (GuiObject)gameObject.GetComponent(typeof(GuiObject));
		obj.visible = false;
		
		// OK stays unclickable until showContent, so the pop-up cannot be closed while it is still
		// opening.
		okButton.MouseEnabled = false;
		okButton.MouseEvent += okButtonHandle;
		
		Invoke("colorizeGUI",0);
		Invoke("showPopup",0);
	}
	
	void colorizeGUI()
	{
		GameObject sceneMasterGO = GameObject.Find("SceneMaster");
		SceneMasterFG sceneMaster = sceneMasterGO.GetComponent(typeof(SceneMasterFG)) as SceneMasterFG;
		
		BroadcastMessage("setTeamColor", sceneMaster.playOnSide);
		BroadcastMessage("resetFromColor",SendMessageOptions.DontRequireReceiver);
		
	}
	
	void okButtonHandle(object sender, MouseEventArgs args)
	{
		switch(args.Type)
		{
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver: okButton.playOverAnim();break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut: okButton.playOutAnim(); break;
			// Disabling the button first keeps a second release from restarting the hide sequence.
			case MouseInteraction.MouseUp: okButton.MouseEnabled = false;hidePopup(); break;	
		}
	}
	
	void showPopup()
	{
		obj.visible = true;
		
		BroadcastMessage("goToSize",name);
		
		Invoke("showShadow",0.15f);
		Invoke("showContent",0.5f);
		
	}
	
	
	void showShadow()
	{
		BroadcastMessage("goToColor","BackShadow");
	}
	
	void showContent()
	{
		okButton.MouseEnabled = true;
		BroadcastMessage("goToColor","Contents");
	}
	
	void hidePopup()
	{
		BroadcastMessage("comeFromColor","Contents");
		Invoke("hidePanel",0.2f);
	}
	
	void hidePanel()
	{
		BroadcastMessage("comeFromColor","BackShadow");
		BroadcastMessage("comeFromSize",name);
		
		Invoke("onPopupGone",0.35f);
		
	}
	
	void onPopupGone()
	{
		
		
		
		obj.visible =false;
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if(player != null)
		{
			PlayerStateMaster pl = player.GetComponent(typeof(PlayerStateMaster)) as PlayerStateMaster;
			pl.DoTaunt();
		}
		
		Destroy(gameObject);
		
	}
	
}
