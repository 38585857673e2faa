using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class CinematicManager : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by every manager and a later Awake replaces the table.
	/// </summary>
	static Dictionary<string, Cinematic> _cinematics;

    // Use this for initialization
    void Awake ()
	{
        Component[] childs = gameObject.GetComponentsInChildren(typeof(Cinematic),true);
        _cinematics = new Dictionary<string, Cinematic>();
        for (int i = 0; i < childs.Length; i++)
        {
            // Keyed by GameObject name; two cinematics with the same name make Add throw.
            _cinematics.Add(childs[i].gameObject.name, (Cinematic)childs[i]);
        }
    }

    /// <summary>
    /// Plays the cinematic with the specified the name linked to it
    /// </summary>
    /// <param name="cinematicName">Name of the cinematic to play.</param>
    public static void PlayCinematic(string cinematicName)
	{
		// An unknown name is ignored without error.
		if (_cinematics.ContainsKey(cinematicName))
		{
			_cinematics [cinematicName].Play ();
		}
	}

    /// <summary>
    /// Get the cinematic defined with the cinematic name specified
    /// </summary>
    /// <returns>The cinematic.</returns>
    /// <param name="cinematicName">Cinematic name.</param>
	public static Cinematic GetCinematic(string cinematicName)
	{
		if (_cinematics.ContainsKey(cinematicName))
		{
			return _cinematics [cinematicName];
		}
        return null;
	}
}
