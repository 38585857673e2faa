/*
 * Holds four character object references and keeps this component alive across scene loads.
 */
using UnityEngine;

public class CharacterActivator :  MonoBehaviour
{
	public GameObject anakin;
	public GameObject asajj;
	public GameObject obiWan;
	public GameObject dooku;
	// Use this for initialization
	void Awake ()
    {
        DontDestroyOnLoad( this );
	}
}
