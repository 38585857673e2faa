/*
 * Contract of two parameterless void methods for starting and updating a cinematic.
 */
using UnityEngine;

public interface ICinematic
{
	void StartCinematic();
	void UpdateCinematic();
}
