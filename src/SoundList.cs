using UnityEngine;

/// <summary>
/// Holds the game's audio clips. The Player fills soundClips (DelayHack, which would, is not
/// started); SoundManager finds a sound's clip here by the clip's name.
/// </summary>
public class SoundList : MonoBehaviour
{
	public AudioClip[] soundClips;
}
