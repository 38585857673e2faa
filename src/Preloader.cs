/*
 * Start asks the shared SceneMaster instance to load its configured level, so that instance must
 * exist first. OnGUI then draws a full-screen image with a progress bar over it.
 */
using UnityEngine;

public class Preloader : MonoBehaviour {
	
	public Texture2D preloadTexture;
	public Texture2D loadingBar;
	
	public void Start() {
		Debug.Log ("Preloader Start");		
		SceneMaster.instance.LevelLoading(SceneMaster.instance.level);
	}
	
	public void OnGUI() {
		Rect tLoadingRect = new Rect(0,0, Screen.width, Screen.height);
		GUI.BeginGroup( tLoadingRect );
		
		Rect tLoadingMsg = new Rect(0,0, Screen.width, Screen.height );
		GUI.DrawTexture(tLoadingMsg, preloadTexture);
		
		float tLevelProgress = Application.GetStreamProgressForLevel( SceneMaster.instance.level );
		// The bar starts 50 px left of center, sits a quarter of the screen height above the
		// bottom and is up to 100 px wide; progress 0.5 gives a 50 px bar.
		Rect tLoadingBarRect = new Rect(Screen.width/2 - 50, Screen.height - Screen.height/4, 100 * tLevelProgress, 10);
		GUI.DrawTexture(tLoadingBarRect, loadingBar);
		
		GUI.EndGroup();
	}
}
