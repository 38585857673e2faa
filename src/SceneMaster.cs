using UnityEngine;

public class SceneMaster : MonoBehaviour {
	
	public string splash;
	public string loader;
	public string level;
	public string gameOver;
	public string missionComplete;
	
	// create a static instance of myself, so that any class can get a reference to me
	public static SceneMaster instance;
	
	/// <summary>
	/// Each new SceneMaster replaces the static reference, and DontDestroyOnLoad keeps it alive
	/// across scene loads.
	/// </summary>
	public void Awake() {
		// save a reference to myself
		instance = this;
		
		DontDestroyOnLoad(this);
	}
	
	public void LevelLoading(string level) {
	}
}
