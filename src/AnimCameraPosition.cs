/*
 * Moves a camera between fixed menu viewpoints by tweening two transforms: CameraSource, the
 * camera position, and CameraTarget, the point it faces. Each viewpoint is a pair of scene
 * transforms, one for the camera and one for the target. goToSection maps a section number to one
 * pair and picks a sound, easing and duration. It records where the camera currently is and starts
 * the tween. Update then lerps both transforms from those start positions to the chosen pair while
 * playing, and keeps the camera aimed at the target every frame, in the editor too. OnDrawGizmos
 * draws every pair in the scene view.
 */
using UnityEngine;

/*
 * Animates the camera between the menu sections
 */
[ExecuteInEditMode]
public class AnimCameraPosition : Tweenable
{
	/// <summary>
	/// These three values are passed as section numbers to goToSection. They sit above the 0 to 15
	/// used by the other cases, so they cannot collide with them.
	/// </summary>
	public const int PROFILE_NOT_LOGGED = 100;
	public const int OPTIONS_NOT_LOGGED = 101;
	public const int LEVEL_SELECTION_NOT_LOGGED = 102;

	
	/// <summary>
	/// Moved point that CameraSource is turned toward with LookAt every frame.
	/// </summary>
	public Transform CameraTarget;
	public Transform CameraSource;
	public Tweenable.easings easingInSkip;
	public Tweenable.easings easingOutSkip;
	public Tweenable.easings introEasing;
	public Tweenable.easings easing;
	public Transform SpaceTarget;
	public Transform SpaceSource;
	public Transform CharacterSelectionTarget;
	public Transform CharacterSelectionSource;
	public Transform CharacterProfileTarget;
	public Transform CharacterProfileSource;
	public Transform LevelSelectionTarget;
	public Transform LevelSelectionSource;
	public Transform LevelSelectionGridTarget;
	public Transform LevelSelectionGridSource;
	public Transform LevelSelectedTarget;
	public Transform LevelSelectedSource;
	public Transform OptionsTarget;
	public Transform OptionsSource;
	public Transform OptionsZoomedTarget;
	public Transform OptionsZoomedSource;
	public Transform ProfileTarget;
	public Transform ProfileSource;
	public Transform ProfileZoomedTarget;
	public Transform ProfileZoomedSource;
	public Transform ObiwanTarget;
	public Transform ObiwanSource;
	public Transform AnakinTarget;
	public Transform AnakinSource;
	public Transform AsajjTarget;
	public Transform AsajjSource;
	public Transform DookuTarget;
	public Transform DookuSource;
	public Transform GameWinTarget;
	public Transform GameWinSource;
	/// <summary>
	/// Where CameraSource was when the current move began; it is read from the live transform in
	/// goToSection, not from a section pair.
	/// </summary>
	private Vector3 SourcePositionStart;
	/// <summary>
	/// End of the current move, taken from the Source transform of the chosen section.
	/// </summary>
	private Vector3 SourcePositionEnd;
	private Vector3 TargetPositionStart;
	private Vector3 TargetPositionEnd;

	public float introAnimDuration = 3f;
	public float animDuration = 1.5f;

	/// <summary>
	/// False until goToSection or resetCameraPosition runs, so Update does not lerp the camera
	/// before any section has been requested.
	/// </summary>
	private bool tweening = false;

    public AnimCameraPosition()
    {
    }

	void Awake()
	{
	}

	// Use this for initialization
	void Start ()
	{
		t = new Tween(this);
		// Start and end are both set to the Space pair, so the lerp result is the Space position
		// for any tween value until a section is chosen.
		Vector3 initPos = SpaceSource.position;
		SourcePositionEnd = initPos;
		SourcePositionStart = initPos;
		
		initPos = SpaceTarget.position;
		TargetPositionEnd = initPos;
		TargetPositionStart = initPos;
		
		t.duration = animDuration;
		t.func = getEasingFunction((int)easing);
		
		t.rewind();
	}
	
	// Update is called once per frame
	void Update ()
	{
		update();

			
		// Lerping is limited to play mode, so under ExecuteInEditMode the editor can place the
		// camera by hand or through setSectionInEditor without being overwritten.
		if (Application.isPlaying && tweening)
		{
			

			// value comes from the tween and is used as the lerp fraction. For example, with start
			// (0,0,0), end (10,0,0) and value 0.5, the camera is placed at (5,0,0).
			CameraSource.position = Vector3.Lerp(SourcePositionStart, SourcePositionEnd, value);
			
			CameraTarget.position = Vector3.Lerp(TargetPositionStart, TargetPositionEnd, value);
		}
		
		// Runs outside the play-mode check, so the camera keeps facing CameraTarget in the editor
		// and after a move ends.
		CameraSource.transform.LookAt(CameraTarget);
		
				
				
	}

	/// <summary>
	/// Snaps both transforms to the Space pair. Setting tweening then lets Update drive them from
	/// the stored start and end positions on the next play-mode frame.
	/// </summary>
	public void resetCameraPosition()
	{
		CameraSource.position = SpaceSource.position;
		CameraTarget.position = SpaceTarget.position;

		tweening = true;
	}

	/// <summary>
	/// Overload with a sender argument, so it can be attached where a handler with that signature
	/// is expected. The sender is ignored.
	/// </summary>
	public void goToSection(object sender, int section)
	{
		goToSection(section);
	}

	public void goToSection(int section)
	{
		// Only sections 100, 101 and 2 play the left/right pan sound, and only 7, 5 and 0 play the
		// in/out sound. Every other section, including 102 and unlisted values that fall to the
		// default case, moves silently.
		if (section == PROFILE_NOT_LOGGED
		    || section == OPTIONS_NOT_LOGGED
		    || section == 2)
		{
			SoundManager.PlaySound(SndId.SND_GUI_PAN_LEFT_RITE);
		}
		else if (section == 7 ||
		         section == 5 ||
		         section == 0)
		{
			SoundManager.PlaySound(SndId.SND_GUI_PAN_IN_OUT);
		}
		
		// These are the defaults for any case that does not override them. With the default
		// animDuration, section 4 takes 1.5 seconds with the standard easing.
		t.func = getEasingFunction((int)easing);
		t.duration = animDuration;
		switch (section)
		{
		// Section 10 reaches the same CharacterSelection pair as section 1, but it uses the intro
		// easing and the intro duration instead of the standard ones.
		case 10:
			//Intro stuff
			t.func = getEasingFunction((int)introEasing);
			t.duration = introAnimDuration;
			SourcePositionEnd = CharacterSelectionSource.position;
			TargetPositionEnd = CharacterSelectionTarget.position;

			break;
		case 2:
			SourcePositionEnd = LevelSelectionSource.position;
			TargetPositionEnd = LevelSelectionTarget.position;
			break;
		case 5:
			SourcePositionEnd = LevelSelectionGridSource.position;
			TargetPositionEnd = LevelSelectionGridTarget.position;
			break;
		case 1:
			SourcePositionEnd = CharacterSelectionSource.position;
			TargetPositionEnd = CharacterSelectionTarget.position;
			break;
		case 3:
			SourcePositionEnd = OptionsSource.position;
			TargetPositionEnd = OptionsTarget.position;
			break;
		case 4:
			SourcePositionEnd = ProfileSource.position;
			TargetPositionEnd = ProfileTarget.position;
			break;
		case 6:
			SourcePositionEnd = ProfileZoomedSource.position;
			TargetPositionEnd = ProfileZoomedTarget.position;
			break;
		case 7:
			SourcePositionEnd = OptionsZoomedSource.position;
			TargetPositionEnd = OptionsZoomedTarget.position;
			break;
		case 8:
			SourcePositionEnd = LevelSelectedSource.position;
			TargetPositionEnd = LevelSelectedTarget.position;
			break;
		case 9:
			SourcePositionEnd = CharacterProfileSource.position;
			TargetPositionEnd = CharacterProfileTarget.position;
			break;
		// The NOT_LOGGED sections reuse the Profile, Options and LevelSelection pairs but have
		// fixed durations. Profile uses 0.5 seconds with easingInSkip. The other two use 1 second
		// with easingOutSkip. These fixed values ignore animDuration.
		case PROFILE_NOT_LOGGED:
			t.func = getEasingFunction((int)easingInSkip);
			t.duration = 0.5f;
			SourcePositionEnd = ProfileSource.position;
			TargetPositionEnd = ProfileTarget.position;
			break;
		case OPTIONS_NOT_LOGGED:
			t.func = getEasingFunction((int)easingOutSkip);
			t.duration = 1f;
			SourcePositionEnd = OptionsSource.position;
			TargetPositionEnd = OptionsTarget.position;
			break;
		case LEVEL_SELECTION_NOT_LOGGED:
			t.func = getEasingFunction((int)easingOutSkip);
			t.duration = 1f;
			SourcePositionEnd = LevelSelectionSource.position;
			TargetPositionEnd = LevelSelectionTarget.position;
			break;	
		case 11:
			//Intro stuff
			t.func = getEasingFunction((int)introEasing);
			t.duration = introAnimDuration;
			SourcePositionEnd = ObiwanSource.position;
			TargetPositionEnd = ObiwanTarget.position;
			
			break;
		case 12:
			//Intro stuff
			t.func = getEasingFunction((int)introEasing);
			t.duration = introAnimDuration;
			SourcePositionEnd = AnakinSource.position;
			TargetPositionEnd = AnakinTarget.position;

			break;
		case 13:
			//Intro stuff
			t.func = getEasingFunction((int)introEasing);
			t.duration = introAnimDuration;
			SourcePositionEnd = AsajjSource.position;
			TargetPositionEnd = AsajjTarget.position;

			break;
		case 14:
			//Intro stuff
			t.func = getEasingFunction((int)introEasing);
			t.duration = introAnimDuration;
			SourcePositionEnd = DookuSource.position;
			TargetPositionEnd = DookuTarget.position;

			break;
		case 15:
			
			t.func = getEasingFunction((int)introEasing);
			t.duration = introAnimDuration;
			SourcePositionEnd = GameWinSource.position;
			TargetPositionEnd = GameWinTarget.position;

			break;
		case 0:
		// Section 0, and any number not listed above, including negative ones, goes back to the
		// Space pair with the intro easing and duration.
		default:
			t.func = getEasingFunction((int)introEasing);
			t.duration = introAnimDuration;
			SourcePositionEnd = SpaceSource.position;
			TargetPositionEnd = SpaceTarget.position;
			break;
		}
		
		// The start is read from the live transforms, not from the last section's end. A call made
		// while a move is still running therefore continues from wherever the camera is, without a
		// jump.
		SourcePositionStart = CameraSource.position;
		TargetPositionStart = CameraTarget.position;
		// A range of 0 to 1 matches the fraction Vector3.Lerp expects in Update.
		t.begin = 0;
		t.finish = 1;
		tweening = true;
		
		start();
		
	}
	/// <summary>
	/// Sets a section up exactly as goToSection does, including its sound and easing choice, and
	/// then calls the tween's fforward.
	/// </summary>
	public void setSection(int section)
	{
		goToSection(section);
		t.fforward();
	}
	/// <summary>
	/// Places both transforms directly, with no tween, no sound and no play-mode check. Section 10
	/// and the three NOT_LOGGED values are not listed here, so they land on the Space pair through
	/// the default case.
	/// </summary>
	public void setSectionInEditor(int section)
	{
		switch (section)
		{
		case 2:
			CameraSource.position = LevelSelectionSource.position;
			CameraTarget.position = LevelSelectionTarget.position;
			break;
		case 5:
			CameraSource.position = LevelSelectionGridSource.position;
			CameraTarget.position = LevelSelectionGridTarget.position;
			break;
		case 6:
			CameraSource.position = ProfileZoomedSource.position;
			CameraTarget.position = ProfileZoomedTarget.position;
			break;
		case 1:
			CameraSource.position = CharacterSelectionSource.position;
			CameraTarget.position = CharacterSelectionTarget.position;
			break;
		case 3:
			CameraSource.position = OptionsSource.position;
			CameraTarget.position = OptionsTarget.position;
			break;
		case 4:
			CameraSource.position = ProfileSource.position;
			CameraTarget.position = ProfileTarget.position;
			break;
		case 7:
			CameraSource.position = OptionsZoomedSource.position;
			CameraTarget.position = OptionsZoomedTarget.position;
			break;
		case 8:
			CameraSource.position = LevelSelectedSource.position;
			CameraTarget.position = LevelSelectedTarget.position;
			break;
		case 9:
			CameraSource.position = CharacterProfileSource.position;
			CameraTarget.position = CharacterProfileTarget.position;
			break;
		case 11:
			CameraSource.position = ObiwanSource.position;
			CameraTarget.position = ObiwanTarget.position;
			break;
		case 12:
			CameraSource.position = AnakinSource.position;
			CameraTarget.position = AnakinTarget.position;
			break;
		case 13:
			CameraSource.position = AsajjSource.position;
			CameraTarget.position = AsajjTarget.position;
			break;
		case 14:
			CameraSource.position = DookuSource.position;
			CameraTarget.position = DookuTarget.position;
			break;
		case 15:
			CameraSource.position = GameWinSource.position;
			CameraTarget.position = GameWinTarget.position;
			break;
		case 0:
		default:
			CameraSource.position = SpaceSource.position;
			CameraTarget.position = SpaceTarget.position;
			break;
		}
	}

	/// <summary>
	/// Every viewpoint transform is read here, so each field must be assigned for the scene view to
	/// draw. Green marks the live camera. Blue marks the standard viewpoints, red the zoomed and
	/// selected-level ones, and yellow the five character and win viewpoints.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawCube(CameraTarget.position, new Vector3(0.25f, 0.25f,0.25f));
		
		Gizmos.DrawLine(CameraSource.position, CameraTarget.position);
		
		Gizmos.color = Color.blue;
		Gizmos.DrawIcon(SpaceSource.position, "camera");
		Gizmos.DrawCube(SpaceTarget.position, new Vector3(0.25f, 0.25f,0.25f));
		
		Gizmos.DrawLine(SpaceSource.position, SpaceTarget.position);

		Gizmos.color = Color.blue;
		Gizmos.DrawIcon(CharacterSelectionSource.position, "camera1");
		Gizmos.DrawCube(CharacterSelectionTarget.position, new Vector3(0.25f, 0.25f,0.25f));
		
		Gizmos.DrawLine(CharacterSelectionSource.position, CharacterSelectionTarget.position);
		
		Gizmos.color = Color.blue;
		Gizmos.DrawIcon(CharacterProfileSource.position, "camera");
		Gizmos.DrawCube(CharacterProfileTarget.position, new Vector3(0.25f, 0.25f,0.25f));
		
		Gizmos.DrawLine(CharacterProfileSource.position, CharacterProfileTarget.position);
		
		Gizmos.color = Color.blue;
		Gizmos.DrawIcon(LevelSelectionSource.position, "camera2");
		Gizmos.DrawCube(LevelSelectionTarget.position, new Vector3(0.25f, 0.25f,0.25f));
		
		Gizmos.DrawLine(LevelSelectionSource.position, LevelSelectionTarget.position);

		Gizmos.color = Color.blue;
		Gizmos.DrawIcon(LevelSelectionGridSource.position, "camera");
		Gizmos.DrawCube(LevelSelectionGridTarget.position, new Vector3(0.25f, 0.25f,0.25f));
		
		Gizmos.DrawLine(LevelSelectionGridSource.position, LevelSelectionGridTarget.position);
		
		Gizmos.color = Color.red;
		Gizmos.DrawIcon(LevelSelectedSource.position, "camera");
		Gizmos.DrawCube(LevelSelectedTarget.position, new Vector3(0.25f, 0.25f,0.25f));
		
		Gizmos.DrawLine(LevelSelectedSource.position, LevelSelectedTarget.position);
		
		Gizmos.color = Color.blue;
		Gizmos.DrawIcon(ProfileSource.position, "camera3");
		Gizmos.DrawCube(ProfileTarget.position, new Vector3(0.25f, 0.25f,0.25f));
		
		Gizmos.DrawLine(ProfileSource.position, ProfileTarget.position);

		Gizmos.color = Color.red;
		Gizmos.DrawIcon(ProfileZoomedSource.position, "camera3");
		Gizmos.DrawCube(ProfileZoomedTarget.position, new Vector3(0.25f, 0.25f,0.25f));
		
		Gizmos.DrawLine(ProfileZoomedSource.position, ProfileZoomedTarget.position);
		
		//OPTIONS
		Gizmos.color = Color.blue;
		Gizmos.DrawIcon(OptionsSource.position, "camera4");
		Gizmos.DrawCube(OptionsTarget.position, new Vector3(0.25f, 0.25f,0.25f));
		
		Gizmos.DrawLine(OptionsSource.position, OptionsTarget.position);

		Gizmos.color = Color.red;
		Gizmos.DrawIcon(OptionsZoomedSource.position, "camera4");
		Gizmos.DrawCube(OptionsZoomedTarget.position, new Vector3(0.25f, 0.25f,0.25f));
		
		Gizmos.DrawLine(OptionsZoomedSource.position, OptionsZoomedTarget.position);
		
		Gizmos.color = Color.yellow;
		Gizmos.DrawIcon(ObiwanSource.position, "camera");
		Gizmos.DrawCube(ObiwanTarget.position, new Vector3(0.25f, 0.25f,0.25f));
		
		Gizmos.DrawLine(ObiwanSource.position, ObiwanTarget.position);

		Gizmos.color = Color.yellow;
		Gizmos.DrawIcon(AnakinSource.position, "camera");
		Gizmos.DrawCube(AnakinTarget.position, new Vector3(0.25f, 0.25f,0.25f));
		
		Gizmos.DrawLine(AnakinSource.position, AnakinTarget.position);
		
		Gizmos.color = Color.yellow;
		Gizmos.DrawIcon(AsajjSource.position, "camera");
		Gizmos.DrawCube(AsajjTarget.position, new Vector3(0.25f, 0.25f,0.25f));
		
		Gizmos.DrawLine(AsajjSource.position, AsajjTarget.position);
		
		Gizmos.color = Color.yellow;
		Gizmos.DrawIcon(DookuSource.position, "camera");
		Gizmos.DrawCube(DookuTarget.position, new Vector3(0.25f, 0.25f,0.25f));
		
		Gizmos.DrawLine(DookuSource.position, DookuTarget.position);
		
		Gizmos.color = Color.yellow;
		Gizmos.DrawIcon(GameWinSource.position, "camera");
		Gizmos.DrawCube(GameWinTarget.position, new Vector3(0.25f, 0.25f,0.25f));
		
		Gizmos.DrawLine(GameWinSource.position, GameWinTarget.position);
	}
}
