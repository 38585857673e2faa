using UnityEngine;

[ExecuteInEditMode]
public class TileColumn : TileObject {
	// Use this for initialization
	void Start () {
		// Start and LateUpdate are redeclared here and call the TileObject versions explicitly.
		base.Start();
	}
	
	void LateUpdate(){
		base.LateUpdate();
	}
}
