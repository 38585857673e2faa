/*
 * Drives one skill row in the character profile: its label, icon, minus and plus buttons, and two
 * bricks that show upgrade levels 1 and 2. The row's skill id comes from the GameObject name and
 * selects which PlayerSession upgrade counter and Can/Inc/Dec methods the buttons use. reset draws
 * current levels as lit bricks, increaseSkill makes the brick for a new level glow, and
 * decreaseSkill turns one off. After either change, GuiCharProfile updates its confirm button and
 * brick counter. The mouse handlers do nothing while GuiCharProfile.instance.hotspotEnabled is
 * false.
 */
using System;
using UnityEngine;

public class GuiSkill : GuiObjectContainer
{	
	public GuiLabel TextObject;
	
	public GuiTexture ButtonMinus;
	public GuiTexture ButtonPlus;
	public GuiTexture Brick1;
	public GuiTexture Brick2;
	public GuiTexture Icon;
	public GuiButton Hotspot;
	
	public Color republicColor;
	public Color separatistColor;
	/// <summary>
	/// Resting colour of the minus and plus buttons, set by colorizeSkill. Hover-out restores it,
	/// so colorizeSkill should run before the buttons are hovered.
	/// </summary>
	Color outColor;
	Color overColor = Color.white;
	
	/// <summary>
	/// Skill id matching one of the constants from 1 to 7, parsed from the GameObject name in
	/// Awake.
	/// </summary>
	[HideInInspector]
	public int id;
	
	/// <summary>
	/// Brick numbers accepted by setBrickState; any other number is ignored.
	/// </summary>
	const int BRICK1 = 1;
	const int BRICK2 = 2;
	
	/// <summary>
	/// Brick states: OFF snaps the animation to its from colour, ON snaps it to its to colour, and
	/// GLOWING starts goToColor with yoyoLoop on.
	/// </summary>
	const int OFF = 0; 
	const int GLOWING = 1;
	const int ON = 2;
	
	AnimColorFromTo Brick1Anim;
	AnimColorFromTo Brick2Anim;
	
	/// <summary>
	/// Track which bricks are glowing, so that syncBrickGlowing can issue GLOWING to them again.
	/// </summary>
	bool Brick1Glowing = false;
	bool Brick2Glowing = false;
	
	/// <summary>
	/// Skill ids. The value in id selects the strings, PlayerSession counters and methods used by
	/// reset, decreaseSkill, increaseSkill and the tooltip.
	/// </summary>
	const int LIFE_ENERGY = 1;
	const int JUMP = 2;
	const int DAMAGE = 3;
	const int LASER_REFLECTION = 4;
	const int FORCE_DAMAGE = 5;
	const int FORCE_RADIO = 6;
	const int FORCE_CHARGE_SPEED = 7;
	
	void Awake()
	{
		// Reads everything after the first five characters of the name; for example, a name of
		// "Skill3" yields id 3. A name of five characters or fewer, or a non-numeric suffix,
		// throws an exception.
		id = Convert.ToInt32(name.Substring(5));
	}

	protected override void Start () {
		
		base.Start();
		
		ButtonMinus.MouseEvent += ButtonMinusHandle;
		ButtonPlus.MouseEvent += ButtonPlusHandle;
		Hotspot.MouseEvent += HotspotHandle;
		// The brick animations are fetched only here, so setBrickState needs Start to have run
		// first or they are still null.
		Brick1Anim = (AnimColorFromTo)Brick1.gameObject.GetComponent(typeof(AnimColorFromTo));
		Brick2Anim = (AnimColorFromTo)Brick2.gameObject.GetComponent(typeof(AnimColorFromTo));
	}
	
	void ButtonMinusHandle(object sender, MouseEventArgs args)
	{
		// While the profile's hotspots are disabled, every mouse event on this button is ignored,
		// including the hover colouring.
		if(GuiCharProfile.instance.hotspotEnabled)
		{
			switch (args.Type)
			{
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver:
				SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_GUI_MOUSE_OVER);
				// overColor is the hover tint shared by both buttons.
				ButtonMinus.color = overColor;
				break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:
				// Returns to the team colour stored by colorizeSkill.
				ButtonMinus.color = outColor;
				break;
			case MouseInteraction.MouseUp:
				decreaseSkill();
				break;
			}
		}
	}
	
	void ButtonPlusHandle(object sender, MouseEventArgs args)
	{	
		if(GuiCharProfile.instance.hotspotEnabled)
		{
			switch (args.Type)
			{
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver:
				SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_GUI_MOUSE_OVER);
				ButtonPlus.color = overColor;
				break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:
				ButtonPlus.color = outColor;
				break;
			case MouseInteraction.MouseUp:
				increaseSkill();
				break;
			}
		}
	}
	
	void HotspotHandle(object sender, MouseEventArgs args)
	{
		if(GuiCharProfile.instance.hotspotEnabled)
		{
			switch (args.Type)
			{
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver:
				// An id outside 1..7 matches no case, and the tooltip is shown with an empty
				// string.
				string str = "";
				switch (id)
				{
					case LIFE_ENERGY: 
						str = Strings.Get(StringConsts.SKILL_HEALTH_DESC);
						break;
					case JUMP: 
						str = Strings.Get(StringConsts.SKILL_JUMP_DESC); 
						break;
					case DAMAGE:
						str = Strings.Get(StringConsts.SKILL_DAMAGE_DESC);
						break;
					case LASER_REFLECTION:
						str = Strings.Get(StringConsts.SKILL_LASER_REFLECTION_DESC);
						break;
					case FORCE_DAMAGE:
						str = Strings.Get(StringConsts.SKILL_FORCE_DAMAGE_DESC);
						break;
					case FORCE_RADIO:
						str = Strings.Get(StringConsts.SKILL_FORCE_HIT_DISTANCE_DESC);
						break;
					case FORCE_CHARGE_SPEED:
						str = Strings.Get(StringConsts.SKILL_FORCE_CHARGE_SPEED_DESC);
						break;
				}
				GuiTooltip.instance.showTooltip(str);
				break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:
				GuiTooltip.instance.hideTooltip();
				break;
			case MouseInteraction.MouseUp:
				break;
			}
		}
	}
	
	/// <summary>
	/// Any team other than SEPARATIST gets the republic colour. outColor is set as well, so later
	/// hover-outs return to this colour.
	/// </summary>
	public void colorizeSkill()
	{
		if(PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter) == Team.SEPARATIST)
		{
			outColor = separatistColor;
			TextObject.color = separatistColor;
			Icon.color = separatistColor;
			ButtonMinus.color = separatistColor;
			ButtonPlus.color = separatistColor;
		}
		else
		{
			outColor = republicColor;
			TextObject.color = republicColor;
			Icon.color = republicColor;
			ButtonMinus.color = republicColor;
			ButtonPlus.color = republicColor;
		}
	}
	
	/// <summary>
	/// The glowing flag is set before the state switch runs, so an unknown brickState clears the
	/// flag but leaves the animation as it was. An unknown brickNum returns before changing
	/// anything.
	/// </summary>
	public void setBrickState(int brickNum, int brickState)
	{
		AnimColorFromTo brickAnim;
		switch (brickNum)
		{
		case BRICK1: 
			brickAnim = Brick1Anim;
			if(brickState == GLOWING)
			{
				Brick1Glowing = true;
			}
			else
			{
				Brick1Glowing = false;
			}
			break;
		case BRICK2:
			brickAnim = Brick2Anim;
			if(brickState == GLOWING)
			{
				Brick2Glowing = true;
			}
			else
			{
				Brick2Glowing = false;
			}
			break;
		default: 
			return;
		}
		switch (brickState)
		{
		case OFF: 
			// Looping is switched off before snapping to the from colour, so a previous glow does
			// not keep cycling.
			brickAnim.yoyoLoop = false;
			brickAnim.setColorFrom(brickAnim.name);
			break;
		case GLOWING: 
			brickAnim.yoyoLoop = true;
			brickAnim.goToColor(brickAnim.name);
			break;
		case ON:
			brickAnim.yoyoLoop = false;
			brickAnim.setColorTo(brickAnim.name);
			break;
		default: 
			return;
		}
	}
	
	/// <summary>
	/// Issues GLOWING again for each brick whose flag is set, which calls goToColor again.
	/// increaseSkill triggers GuiCharProfile.syncBrickGlowings after each successful change.
	/// </summary>
	public void syncBrickGlowing()
	{
		if(Brick1Glowing)
		{
			setBrickState(BRICK1, GLOWING);
		}
		if(Brick2Glowing)
		{
			setBrickState(BRICK2, GLOWING);
		}
	}
	
	/// <summary>
	/// Turns both bricks off first, which also clears their glowing flags, then lights them from
	/// the saved upgrade count: a count of 1 lights brick 1, and a count of 2 lights both. An id
	/// outside 1..7 leaves the label unchanged and both bricks off.
	/// </summary>
	public void reset()
	{
		setBrickState(BRICK1, OFF);
		setBrickState(BRICK2, OFF);
		switch (id)
		{
		case LIFE_ENERGY: 
			TextObject.text = Strings.Get(StringConsts.SKILL_HEALTH);
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].lifeEnergyUpgrades >= 1) {setBrickState (BRICK1, ON);}
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].lifeEnergyUpgrades == 2) {setBrickState (BRICK2, ON);}
			break;
		case JUMP: 
			TextObject.text = Strings.Get(StringConsts.SKILL_JUMP);
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].jumpUpgrades >= 1) {setBrickState (BRICK1, ON);}
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].jumpUpgrades == 2) {setBrickState (BRICK2, ON);}
			break;
		case DAMAGE: 
			TextObject.text = Strings.Get(StringConsts.SKILL_DAMAGE);
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].damageUpgrades >= 1) {setBrickState (BRICK1, ON);}
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].damageUpgrades == 2) {setBrickState (BRICK2, ON);} 
			break;
		case LASER_REFLECTION: 
			TextObject.text = Strings.Get(StringConsts.SKILL_LASER_REFLECTION);
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].laserRefHitUpgrades >= 1) {setBrickState (BRICK1, ON);}
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].laserRefHitUpgrades == 2) {setBrickState (BRICK2, ON);}
			break;
		case FORCE_DAMAGE: 
			TextObject.text = Strings.Get(StringConsts.SKILL_FORCE_DAMAGE);
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].forceDamageUpgrades >= 1) {setBrickState (BRICK1, ON);}
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].forceDamageUpgrades == 2) {setBrickState (BRICK2, ON);}
			break;
		case FORCE_RADIO: 
			TextObject.text = Strings.Get(StringConsts.SKILL_HIT_DISTANCE);
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].forceHitRadiusUpgrades >= 1) {setBrickState (BRICK1, ON);}
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].forceHitRadiusUpgrades == 2) {setBrickState (BRICK2, ON);}
			break;
		case FORCE_CHARGE_SPEED:
			TextObject.text = Strings.Get(StringConsts.SKILL_CHARGE_SPEED);
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].forceChargeSpeedUpgrades >= 1) {setBrickState (BRICK1, ON);}
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].forceChargeSpeedUpgrades == 2) {setBrickState (BRICK2, ON);}
			break;
		}
	}
	
	/// <summary>
	/// Acts only when the matching Can...Dec check passes, and upg then holds the count after the
	/// decrement. Example: going from 2 to 1 turns brick 2 off, and going from 1 to 0 turns brick 1
	/// off. When nothing is decremented, the confirm button and brick counter are left alone.
	/// </summary>
	void decreaseSkill()
	{	
		int upg = -1;
		bool dec = false;
		
		switch (id)
		{
		case LIFE_ENERGY:
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].CanLifeEnergyDec() )
			{
				PlayerSession.characterPrg[PlayerSession.selectedCharacter].LifeEnergyDec();
				upg = PlayerSession.characterPrg[PlayerSession.selectedCharacter].lifeEnergyUpgrades;
				dec = true;
			}
			break;
		case JUMP: 
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].CanJumpDec())
			{
				PlayerSession.characterPrg[PlayerSession.selectedCharacter].JumpDec();
				upg = PlayerSession.characterPrg[PlayerSession.selectedCharacter].jumpUpgrades;
				dec = true;
			}
			break;
		case DAMAGE: 
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].CanDamageDec())
			{
				PlayerSession.characterPrg[PlayerSession.selectedCharacter].DamageDec();
				upg = PlayerSession.characterPrg[PlayerSession.selectedCharacter].damageUpgrades;
				dec = true;
			}
			break;
		case LASER_REFLECTION: 
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].CanLaserRefHitDec())
			{
				PlayerSession.characterPrg[PlayerSession.selectedCharacter].LaserRefHitDec();
				upg = PlayerSession.characterPrg[PlayerSession.selectedCharacter].laserRefHitUpgrades;
				dec = true;
			}
			break;
		case FORCE_DAMAGE: 
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].CanForceDamageDec())
			{
				PlayerSession.characterPrg[PlayerSession.selectedCharacter].ForceDamageDec();
				upg = PlayerSession.characterPrg[PlayerSession.selectedCharacter].forceDamageUpgrades;
				dec = true;
			}
			break;
		case FORCE_RADIO: 
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].CanForceHitRadiusDec())
			{
				PlayerSession.characterPrg[PlayerSession.selectedCharacter].ForceHitRadiusDec();
				upg = PlayerSession.characterPrg[PlayerSession.selectedCharacter].forceHitRadiusUpgrades;
				dec = true;
			}
			break;
		case FORCE_CHARGE_SPEED:
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].CanForceChargeSpeedDec())
			{
				PlayerSession.characterPrg[PlayerSession.selectedCharacter].ForceChargeSpeedDec();
				upg = PlayerSession.characterPrg[PlayerSession.selectedCharacter].forceChargeSpeedUpgrades;
				dec = true;
			}
			break;
		}
		
		if (dec)
		{
			if (upg == 0) { setBrickState (BRICK1, OFF);} 
			if (upg == 1) {setBrickState (BRICK2, OFF);}
			// Confirm is enabled only while PlayerSession reports skills still to confirm, so it
			// follows the state after this change.
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].AreThereSkillsToConfirm() )
			{
				GuiCharProfile.confirmEnabled(true);
			}
			else
			{
				GuiCharProfile.confirmEnabled(false);
			}
			
			GuiCharProfile.updateBrickCounter();
		}
	}
	
	/// <summary>
	/// Mirrors decreaseSkill: after a successful increment, a count of 1 makes brick 1 glow and a
	/// count of 2 makes brick 2 glow. Other counts change no brick, and a refused increment leaves
	/// the bricks, confirm button and counter unchanged.
	/// </summary>
	void increaseSkill()
	{	
		int upg = -1;
		bool inc = false;
		
		switch (id)
		{				
		case LIFE_ENERGY:
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].CanLifeEnergyInc())
			{
				PlayerSession.characterPrg[PlayerSession.selectedCharacter].LifeEnergyInc();
				upg = PlayerSession.characterPrg[PlayerSession.selectedCharacter].lifeEnergyUpgrades;
				inc = true;
			}
			break;
		case JUMP: 
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].CanJumpInc())
			{
				PlayerSession.characterPrg[PlayerSession.selectedCharacter].JumpInc();
				upg = PlayerSession.characterPrg[PlayerSession.selectedCharacter].jumpUpgrades;
				inc = true;
			}
			break;
		case DAMAGE: 
			Debug.Log("pressing button!");
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].CanDamageInc())
			{
				Debug.Log("should increase!");
				PlayerSession.characterPrg[PlayerSession.selectedCharacter].DamageInc();
				upg = PlayerSession.characterPrg[PlayerSession.selectedCharacter].damageUpgrades;
				inc = true;
			}
			break;
		case LASER_REFLECTION: 
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].CanLaserRefHitInc())
			{
				PlayerSession.characterPrg[PlayerSession.selectedCharacter].LaserRefHitInc();
				upg = PlayerSession.characterPrg[PlayerSession.selectedCharacter].laserRefHitUpgrades;
				inc = true;
			}
			break;
		case FORCE_DAMAGE: 
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].CanForceDamageInc())
			{
				PlayerSession.characterPrg[PlayerSession.selectedCharacter].ForceDamageInc();
				upg = PlayerSession.characterPrg[PlayerSession.selectedCharacter].forceDamageUpgrades;
				inc = true;
			}
			break;
		case FORCE_RADIO: 
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].CanForceHitRadiusInc())
			{
				PlayerSession.characterPrg[PlayerSession.selectedCharacter].ForceHitRadiusInc();
				upg = PlayerSession.characterPrg[PlayerSession.selectedCharacter].forceHitRadiusUpgrades;
				inc = true;
			}
			break;
		case FORCE_CHARGE_SPEED:
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].CanForceChargeSpeedInc())
			{
				PlayerSession.characterPrg[PlayerSession.selectedCharacter].ForceChargeSpeedInc();
				upg = PlayerSession.characterPrg[PlayerSession.selectedCharacter].forceChargeSpeedUpgrades;
				inc = true;
			}
			break;
		}
		
		if (inc)
		{
			if (upg == 1) { setBrickState (BRICK1, GLOWING);} 
			if (upg == 2) {setBrickState (BRICK2, GLOWING);}
			if (PlayerSession.characterPrg[PlayerSession.selectedCharacter].AreThereSkillsToConfirm() )
			{
				GuiCharProfile.confirmEnabled(true);
			}
			else
			{
				GuiCharProfile.confirmEnabled(false);
			}
			
			GuiCharProfile.updateBrickCounter();
			// This runs after the brick counter update, so the glowing bricks are issued goToColor
			// again once this brick's new GLOWING state is set.
			GuiCharProfile.syncBrickGlowings();
		}
	}
}
