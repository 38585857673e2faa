/*
 * Runs the game's start-up and scene flow from one persistent object: it reads start-up
 * parameters, loads a localization config, a trivia file and a PNG text image one after another,
 * and then moves between splash, lobby, level rooms, game over and mission complete scenes. Update
 * acts as a state machine: each loading flag or pending scene name is polled every frame, and
 * finishing one stage starts the next. The static methods all work through the single instance set
 * in Awake and share its flags, its room index and the static timer used for simulated loading. A
 * room switch goes showLoadedRoom, then instScene on the next Update, then roomSceneGoActive one
 * frame later, which places the player and raises OnRoomLoaded.
 */
using System.Collections;
using System;
using UnityEngine;

public class SceneMasterFG : MonoBehaviour {
	
	public Team playOnSide = Team.REPUBLIC;
	public string splash;
	public string gameOver;
	public string missionComplete;
	public string lobby;
	
	/// <summary>
	/// Which lobby section GetLobbyStartSection reports: Start resets it to CHAR_SEL, while game
	/// over, mission complete and ReturnToLobby set GRID.
	/// </summary>
	public enum StartLobbyOn{CHAR_SEL = 0, GRID};
	
	public GameObject preloaderObj;
	public GameObject mainGUI;
	/// <summary>
	/// Preloader component found on preloaderObj in Start; the loading branches of Update and the
	/// Load methods use it without a null check.
	/// </summary>
	GuiPreloaderManager _preloaderManager;
	GameObject _mainGUIInstance;
	public bool simulateLevelLoading = true;
	public int simulateLevelLoadingSecs = 10;
	
	public Camera gameCamera;
	
	/// <summary>
	/// Index into the Levels room tables; it stays -1 until a level is chosen through
	/// ShowLoadLevelPreloader.
	/// </summary>
	private int _currentLevel = -1;
    private int _currentRoomIdx = -1;
    /// <summary>
    /// True from showLoadedRoom until roomSceneGoActive finishes; while true, Update stops polling
    /// the pending scene's progress.
    /// </summary>
    private bool _doingLevel = false;
	private bool _callInstScene = false;
	/// <summary>
	/// Frames left before roomSceneGoActive runs; zero means nothing is pending.
	/// </summary>
	private int _callPostUpdateCounter = 0;
	/// <summary>
	/// Name of the scene being waited on; empty means no scene load is pending. Update compares it
	/// with the splash, gameOver, missionComplete and lobby names to pick what to do when progress
	/// reaches 1.
	/// </summary>
	private string _loadingScene = string.Empty;
	private bool _loadingFirstRoom = false;
	private bool _loadingConfigFile = false;
    private bool _loadingTrivia = false;
	private bool _extFnCalled = false;
		
	private GameObject _player;
	
	private string _error = string.Empty;
	private string _error2 = string.Empty;
	
	private TriviaManager _triviaMgm;
	
	/// <summary>
	/// Raw bytes of the downloaded text image, kept so GetStarWarsText can build a new texture from
	/// them on every call.
	/// </summary>
	private byte[] _starWarsTextBytes;
	private int _starWarsTextTexWidth;
	private int _starWarsTextTexHeight;
	private WWW _starWarsTextWWW;
	private bool _loadingStarWarsText = false;
	
	/// <summary>
	/// Consecutive failures of the current loading stage; once it reaches 20 while _error is set,
	/// Update stops and OnGUI shows the error. A successful stage resets it to 0.
	/// </summary>
	private int _errorCounter = 0;
	
	StartLobbyOn _startLobbyOn = StartLobbyOn.CHAR_SEL;
	
	private static SceneMasterFG _instance;
	
	public static SceneMasterFG Instance {
		get { return _instance; }		
	}
	
	/// <summary>
	/// Stores the latest instance as the shared one and keeps it across Application.LoadLevel
	/// calls, so the loading state survives scene changes; every static member needs Awake to have
	/// run.
	/// </summary>
	void Awake() {
        _instance = this;
		GameObject.DontDestroyOnLoad (this);
		_errorCounter = 0;
	}
	
	/// <summary>
	/// Collects the start-up parameters, copies them into ConfigParams and starts the config
	/// download; Update takes over from there.
	/// </summary>
	void Start () {
		
		_loadingConfigFile = false;
		_loadingStarWarsText = false;
		
		if(preloaderObj != null ) {
			
			_preloaderManager = preloaderObj.GetComponent(typeof(GuiPreloaderManager)) as GuiPreloaderManager;

			preloaderObj.gameObject.SetActiveRecursively(true);
		}
		
		Hashtable tableVars;
		
		// The editor and the standalone players use built-in tables, and any other platform gets
		// its values from ParserSrcValue.Parse. A key missing from the table reads back as null,
		// because the Hashtable indexer returns null for an absent key.
		if(Application.isEditor) {
			tableVars = new Hashtable();
			tableVars.Add("config", "http://content.example/game/1.6.2/lsw-strings-en.xml");
			tableVars.Add("starWarText", "http://content.example/game/1.6.2/starwarstext-en.png");
			tableVars.Add("trivia", "http://content.example/game/1.6.2/starwars-trivia.xml");
			tableVars.Add("be", "http://scores.example/hiscore/StarwarsQuest.asmx/Info");
			tableVars.Add("retUrl", "");
			tableVars.Add("obiwanURL", "obiwan.html");
			tableVars.Add("anakinURL", "anakin.html");
			tableVars.Add("asajjURL", "asajj.html");
			tableVars.Add("dookuURL", "dooku.html");
		}
		else {
			if( (Application.platform == RuntimePlatform.WindowsPlayer) || (Application.platform == RuntimePlatform.OSXPlayer) ) {
				tableVars = new Hashtable();
				tableVars.Add("config", "lsw-strings-en.xml");
				tableVars.Add("starWarText", "starwarstext-en.png");
				tableVars.Add("trivia", "starwars-trivia.xml");
				tableVars.Add("be", "http://scores.example/hiscore/StarwarsQuest.asmx/Info");
				tableVars.Add("retUrl", "");
				tableVars.Add("obiwanURL", "obiwan.html");
				tableVars.Add("anakinURL", "anakin.html");
				tableVars.Add("asajjURL", "asajj.html");
				tableVars.Add("dookuURL", "dooku.html");
			}
			else {
				tableVars = ParserSrcValue.Parse();
			}
		}
		
		if(tableVars != null) {
			
			ConfigParams.starWarsTextPath = (string)tableVars["starWarText"];
			ConfigParams.trivia = (string)tableVars["trivia"];
			ConfigParams.returnURL = (string)tableVars["retUrl"];
			
			string configFile = (string)tableVars["config"];
			Debug.Log("Loading XML file from parameter (" + configFile + ")");
			
			// Sets _loadingConfigFile, which makes the first Update branch poll the download.
			LoadConfigLocalizationFile(configFile);
			
			LegoBackEnd.SetURI((string)tableVars["be"]);
			ConfigParams.ObiWanDataPage = (string) tableVars["obiwanURL"];
			ConfigParams.AnakinDataPage = (string) tableVars["anakinURL"];
			ConfigParams.AsajjDataPage = (string) tableVars["asajjURL"];
			ConfigParams.DookuDataPage = (string) tableVars["dookuURL"];
		}
		else {
			// A counter of 20 with a non-empty _error stops Update at once and shows this message
			// in OnGUI, so with no parameters nothing is ever loaded.
			_error = "Cannot find startup parameters in the HTML file. You should specify config and starWarText parameter.";
			_errorCounter = 20;
		}
		
		_startLobbyOn = StartLobbyOn.CHAR_SEL;
	}
	
	
	/// <summary>
	/// Draws the error and a second line, which for config errors holds the config file name, only
	/// once the failure limit has been reached.
	/// </summary>
	void OnGUI() {
		if(_error != string.Empty && _errorCounter >= 20) {
			Rect rect = new Rect(10f, 10f, 600f, 22f);
			GUI.Label(rect, _error);
			
			rect = new Rect(10f, 34f, 600f, 22f);
			GUI.Label(rect, _error2);
		}
	}
	
	
	/// <summary>
	/// Only one loading stage runs at a time, in a fixed order: config, trivia, text image, then
	/// scene waiting. Each stage clears its own flag and starts the next one. The instScene and
	/// roomSceneGoActive calls at the end run no matter which branch was taken.
	/// </summary>
	void Update () {
		if(_error != string.Empty && _errorCounter >= 20) {
			return;
		}
		
		if(_loadingConfigFile) {
		
			if(ConfigLocalizationLoader.IsDone()) {
			
				// A failed parse records the message, counts the failure and restarts the
				// download, so the stage repeats until it parses or 20 failures stop Update.
				if(!ConfigLocalizationLoader.ParseLoadFromWeb()) {
					_error = ConfigLocalizationLoader.GetErrorMsg();
					Debug.Log(_error);
					_error2 = ConfigLocalizationLoader.GetConfigFileName();
					_errorCounter++;
					ConfigLocalizationLoader.RetryLoadFromWeb();
					return;
				} else {
					
					_errorCounter = 0;
					// Includes inactive children, so text under preloader parts that are still
					// hidden also picks up the newly loaded strings.
					Component[] textObjs = _preloaderManager.gameObject.GetComponentsInChildren(typeof(LocalizeText), true);
					
					if(textObjs != null) {
						
						for(int i = 0; i < textObjs.Length; i++) {
							((LocalizeText)textObjs[i]).setText();
						}
						
					}
					
					_loadingConfigFile = false;
					LoadTrivia();
				}
			}
		} else if(_loadingTrivia) {
	
			// Works like the config stage: a parse failure counts toward the limit and restarts
			// the trivia download.
			if(_instance._triviaMgm.IsDone()) {
		
				if(!_instance._triviaMgm.Parse()) {
					_error = "Error parsing trivia.";
					_errorCounter++;
					_instance._triviaMgm.RetryLoadFromWeb();
					return;
				} else {
					_errorCounter = 0;
					_loadingTrivia = false;
					LoadStarWarsText();
				}
			}
		} else if(_loadingStarWarsText) {
			
			if(_starWarsTextWWW.isDone) {
				
				// Any exception while the result is read starts a new request through
				// LoadStarWarsText and counts toward the error limit.
				try {
					Debug.Log(string.Format("_starWarsTextWWW.progress is {0}", _starWarsTextWWW.progress));
					
					_starWarsTextBytes = _starWarsTextWWW.bytes;
					_starWarsTextTexWidth = _starWarsTextWWW.texture.width;
					_starWarsTextTexHeight = _starWarsTextWWW.texture.height;
					Debug.Log("Load Splash");
					_loadingStarWarsText = false;
					LoadSplash();
				} catch(System.Exception) {
					Debug.Log ("Cannot load the PNG text image.");
					_error = "Cannot load the PNG text image.";
					_errorCounter++;
					LoadStarWarsText();
					return;
				}
			}
			
		} else if(_loadingScene != string.Empty && !_doingLevel) 
	    {
			// Simulated progress is elapsed time over the set duration: with
			// simulateLevelLoadingSecs at 10 and 2.5 s accumulated, progress is 0.25 and the
			// preloader shows 25.
			float progress = 0f;
			
			if(simulateLevelLoading) {
				_accumTime += Time.deltaTime;
				progress = _accumTime / simulateLevelLoadingSecs;
			} else {
				progress = Application.GetStreamProgressForLevel(_loadingScene);
			}
			
			if(progress < 1.0f) {
				if(_preloaderManager.enabled) {
					_preloaderManager.UpdateProgress(progress * 100f);
				}
				
			} else {
				// For the splash, reaching 1 only clears the pending name and reports full
				// progress; the scene itself is loaded by ShowSplash.
				if(_loadingScene == splash) {
					_instance._loadingScene = string.Empty;
					
					if(_preloaderManager.enabled) {
						_preloaderManager.UpdateProgress(progress * 100f);
					}
					
				} else if(_loadingScene == gameOver) {
					showGameOver();
					
				} else if(_loadingScene == missionComplete) {
					// Cleared here, as showGameOver does, so the fade that the load waits for starts
					// once and not again every frame.
					_loadingScene = string.Empty;
					showMissionComplete();
				} else if( _loadingScene == lobby ) {
					ShowLobby();
				} else {
					// A room scene that has fully streamed is not loaded here; the preloader is
					// kept at 100 each frame until StartNextLevel sets _doingLevel.
					if(_preloaderManager.enabled) {
						_preloaderManager.UpdateProgress(100f);
					}
				}
			}
		}
		
		// Set by showLoadedRoom; running it from Update means the scene load starts on a frame
		// after that call.
		if(_callInstScene) {
			instScene();
			
			_callInstScene = false;
		}
		
		// instScene sets the counter to 2 and this check follows it in the same Update, which
		// takes it to 1, so roomSceneGoActive runs on the next frame, once the scene queued by
		// Application.LoadLevel has replaced the old one.
		if(_callPostUpdateCounter > 0) {
			_callPostUpdateCounter--;
			
			if(_callPostUpdateCounter == 0) { 
				roomSceneGoActive();
			}
		}
	}
	
	/// <summary>
	/// Seconds of simulated loading, shared with GetSceneLoadProgress; reset to 0 each time a new
	/// room scene name is set.
	/// </summary>
	static float _accumTime = 0;
	
	/// <summary>
	/// Both branches end in showLoadedRoom; SwitchToFirstRoom first sets the scene name again for
	/// room 0 and resets the simulated timer.
	/// </summary>
	public static void StartNextLevel() {
		
		if( _instance._loadingFirstRoom ) {
			SwitchToFirstRoom();
		}
		else {
			showLoadedRoom();
		}
		
	}
	
	public StartLobbyOn GetLobbyStartSection() {
		return _startLobbyOn;
	}

	
	/// <summary>
	/// Loads the pending scene, hides the preloader and shows the main GUI and its HUD if one
	/// exists, then schedules roomSceneGoActive and clears the pending name.
	/// </summary>
	void instScene() {
		
		Debug.Log(string.Format("Load New Level: {0}", _loadingScene));
		Application.LoadLevel(_loadingScene);
		
		preloaderObj.gameObject.SetActiveRecursively(false);
		
		if(_instance._mainGUIInstance != null) {
			_instance._mainGUIInstance.active = true;
			GuiMaster guim = _instance._mainGUIInstance.GetComponent(typeof(GuiMaster)) as GuiMaster;
			GuiHudManager guimg = guim.topHud.GetComponent(typeof(GuiHudManager)) as GuiHudManager;
			
			if(guimg != null) {
				guimg.showHud();
			}
		}
		
		_callPostUpdateCounter = 2;
		_loadingScene = string.Empty;
	}
	
	int getFirstRoomIdx() {
		return 0;
	}
	
	/// <summary>
	/// Returns the following index, or -1 past the last room: with three rooms, index 1 gives 2 and
	/// index 2 gives -1. The table used depends on playOnSide.
	/// </summary>
	int getNextRoomIdx() {
		
		if(playOnSide == Team.REPUBLIC ) {
			if( _currentRoomIdx < Levels.RoomsRep[_currentLevel].Length -1 ) {
				return _currentRoomIdx + 1;
			}
		} else {
			if( _currentRoomIdx < Levels.RoomsSep[_currentLevel].Length -1 ) {
				return _currentRoomIdx + 1;
			}
		}
		return -1;
	}
	
	public static event RoomLoadingHandler OnRoomLoaded;
	public static event RoomLoadingHandler OnRoomUnloaded;
	
	/// <summary>
	/// Prepares a freshly loaded room: it turns on the camera and listener, enables this side's
	/// layer through SideActivator, makes sure a MainGUI exists, places the player, points the
	/// camera, resets tiles and starts level or room state. It ends by clearing the loading flags
	/// and raising OnRoomLoaded.
	/// </summary>
	void roomSceneGoActive() {
		
		if(gameCamera != null) {
			
				gameCamera.enabled = true;
				AudioListener aL = gameCamera.gameObject.GetComponent(typeof(AudioListener)) as AudioListener;

				aL.enabled = true;
		}
		
		GameObject root = GameObject.FindGameObjectWithTag("RoomRoot");
		
		if(root != null) {
			SideActivator sA = root.GetComponent(typeof(SideActivator)) as SideActivator;
			
			if(playOnSide == Team.REPUBLIC) {
				sA.EnableRepublicSide(Levels.RoomsRep[_instance._currentLevel][_instance._currentRoomIdx].layer);
			} else {
				sA.EnableSeparatistSide(Levels.RoomsSep[_instance._currentLevel][_instance._currentRoomIdx].layer);
			}
		} else {
			Debug.Log("[ERROR] Cannot find the room root tag");
		}
		
		// ShowLoadLevelPreloader normally creates this reference; if it is empty, the object named
		// MainGUI is reused or a new one is made from the prefab.
		if( _instance._mainGUIInstance == null ) {
			
			//If MainGUI is not there, instance it
			GameObject mainGUIInst = GameObject.Find("MainGUI");
			if(mainGUIInst == null) {
				Debug.Log("Create the object mainGUI because I cannot find it");
				_mainGUIInstance = Instantiate(mainGUI, Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject;
				_mainGUIInstance.name = "MainGUI";
			} else {
				_mainGUIInstance = mainGUIInst;
			}
						
		}
		
		preloaderObj.gameObject.SetActiveRecursively(false);
		GameObject startPlace;
		
		if(playOnSide == Team.REPUBLIC) {
			startPlace = GameObject.Find("EntitySpawnPointRepublic");
		} else {
			startPlace = GameObject.Find("EntitySpawnPointSeparatist");
		}
		
		// FindGameObjectWithTag only returns active objects, so an inactive player leaves this
		// null and playerCharacterOnSpawnPoint picks one from the character set.
		_player = GameObject.FindGameObjectWithTag("Player");
			
		if(startPlace != null) {
			playerCharacterOnSpawnPoint(startPlace.transform);
			startPlace.renderer.enabled = false;
		} else {
			Debug.Log("[ERROR] Cannot Find Spawn Point");
		}
		
		if(gameCamera != null) { 
			SmoothFollow sf = gameCamera.GetComponent(typeof(SmoothFollow)) as SmoothFollow; 
			sf.LocateCamera(_player);
		}
			
		CharacterManager cm = GameObject.Find("Managers").GetComponent(typeof(CharacterManager)) as CharacterManager;
		
		if(cm != null) {
			cm.PopulateCharacterList();
		}
		
		setRoomTileConfig();
		
		PlayerStateMaster plrStateMast = _player.GetComponent(typeof(PlayerStateMaster)) as PlayerStateMaster;
		
		// Only the first room resets the score and calls OnLevelStart; later rooms call
		// OnRoomStart so the level's state carries over.
		if(_currentRoomIdx == getFirstRoomIdx()) {
			ScoreManager.Reset();
			
			if(_player != null) {
				plrStateMast.OnLevelStart();
			}
		} else {
			if(_player != null) {
				plrStateMast.OnRoomStart();
			}
		}
		
		GameObject checkpointMasterObj = GameObject.Find("Root Checkpoint");
		if(checkpointMasterObj != null) {
			CheckpointMaster checkMaster = checkpointMasterObj.GetComponent(typeof(CheckpointMaster)) as CheckpointMaster;
			checkMaster.FindCheckpoints();
		}
		
		_doingLevel = false;
		_loadingFirstRoom = false;
		
		if(OnRoomLoaded != null) {
			OnRoomLoaded();
		}
	
		PlayerSession.SetCurrentPlayingLevel(_currentLevel);
	}
	
	/// <summary>
	/// When no player is known, takes the selected character's object from CharacterActivator and
	/// activates it after placing it. For an unknown selection no object is chosen.
	/// </summary>
	void playerCharacterOnSpawnPoint(Transform spawnPointT) {
		bool wasNull = false;
		
		if(_player == null) {
			GameObject characters = GameObject.Find("Characters");
			
			CharacterActivator characterAct = characters.GetComponent(typeof(CharacterActivator)) as CharacterActivator;
											
			if(PlayerSession.selectedCharacter == Characters.OBIWAN) {
				_player = characterAct.obiWan;
			} else if(PlayerSession.selectedCharacter == Characters.ANAKIN) {
				_player = characterAct.anakin;
			} else if(PlayerSession.selectedCharacter == Characters.ASAJJ) {
				_player = characterAct.asajj;
			} else if(PlayerSession.selectedCharacter == Characters.DOOKU) {
				_player = characterAct.dooku;
			} else {
				Debug.Log(string.Format("PlayerSession.SelectedCharacter is {0}. Select ANAKIN by default.", PlayerSession.selectedCharacter));
			}
			
			if(_player == null) {
				Debug.Log("Player is null");
			}
			
			wasNull = true;
		}
		
		float spawnPointToGo = spawnPointT.position.y;
		
		CharacterController controller = _player.GetComponent(typeof(CharacterController)) as CharacterController;
		RaycastHit hit;
		Vector3 rayCastOrigin = new Vector3(spawnPointT.position.x, spawnPointT.position.y + 50f, spawnPointT.position.z);
		// Casts down from 50 units above the spawn point over 100 units, so ground from y+50 to
		// y-50 counts; the mask 1048576 is a single bit, so only colliders on that one layer are
		// hit. With ground hit at y 0 and a controller height of 2, the player is placed at y 1.1.
		if (Physics.Raycast(rayCastOrigin, Vector3.down, out hit, 100f, 1048576)) {
			spawnPointToGo = hit.point.y + controller.height/2 + 0.1f;
		}
		
		_player.transform.position = new Vector3(spawnPointT.position.x, spawnPointToGo , spawnPointT.position.z);		
		_player.transform.rotation = spawnPointT.rotation;
		
		if(wasNull) {
			_player.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Shows or hides each border wall and decal by its own flag. Enabled neon decals get one of
	/// two colour settings, chosen 50/50 by PseudoRandom, and the pair used depends on the selected
	/// character.
	/// </summary>
	void setRoomTileConfig() {
		
		foreach(TileFloorBorderWall childConfigObj in FindObjectsOfType(typeof(TileFloorBorderWall))) {
			childConfigObj.gameObject.active = childConfigObj.borderEnabled;
		}
		
		foreach(TileDecal childConfigObj in FindObjectsOfType(typeof(TileDecal))) {
			
			childConfigObj.gameObject.active = childConfigObj.decalEnabled;
			
			if(childConfigObj.decalEnabled) {
				if(childConfigObj.name == "neon_down_color" || childConfigObj.name == "neon_up_color" || childConfigObj.name == "circular_neon_color") {
					if( PlayerSession.selectedCharacter == 0 || PlayerSession.selectedCharacter == 1 ) {
						childConfigObj.ChangeConfigColor( PseudoRandom.GetNextSingle() < 0.5f ? 5 : 6 );
					} else {
						childConfigObj.ChangeConfigColor( PseudoRandom.GetNextSingle() < 0.5f ? 3 : 4 );
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Turns off the camera and listener, lifts the player to y 1000 while keeping its x and z, and
	/// hides the top HUD before the next room loads.
	/// </summary>
	void uninitCurrentRoom() {
		if(_instance.gameCamera != null) {
			
			_instance.gameCamera.enabled = false;
			AudioListener aL = _instance.gameCamera.gameObject.GetComponent(typeof(AudioListener)) as AudioListener;
	
			aL.enabled = false;
		}
		
		if(_player != null) {
			_player.transform.position = new Vector3(_player.transform.position.x, 1000f, _player.transform.position.z);
		}
		
		GuiMaster guim = _instance._mainGUIInstance.GetComponent(typeof(GuiMaster)) as GuiMaster;
		guim.topHud.active = false;
	}
	
	/// <summary>
	/// Builds a new texture from the stored bytes on each call, so every caller gets its own copy;
	/// it returns null when LoadImage cannot decode them.
	/// </summary>
	public static Texture GetStarWarsText() {
		Texture2D starWarsTex = new Texture2D( _instance._starWarsTextTexWidth, _instance._starWarsTextTexHeight );
		
		if( starWarsTex.LoadImage(_instance._starWarsTextBytes) ) {
			starWarsTex.filterMode = FilterMode.Bilinear;
			return starWarsTex;
		}
		return null;
	}
	
	/// <summary>
	/// The argument is the config file path from the start-up table; Update watches the loader
	/// through _loadingConfigFile.
	/// </summary>
	public static void LoadConfigLocalizationFile(string lang) {
		
		_instance._loadingConfigFile = true;
		
		ConfigLocalizationLoader.StartLoadFromWeb(lang);
	}
	
	public static void LoadTrivia() {
		_instance._loadingTrivia = true;
		
		// Searched with inactive objects included: the preloader hides its trivia at Start,
		// before the config has loaded, and GameObject.Find skips inactive objects.
		TriviaManager triviaMgm = _instance.preloaderObj.GetComponentsInChildren(typeof(TriviaManager), true)[0] as TriviaManager;
		
		if(triviaMgm != null) {
			_instance._triviaMgm = triviaMgm;
			Debug.Log(string.Format("Start Load Trivia ({0})", ConfigParams.trivia));
			_instance._triviaMgm.StartLoadFromWeb(ConfigParams.trivia);
		} else {
			Debug.Log("Cannot find the object Trivia");
		}
	}
	
	/// <summary>
	/// Editor builds read the file from a Deploy folder next to the project data and standalone
	/// players read it from two levels above the data folder, both by the name FileUtil.GetFileName
	/// gives for the configured path. Other platforms request the configured path as given.
	/// </summary>
	public static void LoadStarWarsText() {
		Debug.Log(string.Format("Should load PNG: {0}", ConfigParams.starWarsTextPath));
		if( (Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.WindowsEditor) ) {
			_instance._starWarsTextWWW = new WWW("file://" + Application.dataPath + "/../Deploy/" + FileUtil.GetFileName(ConfigParams.starWarsTextPath) );	
		} else if( (Application.platform == RuntimePlatform.OSXPlayer) || (Application.platform == RuntimePlatform.WindowsPlayer) ){
			_instance._starWarsTextWWW = new WWW("file://" + Application.dataPath + "/../../" + FileUtil.GetFileName(ConfigParams.starWarsTextPath) );
		} else {
			_instance._starWarsTextWWW = new WWW(ConfigParams.starWarsTextPath);
		}
		_instance._loadingStarWarsText = true;
	}
	
	/// <summary>
	/// Destroys any MainGUI so a level creates a fresh one, sets the splash as pending and either
	/// shows the preloader, leaving Update to wait, or opens the splash at once if it has already
	/// fully streamed.
	/// </summary>
	public static void LoadSplash() {
		
		if(_instance.gameCamera != null) {
			
			_instance.gameCamera.enabled = false;
			AudioListener aL = _instance.gameCamera.gameObject.GetComponent(typeof(AudioListener)) as AudioListener;
	
			aL.enabled = false;
		}
		
		GameObject mainGUIInst = GameObject.Find("MainGUI");
		if(mainGUIInst != null) {
			Debug.Log("Destroy mainGUI");
			Destroy(mainGUIInst);
		}
		
		_instance._loadingScene = _instance.splash;
		
		if(_instance.simulateLevelLoading) {
			_instance.preloaderObj.gameObject.SetActiveRecursively(true);
			_instance._preloaderManager.StartAnimations();
		} else {
			
			if( Application.GetStreamProgressForLevel(_instance._loadingScene) < 1f) {
				_instance.preloaderObj.gameObject.SetActiveRecursively(true);
				_instance._preloaderManager.StartAnimations();
			} else {
				ShowSplash();
			}
		}
	}
	
	
	public static void ShowSplash() {
		
		Application.LoadLevel(_instance.splash);
		_instance.preloaderObj.SetActiveRecursively(false);
		_instance._loadingScene = string.Empty;
		
	}
	
	/// <summary>
	/// Records the team and level, makes sure an inactive MainGUI exists for instScene to turn on
	/// later, and fades the lobby music out over 2 s before OnLobbyMusicDisabled continues.
	/// </summary>
	public static void ShowLoadLevelPreloader(int levelNum) {
	
		_instance.playOnSide = PlayerSession.GetSelectedCharacterTeam();
		_instance._currentLevel = levelNum;
		
		_instance._mainGUIInstance = GameObject.Find("MainGUI");
		if(_instance._mainGUIInstance == null) {
			Debug.Log("Create the object mainGUI because I cannot find it");
			_instance._mainGUIInstance = Instantiate(_instance.mainGUI, Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject;
			_instance._mainGUIInstance.name = "MainGUI";
			_instance._mainGUIInstance.active = false;
		}
						
		
		SoundManager.FadeOutMusic(2f, OnLobbyMusicDisabled);
	}
	
	/// <summary>
	/// Hides the lobby and sets the first room as the pending scene. If that scene is already fully
	/// available it starts the level at once; otherwise it shows the preloader. _loadingFirstRoom
	/// is only set after this check, so an immediate start takes the showLoadedRoom path.
	/// </summary>
	static void OnLobbyMusicDisabled() {
		
		GameObject lobbyManager = GameObject.Find("LobbySceneManager");
		
		if(lobbyManager != null) {
			LobbySceneManager lManager = lobbyManager.GetComponent(typeof(LobbySceneManager)) as LobbySceneManager;
			Debug.Log("Disable Lobby");
			lManager.DisableLobby();
		}
		
		_instance._currentRoomIdx = _instance.getFirstRoomIdx();
				
		if(_instance.playOnSide == Team.REPUBLIC) {
				_instance._loadingScene = Levels.RoomsRep[_instance._currentLevel][_instance._currentRoomIdx].name;
		} else {
			_instance._loadingScene = Levels.RoomsSep[_instance._currentLevel][_instance._currentRoomIdx].name;
		}
		
		Debug.Log("level progress: " + GetSceneLoadProgress());
		if( GetSceneLoadProgress() == 1f) {
			StartNextLevel();
		} else {
			_instance.preloaderObj.SetActiveRecursively(true);
			_instance._preloaderManager.StartAnimations();
		}
		_accumTime = 0f;
		
		_instance._loadingFirstRoom = true;
	}
	
	/// <summary>
	/// Works like LoadSplash, but for the lobby scene.
	/// </summary>
	public static void LoadLobby() {
		
		if(_instance.gameCamera != null) {
			
			_instance.gameCamera.enabled = false;
			AudioListener aL = _instance.gameCamera.gameObject.GetComponent(typeof(AudioListener)) as AudioListener;
	
			aL.enabled = false;
		}
		
		GameObject mainGUIInst = GameObject.Find("MainGUI");
		if(mainGUIInst != null) {
			Debug.Log("Destroy mainGUI");
			Destroy(mainGUIInst);
		}
		
		_instance._loadingScene = _instance.lobby;
		
		if(_instance.simulateLevelLoading) {
			_instance.preloaderObj.gameObject.SetActiveRecursively(true);
			_instance._preloaderManager.StartAnimations();
		} else {
			
			if( Application.GetStreamProgressForLevel(_instance._loadingScene) < 1f) {
				_instance.preloaderObj.gameObject.SetActiveRecursively(true);
				_instance._preloaderManager.StartAnimations();
			} else {
				ShowLobby();
			}
		}
	}
	
	public static void ShowLobby() {
		
		Application.LoadLevel(_instance.lobby);
		_instance.preloaderObj.SetActiveRecursively(false);
		_instance._loadingScene = string.Empty;
		
	}
	
	/// <summary>
	/// Opens the lobby straight away at its grid section, without checking whether the scene has
	/// streamed.
	/// </summary>
	public static void ReturnToLobby() {
		if(_instance.gameCamera != null) {
			
			_instance.gameCamera.enabled = false;
			AudioListener aL = _instance.gameCamera.gameObject.GetComponent(typeof(AudioListener)) as AudioListener;
	
			aL.enabled = false;
		}
		
		GameObject mainGUIInst = GameObject.Find("MainGUI");
		if(mainGUIInst != null) {
			Debug.Log("Destroy mainGUI");
			Destroy(mainGUIInst);
		}
		
		_instance._player.SetActiveRecursively(false);
		
		_instance._startLobbyOn = StartLobbyOn.GRID;
		
		ShowLobby();
		
	}
	
	/// <summary>
	/// Marks the level won and clears cheats. If the scene is still streaming or loading is
	/// simulated, it becomes the pending scene for Update; otherwise the result is shown at once.
	/// </summary>
	public static void LoadMissionComplete() {
		
		ScoreManager.SetLevelWon(true);
		DisableAllCheats();
			
		if(_instance.gameCamera != null) {
			
			_instance.gameCamera.enabled = false;
			AudioListener aL = _instance.gameCamera.gameObject.GetComponent(typeof(AudioListener)) as AudioListener;
	
			aL.enabled = false;
		}
			if( Application.GetStreamProgressForLevel(_instance.missionComplete) < 1f || _instance.simulateLevelLoading) {
				_instance._loadingScene = _instance.missionComplete;
				TransitionPlane.SetVisible(false);
			} else {
				showMissionComplete();
			}
	}
	
	/// <summary>
	/// Raises OnRoomUnloaded, hides the HUD and fades out all sound over 1 s; the scene is loaded
	/// only in OnFadeOutAllComplete.
	/// </summary>
	static void showMissionComplete() {							
		if(OnRoomUnloaded != null) {
			OnRoomUnloaded();
		}
		
		if(_instance._mainGUIInstance != null) {
			//End the level timer and all its Hud
			GuiMaster guim = _instance._mainGUIInstance.GetComponent(typeof(GuiMaster)) as GuiMaster;
			GuiHudManager guimg = guim.topHud.GetComponent(typeof(GuiHudManager)) as GuiHudManager;
			
			if(guimg != null) {
				guimg.hideHud();
			}
		}
		
		SoundManager.FadeOutAll(1f, OnFadeOutAllComplete);
	}
	
	static void OnFadeOutAllComplete() {
		_instance._player.SetActiveRecursively(false);
		_instance._loadingScene = string.Empty;
		Application.LoadLevel(_instance.missionComplete);
		_instance._startLobbyOn = StartLobbyOn.GRID;
	}
	
	
	/// <summary>
	/// Works like LoadMissionComplete, but marks the level lost and uses the game-over scene.
	/// </summary>
	public static void LoadGameOver() {
		
		ScoreManager.SetLevelWon(false);
		DisableAllCheats();
		
		if(_instance.gameCamera != null) {
			
			_instance.gameCamera.enabled = false;
			AudioListener aL = _instance.gameCamera.gameObject.GetComponent(typeof(AudioListener)) as AudioListener;
	
			aL.enabled = false;
		}
			if( Application.GetStreamProgressForLevel(_instance.gameOver) < 1f || _instance.simulateLevelLoading) {
				_instance._loadingScene = _instance.gameOver;
				TransitionPlane.SetVisible(false);
			} else {
				showGameOver();
			}
	}
	
	/// <summary>
	/// Unlike showMissionComplete, this loads the scene at once without waiting for a sound fade.
	/// </summary>
	static void showGameOver() {
		if(OnRoomUnloaded != null) {
			OnRoomUnloaded();
		}
		
		if(_instance._mainGUIInstance != null) {
			//End the level timer and all its Hud
			GuiMaster guim = _instance._mainGUIInstance.GetComponent(typeof(GuiMaster)) as GuiMaster;
			GuiHudManager guimg = guim.topHud.GetComponent(typeof(GuiHudManager)) as GuiHudManager;
			
			if(guimg != null) {
				guimg.hideHud();
			}
		}
		
		_instance._player.SetActiveRecursively(false);
		_instance._loadingScene = string.Empty;
		Application.LoadLevel(_instance.gameOver);
		_instance._startLobbyOn = StartLobbyOn.GRID;
	}
	
	/// <summary>
	/// Returns 1 when there is no instance and -1 when no scene is pending. In simulated mode each
	/// call also adds the frame's delta to the timer that Update advances.
	/// </summary>
	public static float GetSceneLoadProgress() {
		if(_instance == null) {
			Debug.Log("SceneMaster instance is null");
			return 1f;
		}
		
		if(_instance._loadingScene != string.Empty) {
			
			if(_instance.simulateLevelLoading) {
				_accumTime += Time.deltaTime;
				
				return _accumTime / _instance.simulateLevelLoadingSecs;
			} else {
				return Application.GetStreamProgressForLevel(_instance._loadingScene);
			}
			
		} else {
			Debug.Log("GetSceneLoadProgress was called but no scene is being loaded.");
			return -1f;
		}
	}
	
	public static string GetLoadingScene() {
		return _instance._loadingScene;
	}

	public static void SwitchToFirstRoom() {
		
		Debug.Log(string.Format("SwitchToFirstRoom on level: {0}", _instance._currentLevel));
		
		_instance._currentRoomIdx = _instance.getFirstRoomIdx();
				
		if(_instance.playOnSide == Team.REPUBLIC) {
				_instance._loadingScene = Levels.RoomsRep[_instance._currentLevel][_instance._currentRoomIdx].name;
		} else {
			_instance._loadingScene = Levels.RoomsSep[_instance._currentLevel][_instance._currentRoomIdx].name;
		}
		
		_accumTime = 0f;
		showLoadedRoom();
		
	}
	
	/// <summary>
	/// For rooms after the first, hides the preloader and starts the transition fade-out here; the
	/// first room keeps its preloader until instScene. The two flags hand control to the next
	/// Update.
	/// </summary>
	static void showLoadedRoom() {
		Debug.Log(string.Format("Instancing room scene: {0}", _instance._loadingScene));
		
		if(_instance._currentRoomIdx != _instance.getFirstRoomIdx()) {
			_instance.preloaderObj.SetActiveRecursively(false);
			TransitionPlane.FadeOut();
		}
		
		_instance._doingLevel = true;
		_instance._callInstScene = true;
	}
	
	/// <summary>
	/// Locks input and fades all sound, then continues in ContinueSwitchingToNextRoom once the
	/// transition fade-in ends.
	/// </summary>
	public static void SwitchToNextRoom () {

		if(_instance._player != null) {
			PlayerStateMaster pSm = _instance._player.GetComponent(typeof(PlayerStateMaster)) as PlayerStateMaster;
			pSm.inputLocked = true;
		}
		
		SoundManager.FadeOutAll(1f, null);
		
		TransitionPlane.FadeIn(_instance.ContinueSwitchingToNextRoom);
	}
	
	public static void DisableAllCheats() {
		
		if(_instance._player != null) {
			Debug.Log("The Helmet was disabled");
			HelmetCheat helmCheat = _instance._player.GetComponent(typeof(HelmetCheat)) as HelmetCheat;
			
			helmCheat.DisableHelmet();
		}
		
		CheatMaster.ClearAllCheats();
	}
	
	/// <summary>
	/// Raises OnRoomUnloaded, moves to the next room if there is one, tears down the current room
	/// and sets the new room scene as pending. As with the other loads, it either shows the
	/// preloader or goes straight to showLoadedRoom when the scene has fully streamed.
	/// </summary>
	public void ContinueSwitchingToNextRoom(System.Object sender) {
			
		if(OnRoomUnloaded != null) {
			OnRoomUnloaded();
		}
		
		int nextRoomIdx = _instance.getNextRoomIdx();
		
		if(nextRoomIdx != -1) {
			Debug.Log ("Switch to next room");	
			
			if(_instance._mainGUIInstance != null) {
				//End the level timer and all its Hud
				GuiMaster guim = _instance._mainGUIInstance.GetComponent(typeof(GuiMaster)) as GuiMaster;
				GuiHudManager guimg = guim.topHud.GetComponent(typeof(GuiHudManager)) as GuiHudManager;
				
				if(guimg != null) {
					guimg.hideHud();
				}
			}
			
			_instance._currentRoomIdx = nextRoomIdx;
		}
		
		_instance.uninitCurrentRoom();
		
				
		if(playOnSide == Team.REPUBLIC) {
				_instance._loadingScene = Levels.RoomsRep[_instance._currentLevel][_instance._currentRoomIdx].name;
		} else {
			_instance._loadingScene = Levels.RoomsSep[_instance._currentLevel][_instance._currentRoomIdx].name;
		}
		
		_accumTime = 0f;
		
		if(_instance.simulateLevelLoading) {
			_instance.preloaderObj.SetActiveRecursively(true);
			_instance._preloaderManager.StartAnimations();
		} else {
			if( Application.GetStreamProgressForLevel(_instance._loadingScene) < 1f) {
				_instance.preloaderObj.SetActiveRecursively(true);
				_instance._preloaderManager.StartAnimations();
			} else {
				showLoadedRoom();
			}
		}
	}
	
	public static bool IsFirstRoom() {
		if(_instance == null) {
			return false;
		}
		return _instance._currentRoomIdx == 0;
	}
	
	/// <summary>
	/// True when the index is the table's last: with three rooms, index 2.
	/// </summary>
	public static bool IsFinalRoom() {
		
		if(_instance.playOnSide == Team.REPUBLIC) {
			return _instance._currentRoomIdx == Levels.RoomsRep[_instance._currentLevel].Length - 1;
		} else {
			return _instance._currentRoomIdx == Levels.RoomsSep[_instance._currentLevel].Length - 1;
		}
	}
	
	/// <summary>
	/// Names are matched without regard to case; any other name does nothing. MASTERNOW flips
	/// godMode on each call.
	/// </summary>
	public static void UnlockCheat(string type) {
		if(string.Compare(type, "NEXTNOW", true) == 0) {
			Options.OnPause = false;
			SwitchToNextRoom();
		} else if (string.Compare(type, "WINNOW", true) == 0) {
			Options.OnPause = false;
			LoadMissionComplete();
		} else if (string.Compare(type, "LOSENOW", true) == 0) {
			Options.OnPause = false;
			LoadGameOver();
		} else if (string.Compare(type, "MASTERNOW", true) == 0) {
			ConfigParams.godMode = !ConfigParams.godMode;
		}
		
	}
	
}
