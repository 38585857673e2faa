/*
 * A singleton help popup that plays its show and hide animations in timed stages. showPopup
 * enables the close button, tints the children with the selected character's team and shows the
 * panel. It starts the size and backdrop animations, then uses Invoke to bring in the shadow at
 * 0.15 s and the content at 0.5 s. Releasing the button calls hidePopup, which fades the content,
 * folds the panel 0.2 s later, and 0.35 s after that hides it and gives control back to the level
 * grid and the character name.
 */
using UnityEngine;
using System;

public class GuiHelpPopup : GuiObjectContainer
{
	public static GuiHelpPopup instance;
	
	public GuiObject bt1;
	
	public AnimSizeFromTo animSize;
	public AnimColorFromTo animBlackColor;
	public AnimColorFromTo animShadowColor;
	public AnimColorFromTo animContentColor;
	
	public Color defaultColor;
	public Color overColor = Color.white;
	
	private GuiObject obj;
	
	/// <summary>
	/// Sets instance, through which GuiLevelGridManager opens the popup. The animated panel starts
	/// hidden while this container stays visible.
	/// </summary>
	void Awake()
	{
		instance = this;
		
		GuiObject go = (GuiObject)gameObject.GetComponent(typeof(GuiObject));
		go.visible = true;
		
		obj = (GuiObject)animSize.gameObject.GetComponent(typeof(GuiObject));
		obj.visible = false;
		
		bt1.MouseEnabled = false;
		bt1.MouseEvent += new MouseEventHandler(b1Handler);
	}
	
	void colorizeGUI()
	{
		// A value of -1 means no character is selected, so no tint is sent. DontRequireReceiver
		// lets children without setTeamColor be skipped.
		if(PlayerSession.selectedCharacter != -1)			
			this.BroadcastMessage("setTeamColor", PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetTeam(), SendMessageOptions.DontRequireReceiver);
	}
	
	
	public void showPopup()
	{
		bt1.MouseEnabled = true;
		colorizeGUI();
		obj.visible = true;
		animSize.goToSize(animSize.name);
		animBlackColor.setColorFrom(animBlackColor.name);
		animBlackColor.goToColor(animBlackColor.name);
		
		Invoke("showShadow", 0.15f);
		Invoke("showContent", 0.5f);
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
		
		Invoke("hidePanel", 0.2f);
	}
	
	void hidePanel()
	{
		animBlackColor.comeFromColor(animBlackColor.name);
		animShadowColor.comeFromColor(animShadowColor.name);
		
		animSize.comeFromSize(animSize.name);
		
		Invoke("onPopupGone", 0.35f);
	}
	
	/// <summary>
	/// Undoes what the grid's help button did before opening the popup: it re-enables the grid
	/// input and shows the character name again.
	/// </summary>
	void onPopupGone()
	{
		obj.visible = false;
		
		GuiLevelGridManager.instance.enableButtons();
		GuiCharacterName.instance.show();
	}
	
	
	
	void b1Handler(System.Object sender, MouseEventArgs args)
	{
		switch(args.Type)
		{
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver:
				bt1.color = overColor;
				break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:
				bt1.color = defaultColor;
				break;
			case MouseInteraction.MouseUp:
				hidePopup();
				break;		
		}
	}
	
}
