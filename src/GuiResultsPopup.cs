/*
 * Animates a results popup in and out. It starts hidden with its OK button disabled, then colours
 * itself by the scene's side and grows in through backdrop, shadow and contents steps. Releasing
 * OK sends hideScreen up the hierarchy. hidePopup reverses the steps, unlocks player input and
 * destroys the popup.
 */
using UnityEngine;

public class GuiResultsPopup : MonoBehaviour
{
	public GuiSpecialButton okButton;
	
	private GuiObject obj;
	
	void Start()
	{
		this.obj				= (GuiObject)this.gameObject.GetComponent(typeof(GuiObject));
		this.obj.visible		= false;
		this.okButton.MouseEnabled	= false;

		this.okButton.MouseEvent			+= okButtonHandle;

		// Run through Invoke instead of being called directly, so both happen after Start has
		// returned.
		Invoke("colorizeGUI", 0);
		Invoke("showPopup", 0);
	}
	
	private void colorizeGUI()
	{
		GameObject go		= GameObject.Find("SceneMaster");
		SceneMasterFG master	= go.GetComponent(typeof(SceneMasterFG)) as SceneMasterFG;
		this.BroadcastMessage("setTeamColor", master.playOnSide);
		this.BroadcastMessage("resetFromColor", SendMessageOptions.DontRequireReceiver);
	}
	
	private void okButtonHandle(System.Object sender, MouseEventArgs args)
	{
		switch(args.Type) 
		{
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver:		this.okButton.playOverAnim();	break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:		this.okButton.playOutAnim();	break;
			case MouseInteraction.MouseUp:			
				this.okButton.MouseEnabled = false;
				this.SendMessageUpwards("hideScreen");
				break;
		}
	}

	/// <summary>
	/// Size and black backdrop at 0 s, shadow at 0.15 s, contents at 0.5 s; OK accepts input only
	/// once the contents appear.
	/// </summary>
	private void	showPopup()
	{
		this.obj.visible = true;
		this.BroadcastMessage("goToSize", this.name);
		this.BroadcastMessage("goToColor", "Black");
		Invoke("showShadow", 0.15f);
		Invoke("showContent", 0.5f);
	}
	private void	showShadow()
	{
		this.BroadcastMessage("goToColor", "BackShadow");
	}
	private void	showContent()
	{
		this.okButton.MouseEnabled = true;
		this.BroadcastMessage("goToColor", "Contents");
	}
	
	/// <summary>
	/// Contents fade first, the shadow and size follow 0.2 s later, and the object is destroyed
	/// 0.35 s after that.
	/// </summary>
	private void	hidePopup()
	{
		this.BroadcastMessage("comeFromColor", "Contents");
		Invoke("hidePanel", 0.2f);
	}
	private void	hidePanel()
	{
		this.BroadcastMessage("comeFromColor", "BackShadow");
		this.BroadcastMessage("comeFromSize", this.name);
		Invoke("onPopupGone", 0.35f);
	}

	private void	onPopupGone()
	{
		this.obj.visible = false;
		PlayerStateMaster.SetInputLock( false );
		Destroy(gameObject);
	}

}
