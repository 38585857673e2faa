/*
 * Draws a full-screen game over texture on every GUI pass and returns to the lobby through
 * SceneMasterFG when Space is pressed.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	
	public Texture2D gameOverTexture;
	
	public void OnGUI() {
		Rect tLoadingRect = new Rect(0,0, Screen.width, Screen.height);
		GUI.BeginGroup( tLoadingRect );
		
		Rect tLoadingMsg = new Rect(0,0, Screen.width, Screen.height );
		GUI.DrawTexture(tLoadingMsg, gameOverTexture);
		
		if (Input.GetKeyDown(KeyCode.Space))  {
			Debug.Log ("GameOver. Show the How To Play");
			SceneMasterFG.LoadLobby();
		}
		
		GUI.EndGroup();
	}
}
