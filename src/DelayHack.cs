using UnityEngine;

/// <summary>
/// Needs an active object named exactly "Managers", since GameObject.Find returns null otherwise.
/// Both components are added by type name at runtime.
/// </summary>
public class DelayHack : MonoBehaviour
{
	public AudioClip[] soundClips;
	
	private void Start()
	{
		//Buscamos el GameObject
		GameObject managers = GameObject.Find( "Managers" );
		
		//Le inyectamos el componente en caliete
		managers.AddComponent ( "SoundList" );
		managers.AddComponent ( "SoundManager" );
		
		//Capturamos SoundList y le damos la ruta a la lista de sonidos
		SoundList sndList = managers.GetComponent( typeof( SoundList ) ) as SoundList;		
		sndList.soundClips = soundClips;
	}
}
