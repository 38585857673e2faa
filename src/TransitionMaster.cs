/*
 * Exposes this component and its fadeToBlack object through a static instance set in Start.
 */
using UnityEngine;

public class TransitionMaster : MonoBehaviour {

	public GameObject fadeToBlack;

	public static TransitionMaster instance;
	
	public void Start()
	{
		instance =this;
	}
}
