/*
 * Raises the object half a unit over half a second. On arrival it hides the listed renderers,
 * spawns a shine effect, plays a sound and updates the score and HUD. About 0.6 s later it
 * deactivates its parent hierarchy. Update drives both phases, and the _exploding flag switches
 * between them.
 */
using UnityEngine;

public class DiamondExplode : MonoBehaviour
{
	public GameObject shinePSPrefab;
	public GameObject[] objsToDisableOnPick;

	// Use this for initialization
	void Start()
	{
		initPos = transform.position;
		finalPos = transform.position;
		finalPos.y += maxDistance;
	}

	private Vector3 initPos;
	private Vector3 finalPos;
	private float time = 0.0f;

	// Update is called once per frame
	void Update()
	{
		// The Lerp parameter grows at twice real time, so the rise from initPos to finalPos takes
		// 0.5 s. Lerp clamps the parameter once it passes 1.
		time += Time.deltaTime * 2.0f;

		transform.position = Vector3.Lerp(initPos, finalPos, time);

		if (!_exploding)
		{
			// Only the first frame within 0.01 of the top triggers the pickup, because the flag
			// set below sends later frames to the timer branch.
			if (Vector3.Distance(transform.position, finalPos) < 0.01)
			{
				if (objsToDisableOnPick != null)
				{
					for (int i = 0; i < objsToDisableOnPick.Length; ++i)
					{
						objsToDisableOnPick[i].renderer.enabled = false;
					}
				}

				if (shinePSPrefab != null)
				{
					GameObject shinePS = Instantiate(shinePSPrefab, transform.position,
						Quaternion.Euler(Vector3.zero)) as GameObject;
					shinePS.transform.parent = transform;
				}

				_accumTime = 0.0f;
				_exploding = true;

				if (GuiMaster.instance != null && GuiMaster.instance.TopHud)
				{
					SoundManager.PlaySound(gameObject.transform.parent.position, SndId.SND_BLUE_CRYSTAL);

					ScoreManager.AddLargeCrystal();
					GuiMaster.instance.TopHud.showItems();
					GuiMaster.instance.TopHud.itemPickUp(ScoreManager.GetTotalItemsHudScore());
				}
			}
		}
		else
		{
			_accumTime += Time.deltaTime;
			if (_accumTime > 0.6f)
			{
				// Deactivates the parent rather than this object, so the spawned effect and any
				// siblings go with it.
				gameObject.transform.parent.gameObject.SetActiveRecursively(false);
			}
		}
	}

	private float maxDistance = 0.5f; // max distance from the collect position
	private bool _exploding;
	private float _accumTime;
}
