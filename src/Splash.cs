/*
 * Fills the screen with the splash texture on each GUI pass and moves on to the lobby through
 * SceneMasterFG when Space is pressed.
 */
using UnityEngine;

public class Splash : MonoBehaviour {
	
	public Texture2D splashTexture;
	public Texture2D splashButton;
	
	public void OnGUI() {
		Rect tLoadingRect = new Rect(0,0, Screen.width, Screen.height);
		GUI.BeginGroup( tLoadingRect );
		
		Rect tLoadingMsg = new Rect(0,0, Screen.width, Screen.height );
		GUI.DrawTexture(tLoadingMsg, splashTexture);
					
		if (Input.GetKeyDown(KeyCode.Space))  {
			SceneMasterFG.LoadLobby();
		}
		
		GUI.EndGroup();
	}
}
