using UnityEngine;

public class ExternalFnCallTest : MonoBehaviour {
	
	private string msg = "No parameters received.";
	
	void OnGUI () {
		
		// Make a button
		Rect r = new Rect(10, 10, 200, 40);
		if (GUI.Button(r, "Get parameters")) {
			Application.ExternalCall("sendParameters", "Parameters received");
		}
		
		// If there is message, display it
		if (msg != string.Empty) {
			r = new Rect(10, 60, 400, 400);
			GUI.Label(r, msg);
		}
		
	}
	
	/**
		Receives the parameters
	 */
	public void SetParamaters (string p) {
		// Replaces the text drawn by OnGUI; an empty string hides the label.
		msg = p;
	}
	
}
