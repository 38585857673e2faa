using UnityEngine;

public partial class DoorSwitchHub
{
	/// <summary>
	/// Editor-time defaults: sizes doorOpenDir, doorOpenDelay and closeDelayTime to one entry per
	/// door, keeping the values already set. A new door opens upward with no delay.
	/// </summary>
	private void checkDefInit()
	{
		int set = (doorOpenDir == null) ? 0 : doorOpenDir.Length;
		System.Array.Resize(ref doorOpenDir, doorToOpen.Length);
		for (int i = set; i < doorToOpen.Length; ++i)
		{
			doorOpenDir[i] = Vector3.up;
		}
		System.Array.Resize(ref doorOpenDelay, doorToOpen.Length);
		System.Array.Resize(ref closeDelayTime, doorToOpen.Length);
	}
}
