/*
 * Empty component: its only method, `Start`, does nothing.
 */
using UnityEngine;

public class SpaceBackgroundAdapt : MonoBehaviour {
	
	void Start () {		
	}
	
}
