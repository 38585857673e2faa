/*
 * Drives the in-game HUD. It picks the avatar for the selected character and copies ScoreManager's
 * timer into its label every frame. Game events for lives, items and energy become counter text
 * plus calls on the assigned animator components. Start finds the counters by object name, so
 * hudInit must run after it to seed lives, score and energy. Pause and resume events from Options
 * hide and show the timer group.
 */
using UnityEngine;

public class GuiHudManager : MonoBehaviour { 
	public Texture2D anakinIconTexture;
	public Texture2D asajjIconTexture;
	public Texture2D obiwanIconTexture;
	public Texture2D dookuIconTexture;
	
	public GuiTexture avatarIcon;
	
	public GuiHudEnergyBar energyBar;
	
	public AnimItemsColor 					animItemsColor;
	public AnimItemsPosition				animItemsPosition;
	public AnimItemsIconColor				animItemsIconColor;
	
	public AnimLivesColor					animLivesColor;
	public AnimLivesShake 					animLivesShake;
	
	public AnimTopHudPosition				animTopHudPosition;
	
	public AnimAvatarSize					animAvatarSize;
	public AnimAvatarShake					animAvatarShake;
	
	public AnimPositionFromTo 				animTimePosition;
	
	private GuiLabel 		ItemsCounter;
	private GuiLabel 		LivesCounter;
	
	//Estado del ItemsContainer
	private const int 		ITEMS_HIDDEN = 0;
	private const int 		ITEMS_SHOWING = 1;
	private const int 		ITEMS_HIDDING = 2;
	private const int 		ITEMS_SHOWN = 3;
	
	// Duracion de la visualizacion de los items recogidos.
	public float itemsShownDuration = 4.0f;

	private int				itemsState;
	
	public GuiLabel 		timerCounter;
	
	void Start () {
		
		// Any unmatched character, as well as ANAKIN, falls back to the Anakin icon.
		switch(PlayerSession.selectedCharacter) {
			case Characters.OBIWAN:
				avatarIcon.texture = obiwanIconTexture;
				break;
			case Characters.ASAJJ:
				avatarIcon.texture = asajjIconTexture;
				break;
			case Characters.DOOKU:
				avatarIcon.texture = dookuIconTexture;
				break;
			case Characters.ANAKIN:
			default:
				avatarIcon.texture = anakinIconTexture;
				break;
		}
		
		// Both counters are looked up by object name, so they depend on those exact names existing
		// in the scene.
		ItemsCounter = (GuiLabel)GameObject.Find("ItemsCounter").GetComponent("GuiLabel");
		LivesCounter = (GuiLabel)GameObject.Find("LivesCounter").GetComponent("GuiLabel");
		
		if( Options.instance != null ) {
			// Both handlers toggle the parent GuiGroup of timerCounter rather than the label
			// itself.
			Options.instance.GamePaused 	+= new OptionsHandler(hideInGameTime);
			Options.instance.GameResumed 	+= new OptionsHandler(showInGameTime);
		} else {
			Debug.Log("Cannot find Options instance at GuiHudManager");
		}
	}
	
	public void Update () {
		timerCounter.text = ScoreManager.GetTimer();
	}
	
	public void showInGameTime( object sender ) {
		GuiGroup tempGuiGroup = timerCounter.transform.parent.GetComponent(typeof(GuiGroup)) as GuiGroup;
		tempGuiGroup.visible = true;
	}
	
	public void hideInGameTime( object sender ) {
		GuiGroup tempGuiGroup = timerCounter.transform.parent.GetComponent(typeof(GuiGroup)) as GuiGroup;
		tempGuiGroup.visible = false;
	}
	
	// Este metodo recibe: vidas a setear en el hud, la energía a setear, y la puntuación actual.
	public void hudInit( int Lives, int Energy, int Score) {
		
		// Resets the items panel to hidden without animation, so the first pickup slides it in.
		itemsState = ITEMS_HIDDEN;
		ItemsCounter.text = intToScore(Score);
		LivesCounter.text = Lives.ToString();
		
		//Establecer saltos de color si los hay.
		energyBar.setEnergyUpgrade( PlayerSession.characterPrg[PlayerSession.selectedCharacter].lifeEnergyUpgrades );
		energyBar.animEnergyBarSize.energySet( Energy );
		
		animItemsPosition.ItemsHidden();
	}
	
	public void showHud() {
		// The HUD object is activated first so that its slide-in animation can run.
		this.gameObject.active = true;
		animTopHudPosition.TopHudShow();
	}
	
	
	public void hideHud() {
		animTopHudPosition.TopHudHide();
	}
	
	public void showItems() {
		animItemsPosition.ItemsShow(); 
	}
	
	public void hideItems() {
		animItemsPosition.ItemsHide(); 
	}
	
	// Set the state of the items position to show, without animation (methode only used to initialize the ItemsPosition)
	public void showItemsNow() {
		animItemsPosition.ItemsShown(); 
	}
	
	// Set the state of the items position to hide, without animation (methode only used to initialize the ItemsPosition)
	public void hideItemsNow() {
		animItemsPosition.ItemsHidden(); 
	}
	
	public void shakeAvatar() {
		animAvatarShake.avatarShake();
	}
	
	
	public void showTime() {
		animTimePosition.goToPosition( animTimePosition.name );
		// The time panel slides in and slides back out 4 seconds later.
		Invoke( "hideTime", 4.0f);
	}
	
	public void hideTime() {
		animTimePosition.comeFromPosition( animTimePosition.name );
	}

	
	public void looseLife(int value) {
		string tempString = value.ToString();
		LivesCounter.text = tempString;
		animLivesColor.lifeLostGlow();
		animLivesShake.livesShake();
		
		shakeAvatar();
	}
	
	public void winLife(int value) {
		string tempString = value.ToString();
		LivesCounter.text = tempString;
		animLivesColor.lifeWonGlow();
		animLivesShake.livesShake();
		
		animAvatarSize.avatarEnlarge();
	}
	
	public void itemPickUp(int value) {
		// Cancelling first makes each pickup restart the countdown. With the default 4 s, pickups
		// at 0 s and 3 s hide the panel at 7 s.
		CancelInvoke("hideItems");
		switch (itemsState) {
			// A hidden or hiding panel is slid in again, while a showing or shown one only gets
			// the new hide timer.
			case ITEMS_HIDDEN:
			case ITEMS_HIDDING:
				showItems();
				Invoke("hideItems", itemsShownDuration);
				break;
			case ITEMS_SHOWING:
				Invoke("hideItems", itemsShownDuration);
				break;
			case ITEMS_SHOWN:
				Invoke("hideItems", itemsShownDuration);
				break;
		}
		
		if(ItemsCounter != null) 
			ItemsCounter.text = intToScore(value);
		
		animItemsColor.itemGainGlow();
		animItemsIconColor.itemGainGlow();
		
	}
	
	
	public void energyTo(int value) {
		energyBar.animEnergyBarSize.energyResizeTo(value);
	}
	
	public void startEnergyGain() {
		energyBar.animEnergyColor.startEnergyGainGlow();
	}
	
	public void stopEnergyGain() {
		energyBar.animEnergyColor.stopEnergyGainGlow();
	}
	
	
	////////////////////////////////////////////////////////////
	// Convertidor de scoreString a Score en formato de 4 cifras.
	private string intToScore(int value){
		// Pads with leading zeros to four characters: 42 becomes "0042", while 12345 stays as it
		// is.
		string tmpString = "";
		string finalString = value.ToString();
		int	stringSize = finalString.Length;
		
		if(stringSize < 4){
			int	zeros = 4  - stringSize;
			for(int i=0; i<zeros; i++){
				tmpString += "0";
			}
			
			finalString = tmpString + finalString;
		}
		
		return finalString;
	}
}
