/*
 * Shows the mission complete texture across the whole screen on each GUI pass and, once Space is
 * pressed, loads the lobby through SceneMasterFG.
 */
using UnityEngine;

public class MissionComplete : MonoBehaviour {
	
	public Texture2D missionCompleteTexture;
	
	public void OnGUI() {
		Rect tLoadingRect = new Rect(0,0, Screen.width, Screen.height);
		GUI.BeginGroup( tLoadingRect );
		
		Rect tLoadingMsg = new Rect(0,0, Screen.width, Screen.height );
		GUI.DrawTexture(tLoadingMsg, missionCompleteTexture);
		
		if (Input.GetKeyDown(KeyCode.Space))  {
			Debug.Log ("Mission Complete. Show How to Play");
			SceneMasterFG.LoadLobby();
		}
		
		GUI.EndGroup();
	}
}
