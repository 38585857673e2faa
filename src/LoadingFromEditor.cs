/*
 * Lets a level be played straight from the Unity editor. Awake, only in the editor, applies the
 * tile border and decal flags. For a standalone level it also activates the chosen side's
 * character, starts the player and sets the GUI panels. Start then shows the matching side prefab,
 * fills the character list and hides the spawn point renderers.
 */
using UnityEngine;

public class LoadingFromEditor : MonoBehaviour
{
	public bool standAloneLevel = false;
	public Team playOnSideStandalone;
	public GameObject[] objsToActiveStandalone;
	public GameObject[] objsToDisableStandalone;
	
	//Characters
	public GameObject anakin;
	public GameObject asajj;
	
	//Prefabs
	public GameObject repSide;
	public GameObject sepSide;
	public bool activeSide = true;
	
	private void Awake()
	{
		if (Application.isEditor)
		{
			setRoomTileConfig();
			if (standAloneLevel)
			{
				if (playOnSideStandalone == Team.REPUBLIC)
				{
					anakin.SetActiveRecursively(true);
				}
				else
				{
					asajj.SetActiveRecursively(true);
				}
				// The character must be activated first, since FindGameObjectWithTag only finds
				// active objects.
				GameObject pc = GameObject.FindGameObjectWithTag("Player");
				PlayerStateMaster psm = pc.GetComponent( typeof( PlayerStateMaster ) ) as PlayerStateMaster;
				psm.inputLocked = false;

				psm.OnLevelStart();
			
				// Cleared again after OnLevelStart so input ends unlocked.
				psm.inputLocked = false;
					
				if (objsToDisableStandalone != null)
				{
					for(int i = 0; i < objsToDisableStandalone.Length; ++i)
					{
						objsToDisableStandalone[i].SetActiveRecursively(false);
					}
				}
			
				if (objsToActiveStandalone != null)
				{
					for(int i = 0; i < objsToActiveStandalone.Length; ++i)
					{
						objsToActiveStandalone[i].SetActiveRecursively(true);
					}
				}
					
				//GUI :)
				GameObject mainGui = GameObject.Find("MainGUI");
				if (mainGui != null)
				{
					GuiMaster gm = mainGui.GetComponent( typeof( GuiMaster ) ) as GuiMaster;
					gm.topHud.active = false;
					gm.fadeToBlack.active = false;
					gm.pause.active = true;
					gm.howToPlay.active = false;
				}
			}
		}
	}
	
	// Use this for initialization
	private void Start ()
	{
		if (standAloneLevel && Application.isEditor)
		{
			if (activeSide)
			{
				// The Republic prefab is active only when playing Republic and the Separatist one
				// only otherwise; with activeSide false, both are left as they are.
				if (repSide != null){
					repSide.SetActiveRecursively(playOnSideStandalone == Team.REPUBLIC);
				}
				if (sepSide != null){
					sepSide.SetActiveRecursively(playOnSideStandalone != Team.REPUBLIC);
				}
			}
			
			GameObject managers = GameObject.Find("Managers");
			CharacterManager cmScript = managers.GetComponent( typeof( CharacterManager ) ) as CharacterManager;
			// Runs in Start, after Awake has activated the player character.
			cmScript.PopulateCharacterList();
					
			GameObject repSpawn = GameObject.Find("EntitySpawnPointRepublic");
			if(repSpawn != null)
			{
				// Spawn point markers stay in the scene but are not drawn during play.
				repSpawn.renderer.enabled = false;
			}
					
			GameObject sepSpawn = GameObject.Find("EntitySpawnPointSeparatist");
			if(sepSpawn != null)
			{
				sepSpawn.renderer.enabled = false;
			}
		}
	}
	
	// Update is called once per frame
	private void Update ()
	{
		// Not limited to the editor: releasing S dumps the score in any build.
		if (Input.GetKeyUp(KeyCode.S)){
			ScoreManager.DumpScore();
		}
	}
	
	/// <summary>
	/// Moves the chosen side's character to that side's spawn point, matching its position and
	/// rotation, then activates it; logs a message when that spawn point is missing.
	/// </summary>
	private void placeCharacter()
	{
		GameObject spawnPoint;
		if (playOnSideStandalone == Team.REPUBLIC)
		{
			spawnPoint = GameObject.Find("EntitySpawnPointRepublic");
		}
		else
		{
			spawnPoint = GameObject.Find("EntitySpawnPointSeparatist");
		}
		
		
		if (spawnPoint != null)
		{
			Vector3 admissilbePos = spawnPoint.transform.position;
			admissilbePos = new Vector3(admissilbePos.x,spawnPoint.transform.position.y,spawnPoint.transform.position.z);
			
			if (playOnSideStandalone == Team.REPUBLIC)
			{
				anakin.transform.position = admissilbePos;
				anakin.transform.rotation = spawnPoint.transform.rotation;
				anakin.SetActiveRecursively(true);
			}
			else
			{
				asajj.transform.position = admissilbePos;
				asajj.transform.rotation = spawnPoint.transform.rotation;
				asajj.SetActiveRecursively(true);
			}
		}
		else
		{
			Debug.Log("Spanwpoint is null");
		}
	}
	
	private void setRoomTileConfig()
	{
		// Shows or hides each tile border and decal object by its own enabled flag.
		foreach (TileFloorBorderWall borders in FindObjectsOfType(typeof(TileFloorBorderWall)))
		{
			borders.gameObject.active = borders.borderEnabled;
		}
		
		foreach (TileDecal decals in FindObjectsOfType(typeof(TileDecal)))
		{
			decals.gameObject.active = decals.decalEnabled;
		}
	}
}
