using UnityEngine;

public class TestDebugVars : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
}
