/*
 * Animates one mission card of a level grid and sets its icons, tips and material from that
 * level's status. A single Tween from Tweenable drives every motion: each go/come method sets the
 * tween's begin to 0, finish to 1, duration and easing, stores start and end vectors, and calls
 * start(). Every frame Update lerps between those vectors by the tween's value, and
 * onMotionFinished snaps to the end values. The animatingToSelected flag decides whether rotation
 * and scale move along with position. setStatus calls resetGui first, so each status is built from
 * a state with all icons and tips hidden.
 */
using UnityEngine;
using System.Xml.Schema;
using System.Xml.Serialization;

public class GridLevel : Tweenable
{ 
	
	GridMissionNum MissionNum;

	/// <summary>
	/// positionTo is where the card moves in to and positionFrom where it starts from or returns
	/// to; the To and From durations, delays and easings are used by the matching go and come
	/// methods.
	/// </summary>
	public Vector3 positionTo;
	public Vector3 positionFrom;
	public float positionToDuration;
	public float positionFromDuration;
	public float positionToDelay;
	public float positionFromDelay;
	
	public GameObject hotspot;
	
	/// <summary>
	/// Scale and rotation the card has away from the selected state; goToSelected tweens from these
	/// towards sizeSelected and a zero rotation, and comeFromSelected tweens back to them.
	/// </summary>
	Vector3 sizeOriginal = new Vector3(0.0429375f,0.0649375f,0.0020833f);
	Vector3 rotationOriginal = new Vector3(-90,0,0);
	Vector3 rotationSelected = new Vector3(0,0,0);
	public Vector3 sizeSelected;
	public Vector3 positionSelected;
	
	public Tweenable.easings easingTo;	
	public Tweenable.easings easingFrom;

	public bool modifiedOnStart = false;
	
	/// <summary>
	/// Endpoints of the current animation, written by the go/come methods and read by Update and
	/// onMotionFinished.
	/// </summary>
	Vector3 sizeStart;
	Vector3 sizeEnd;
	Vector3 rotationStart;
	Vector3 rotationEnd;
	Vector3 positionStart;
	Vector3 positionEnd;

	Vector3 positionOriginal;
	
	/// <summary>
	/// One-based: setStatus reads levelProgress[levelID - 1], so level 1 uses index 0. The same
	/// number is written into the mission number label.
	/// </summary>
	public int levelID;
	public int levelStatus;
	public int levelConqueror;

	public GuiTexture iconBronce;
	public GuiTexture iconSilver;
	public GuiTexture iconGold;
	public GuiTexture iconDarkSide;
	public GuiTexture iconLightSide;
	public GuiTexture iconLocked;
	public GuiTexture iconComingSoon;
	
	public GuiLabel tipAvailableLabel;
	public GuiLabel tipConqueredLabel;
	public GuiLabel tipNALabel;
	
	private GuiLevelTip tipAvailable;
	private GuiLevelTipExt tipConquered;
	private GuiLevelTip tipNA;
	
	public GameObject objectGo;
	public Material proyectedMaterial;
	public Material realMaterial;
	
	public double scoreLightSide;
	public double scoreDarkSide;
	
	/// <summary>
	/// True only during a selected transition; it makes Update and onMotionFinished apply rotation
	/// and scale as well as position.
	/// </summary>
	private bool animatingToSelected;
	
	public GuiGroup darkSidePoints;
	public GuiBox darkSideShade;
	public GuiGroup lightSidePoints;
	public GuiBox lightSideShade;
	
	void resetGui()
	{
		// Like the other Tweenables, the card needs its own Tween; nothing else creates it.
		if (t == null)
			t = new Tween(this);
		// MissionNum is private, so nothing assigns it: it is the card's own GridMissionNum.
		if (MissionNum == null)
			MissionNum = GetComponentsInChildren(typeof(GridMissionNum), true)[0] as GridMissionNum;
		// Each tip is reached as the parent of its label. The conquered tip is optional here, but
		// setStatus uses it without a null check for available levels.
		tipAvailable = (GuiLevelTip) tipAvailableLabel.Parent;
		if (tipConqueredLabel != null) {
			tipConquered = (GuiLevelTipExt) tipConqueredLabel.Parent;
		}
		tipNA = (GuiLevelTip) tipNALabel.Parent;
		
		iconBronce.visible = false;
		iconSilver.visible = false;
		iconGold.visible = false;
		iconLocked.visible = false;
		iconComingSoon.visible = false;
		MissionNum.visible = false;
		MissionNum.textObject.text = levelID.ToString();
		MissionNum.NewObj.visible = false;
		
		if (iconDarkSide != null) {
			iconDarkSide.visible = false;
		}
		if (iconLightSide != null) {
			iconLightSide.visible = false;
		}
		
		tipAvailable.visible = false;
		if (tipConquered != null) {
			tipConquered.visible = false;
		}
		tipNA.visible = false;
	}
	
	
	/// <summary>
	/// Advances the tween and then rewrites the local position on every frame from the last
	/// animation's endpoints, so any other change to the position is overwritten while this runs.
	/// Vector3.Lerp clamps value to the range 0 to 1.
	/// </summary>
	void Update()
	{
		update();
		gameObject.transform.localPosition = Vector3.Lerp(positionStart,positionEnd,value);
		if (animatingToSelected) {
			gameObject.transform.localEulerAngles = Vector3.Lerp(rotationStart,rotationEnd,value);
			gameObject.transform.localScale = Vector3.Lerp(sizeStart,sizeEnd,value);
		}
	}

	/// <summary>
	/// Only the card whose GameObject name equals id reacts, so one call can reach many cards. A
	/// positive delay defers the start through Invoke; CancelInvoke first drops any pending call on
	/// this component, a scheduled startFromAnim included, so the latest request wins.
	/// </summary>
	public void goToPosition(string id)
	{
		if(this.name == id) 
		{
			if (positionToDelay > 0) {
				CancelInvoke();
				Invoke("startToAnim",positionToDelay);
			} else {
				startToAnim();
			}
		}
	}
	
	void startToAnim() {
		// Moves position only, from positionFrom to positionTo; rotation and scale stay as they
		// are.
		animatingToSelected = false;
		t.begin = 0;
		t.finish = 1;
		t.duration = positionToDuration;
		t.func = getEasingFunction((int)easingTo);
		positionStart = positionFrom;
		positionEnd = positionTo;
		start();		
	}

	public void goToPosition()
	{
	    goToPosition(transform.name);
	}

	public void setPosition(string id)
	{
		if(this.name == id) {
			goToPosition(id);
			// Fast-forwards the tween just started, so the card is placed at its end point instead
			// of animating there.
			t.fforward();
		}		
	}

	public void setPosition()
	{
	    setPosition(transform.name);
	}

	/// <summary>
	/// Mirror of goToPosition: after positionFromDelay, startFromAnim takes the card back from
	/// positionTo to positionFrom.
	/// </summary>
	public void comeFromPosition(string id)
	{
		if(this.name == id) 
		{
			if (positionFromDelay > 0) {
				CancelInvoke();
				Invoke("startFromAnim",positionFromDelay);
			} else {
				startFromAnim();
			}
		}		
	}

	public void comeFromPosition()
	{
	    comeFromPosition(transform.name);
	}
	
	public void setVisible(bool visible) {
		// SetActiveRecursively turns the card and all of its children on or off together.
		transform.gameObject.SetActiveRecursively(visible);
	}
	
	void startFromAnim() {
		animatingToSelected = false;
		// Without a tween the method logs and returns, so the card stays where it is.
		if (t==null) {
			Debug.Log("Warning t is null. Prevent a browser crash.");
			return;
		}
		t.begin = 0;
		t.finish = 1;
		t.duration = positionFromDuration;
		t.func = getEasingFunction((int)easingFrom);
		positionStart = positionTo;
		positionEnd = positionFrom;
		start();	
	}
	
	/// <summary>
	/// Moves from positionFrom to positionSelected while turning from (-90,0,0) to (0,0,0) and
	/// scaling from sizeOriginal to sizeSelected, using the To duration and easing.
	/// </summary>
	public void goToSelected()
	{
		animatingToSelected = true;
		if (t==null) {
			Debug.Log("Warning t is null. Prevent a browser crash.");
			return;
		}
		t.begin = 0;
		t.finish = 1;
		t.duration = positionToDuration;
		t.func = getEasingFunction((int)easingTo);
		positionStart = positionFrom;
		positionEnd = positionSelected;
		rotationStart = rotationOriginal;
		rotationEnd = rotationSelected;
		sizeStart = sizeOriginal;
		sizeEnd = sizeSelected;
		start();		
	}

	/// <summary>
	/// Exact reverse of goToSelected, using the From duration and easing.
	/// </summary>
	public void comeFromSelected()
	{
		animatingToSelected = true;
		if (t==null) {
			Debug.Log("Warning t is null. Prevent a browser crash.");
			return;
		}
		t.begin = 0;
		t.finish = 1;
		t.duration = positionFromDuration;
		t.func = getEasingFunction((int)easingFrom);
		positionStart = positionSelected;
		positionEnd = positionFrom;
		rotationStart = rotationSelected;
		rotationEnd = rotationOriginal;
		sizeStart = sizeSelected;
		sizeEnd = sizeOriginal;
		start();
	}
	
	/// <summary>
	/// Status 0 is available, 1 locked and 2 coming soon; any other value leaves the card as
	/// resetGui left it, with everything hidden. backend chooses whether scores, the conqueror
	/// colour and the achievement medal are shown.
	/// </summary>
	public void setStatus(int status, int conqueror, AchievementType at, bool backend)
	{
		resetGui();
		levelStatus = status;
		levelConqueror = conqueror;
		
		switch (status) {
		
			case 0: // available
				MissionNum.visible = true;
				// The marker on the mission number is shown while the selected character's score
				// for this level is still 0.
				if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].levelProgress[levelID - 1].levelScore == 0) {
					MissionNum.NewObj.visible = true;
				}
				
				objectGo.renderer.material = realMaterial;
				
				if (backend) {
				
					// Scores are printed with their default ToString plus a percent sign, so 62.5
					// becomes "62.5%".
					tipConquered.LightScore.text = scoreLightSide.ToString()+"%";
					tipConquered.DarkScore.text = scoreDarkSide.ToString()+"%";
				
					// Conqueror 0 gives the light side icon and republic colour, 1 the dark side
					// icon and separatist colour, and any other value the neutral colour with no
					// side icon.
					switch (levelConqueror) {
				
						case 0: // won republic
							tipConqueredLabel.text = Strings.Get(StringConsts.MISSION) + " " + levelID;
							tipConquered.visible = true;
							iconLightSide.visible = true;
							tipConquered.BgObject.color = tipConquered.republicColor;
							break;
							
						case 1: // won separatist
							tipConqueredLabel.text = Strings.Get(StringConsts.MISSION) + " " + levelID;
							tipConquered.visible = true;
							iconDarkSide.visible = true;
							tipConquered.BgObject.color = tipConquered.separatistColor;
							break;
								
						case 2: // none has won
						default:
							tipConqueredLabel.text = Strings.Get(StringConsts.MISSION) + " " + levelID;
							tipConquered.visible = true;
							tipConquered.BgObject.color = tipConquered.neutralColor;
							break;
					}
					
					// At most one medal is shown; any other AchievementType shows none.
					iconBronce.visible = (at == AchievementType.BRONZE);
					iconSilver.visible = (at == AchievementType.SILVER);
					iconGold.visible = (at == AchievementType.GOLD);
					
				} else {
					tipConqueredLabel.text = Strings.Get(StringConsts.MISSION) + " " + levelID;
					tipConquered.visible = true;
					tipConquered.BgObject.color = tipConquered.neutralColor;
					
					// Without backend data the side points and their shades are hidden and the tip
					// stays neutral.
					darkSidePoints.visible = false;
					darkSideShade.visible = false;
					lightSidePoints.visible = false;
					lightSideShade.visible = false;
				}
				
				break;
		
			case 1: // locked
				tipNALabel.text = Strings.Get(StringConsts.LOCKED);
				tipNA.visible = true;
				iconLocked.visible = true;
				// Locked and coming soon cards use the projected material; available cards use
				// realMaterial.
				objectGo.renderer.material = proyectedMaterial;
				break;
		
			case 2: // coming soon
				tipNALabel.text = Strings.Get(StringConsts.COMING_SOON);
				tipNA.visible = true;
				iconComingSoon.visible = true;
				objectGo.renderer.material = proyectedMaterial;
				break;					
		}
	}
	
	public void playOver()
	{
		// Sends "Tip" as the argument to goToColor on this object and its children;
		// DontRequireReceiver lets children without that method be skipped silently.
		BroadcastMessage("goToColor","Tip",SendMessageOptions.DontRequireReceiver);
	}
	
	public void playOut()
	{
		BroadcastMessage("comeFromColor","Tip",SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Snaps to the exact end values and clears the flag, so later frames lerp position only.
	/// </summary>
	public override void onMotionFinished (Tween tween)
	{
		gameObject.transform.localPosition = positionEnd;
		if (animatingToSelected) {
			gameObject.transform.localEulerAngles = rotationEnd;
			gameObject.transform.localScale = sizeEnd;
		}
		animatingToSelected = false;
	}
	
	// to be used by editor
	public void editorSetPositionTo() {
		// Editor helpers copy the current transform or material into the fields, or show a stored
		// position.
		positionTo = gameObject.transform.localPosition;
	}

	public void editorSetPositionFrom() {
		positionFrom = gameObject.transform.localPosition;
	}	
	
	public void editorShowPositionTo() {
		gameObject.transform.localPosition = positionTo;
	}

	public void editorShowPositionFrom() {
		gameObject.transform.localPosition = positionFrom;
	}	
	
	public void editorSetRealMaterial() {
		realMaterial = objectGo.renderer.material;	
	}
}
