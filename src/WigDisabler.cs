/*
 * Keeps a wig mesh's material and texture in place, and hides the wig while the player wears a
 * helmet.
 */
using UnityEngine;

public class WigDisabler : MonoBehaviour {

	GameObject _player;	
	public Material originalMaterial;
	public Texture originalTexture;
	MeshRenderer _mr;

	// Use this for initialization
	void Awake () 
        {
        // The wig object survives scene loads.
        DontDestroyOnLoad( this );
        }

    void Start()
        {
		_player = GameObject.FindGameObjectWithTag( "Player" );
        _mr = gameObject.GetComponent( typeof(MeshRenderer) ) as MeshRenderer;
        }

    /// <summary>
    /// _player is set in Start, which Unity runs after the first OnEnable, so the helmet check only
    /// applies on later enables.
    /// </summary>
    void OnEnable()
        {
		checkTexture();

		if (_player != null) 
			{
			HelmetCheat helmetCheat = _player.GetComponent( typeof( HelmetCheat ) ) as HelmetCheat;
			if ( helmetCheat.IsAnyHelmetEnabled() )
				{
				gameObject.active = false;
				}
			}
        }

	void Update()
		{
		checkTexture();

		}

	/// <summary>
	/// Runs every frame. A missing material, or one whose name starts with "Default", is replaced
	/// by originalMaterial, and then a missing main texture is restored. This writes to the shared
	/// material asset.
	/// </summary>
	void checkTexture()
		{
		if (_mr == null)
			{
			return;
			}

		if (_mr.sharedMaterial == null || 
			_mr.sharedMaterial != null && 
			_mr.sharedMaterial.name.StartsWith("Default"))
			{
			Debug.Log("Should recover material");
			_mr.sharedMaterial = originalMaterial;	
			}
		
		if (_mr.sharedMaterial != null)
			{
			if ( _mr.sharedMaterial.mainTexture == null ||
				 _mr.sharedMaterial.name.StartsWith("Default"))
				{
				Debug.Log("Should recover texture");
				_mr.sharedMaterial.mainTexture = originalTexture;
				}
			}
		}
	}
