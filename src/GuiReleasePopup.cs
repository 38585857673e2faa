/*
 * Pop-up container published through a static instance. Awake hides the animated panel and hooks
 * its single button. showPopup tints the pop-up with the selected character's team and plays size
 * and colour animations in timed steps, and hidePopup plays them back before hiding the panel and
 * its black backdrop. Releasing the button hides the results-win screen, and hovering recolours
 * it.
 */
using UnityEngine;

public class GuiReleasePopup : GuiObjectContainer
{
	public static GuiReleasePopup instance;
	
	
	
	

	public GuiObject bt1;
	
	public AnimSizeFromTo  animSize;
	public AnimColorFromTo animBlackColor;
	public AnimColorFromTo animShadowColor;
	public AnimColorFromTo animContentColor;
	

	public Color overColor = Color.white;
	public Color defaultColor ;
	
	
	
	
	GuiObject obj;

	void Awake()
	{
		instance = this;
		GuiObject master = (GuiObject)gameObject.GetComponent(typeof(GuiObject));
		master.visible = true;
		
		
		// The panel is the GuiObject carrying animSize, apart from this container, which stays
		// visible.
		obj = (GuiObject)animSize.gameObject.GetComponent(typeof(GuiObject));
		obj.visible = false;
		
		
		
		bt1.MouseEnabled = false;
		
		
		bt1.MouseEvent += b1Handler;
		
	}
	
	void colorizeGUI()
	{
		// With no character selected (-1), the current colours are kept.
		if(PlayerSession.selectedCharacter != -1)
			BroadcastMessage("setTeamColor", PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetTeam(), SendMessageOptions.DontRequireReceiver);
	}
	
	
	public void showPopup()
	{
		bt1.MouseEnabled = true;
		
		colorizeGUI();
		
		obj.visible = true;
		
		animSize.goToSize(animSize.name);
		animBlackColor.goToColor(animBlackColor.name);
		
		Invoke("showShadow",0.15f);
		Invoke("showContent",0.5f);
		
	}
	
	/// <summary>
	/// True from showPopup until the hide sequence finishes.
	/// </summary>
	public bool IsErrorPopupVisible()
	{
		return obj.visible;
	}
	
	void showShadow()
	{
		animShadowColor.goToColor(animShadowColor.name);
	}
	
	void showContent()
	{
		animContentColor.goToColor(animContentColor.name);
	}
	
	public void hidePopup()
	{
		animContentColor.comeFromColor(animContentColor.name);
		Invoke("hidePanel",0.2f);
	}
	
	void hidePanel()
	{
		animShadowColor.comeFromColor(animShadowColor.name);
		animSize.comeFromSize(animSize.name);
	
		
		Invoke("onPopupGone",0.35f);
		
	}
	
	void onPopupGone()
	{
		obj.visible =false;

		GuiTexture guiText = animBlackColor.GetComponent(typeof(GuiTexture)) as GuiTexture;
		guiText.visible = false;
	}
	
			
	
	private void b1Handler(object sender, MouseEventArgs args)
	{
		switch(args.Type)
		{
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver: bt1.color = overColor;break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut: bt1.color = defaultColor;break;
			
			case MouseInteraction.MouseUp:
				GuiResultsWinManager.instance.hideScreen();
				
				
				break;
		}
	}
	
	
	
}
