using UnityEngine;

public class PlayMusicNow : MonoBehaviour {
	
	public AudioClip loseMusic;
	private bool _playingLoseMusic;
	
	// Use this for initialization
	void Start () {
		_playingLoseMusic = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Plays once, on the first frame; PlayClipAtPoint makes a one-shot source at this
		// position, so the clip does not loop.
		if (!_playingLoseMusic) {
			AudioSource.PlayClipAtPoint(loseMusic, gameObject.transform.position );
			_playingLoseMusic = true;
		}
	}
}
