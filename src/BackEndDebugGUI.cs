/*
 * Shows a hidden debug panel, toggled by typing a four-key code, that edits the selected
 * character's progress directly. Update follows the code one key per frame. When the panel is
 * visible, OnGUI shows the character and version numbers, adds bricks, locks or unlocks each of
 * the 15 levels and flips their won flag. After every edit, it asks the level grid to redraw; the
 * grid is found by tag on first use.
 */
using UnityEngine;
using System;

public class BackEndDebugGUI : MonoBehaviour {
	public bool	visible;
	/// <summary>
	/// Found by getGridGameObject the first time it is needed and cached for later edits.
	/// </summary>
	private GuiLevelGridManager gridGO;
	/// <summary>
	/// Index of the next expected key in dbgCode.
	/// </summary>
	private int dbgCodeCurrent;
	string[] dbgCode = {"d", "b", "g", "5"};
	
	void Start()
	{
		visible = false;
	}
	
	void OnGUI()
	{
		if (!visible)
			return;
		
		int			y				= 50;
		// The whole panel is offset 10 pixels right and 50 down, and child rectangles are relative
		// to this group.
		Rect		groupRect		= new Rect(10,y,Screen.width,Screen.height);
		
		GUI.BeginGroup(groupRect);

		Rect		characterRect	= new Rect(0,0,200,22);
		GUI.Label (characterRect, "Selected Character: " + Characters.GetFirstName(PlayerSession.selectedCharacter));

		Rect		gameVersionRect	= new Rect(0,22,200,22);
		GUI.Label (gameVersionRect, "Game: " + ConfigParams.GameVersion + " StrXml: " + ConfigParams.XmlVersion);

		Rect		bitDec			= new Rect(0,48,50,22);
		// The button is drawn even with no character selected (-1), but the click then has no
		// effect because of the second test.
		if (GUI.Button(bitDec, "Brick!") && PlayerSession.selectedCharacter != -1)
		{
			PlayerSession.characterPrg[PlayerSession.selectedCharacter].bricksToAssign += 1;
			if (gridGO == null)
			{
				getGridGameObject();
			}
			gridGO.refreshGrid();
		}
		
		if (PlayerSession.selectedCharacter != -1)
		{
			int iy = 80;
			// Rows start at y=80 and step 22 pixels. The loop index i is zero-based for
			// levelProgress, while LevelUnLockRules takes level numbers i+1, so i=0 is L1.
			for (int i=0; i<15; ++i)
			{
				// Any status other than AVAILABLE is shown as locked, with an Unlck button.
				if (LevelUnLockRules.GetLevelStatus(i+1) == LevelStatus.AVAILABLE)
				{
					Rect		levelFieldBrick	= new Rect(0,iy,60,22);
					GUI.Label (levelFieldBrick, "L" + (i+1) + " UL");
					Rect		levelOKBrick	= new Rect(60, iy,50,22);
					if (GUI.Button(levelOKBrick, "Lck"))
					{
						LevelUnLockRules.LockLevel(i+1);
						if (gridGO == null)
						{
							getGridGameObject();
						}
						gridGO.refreshGrid();
					}
				}
				else
				{
					Rect		levelFieldBrick	= new Rect(0,iy,60,22);
					GUI.Label (levelFieldBrick, "L" + (i+1) + " L");
					Rect		levelOKBrick	= new Rect(60, iy,50,22);
					if (GUI.Button(levelOKBrick, "Unlck"))
					{
						LevelUnLockRules.UnlockLevel(i+1);
						if (gridGO == null)
						{
							getGridGameObject();
						}
						gridGO.refreshGrid();
					}
				}
				// W marks the level won and L clears it, so each click flips the stored flag.
				if (! PlayerSession.characterPrg[PlayerSession.selectedCharacter].levelProgress[i].won)
				{
					Rect		levelOKBrick	= new Rect(110, iy,20,22);
					if (GUI.Button(levelOKBrick, "W"))
					{
						PlayerSession.characterPrg[PlayerSession.selectedCharacter].levelProgress[i].won = true;
						if (gridGO == null)
						{
							getGridGameObject();
						}
						gridGO.refreshGrid();
					}
				}
				else
				{
					Rect		levelOKBrick	= new Rect(110, iy,20,22);
					if (GUI.Button(levelOKBrick, "L"))
					{
						PlayerSession.characterPrg[PlayerSession.selectedCharacter].levelProgress[i].won = false;
						if (gridGO == null)
						{
							getGridGameObject();
						}
						gridGO.refreshGrid();
					}
				}
				iy += 22;
			}
		}
		
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Toggle the debug panel when the code is typed
	/// </summary>
	void Update()
	{
		if (dbgCodeCurrent < dbgCode.Length)
		{
			// Input.inputString holds the characters typed this frame, and the compare ignores
			// case, so 'D' also counts. Two keys in one frame form a two-character string that
			// cannot match, so the sequence restarts.
			if (String.Compare(Input.inputString, dbgCode[dbgCodeCurrent], true) == 0)
			{
				dbgCodeCurrent ++;
			}
			else if (Input.inputString != "")
			{
				// Any other typed input restarts the sequence; frames with no typing keep the
				// progress made so far.
				dbgCodeCurrent = 0;
			}
		}

		// The counter resets after the fourth key, so typing the same code again toggles the panel
		// off.
		if (dbgCode.Length == dbgCodeCurrent)
		{
			dbgCodeCurrent = 0;
			visible = ! visible;			
		}
	}
	
	private void getGridGameObject()
	{
		GameObject gO = GameObject.FindGameObjectWithTag("GridGameObject");
		if(gO != null)
		{
			gridGO = gO.GetComponent(typeof(GuiLevelGridManager)) as GuiLevelGridManager;
		}
	}
	
}
