using UnityEngine;

/// <summary>
/// Holds the game's audio clips. DelayHack adds it to the scene's "Managers" and fills soundClips;
/// SoundManager finds a sound's clip here by the clip's name.
/// </summary>
public class SoundList : MonoBehaviour
{
	public AudioClip[] soundClips;
}
