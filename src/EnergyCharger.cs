/*
 * Transfers a limited energy pool into the player's life energy while the player stands in the
 * trigger. OnTriggerEnter starts a session if the pool is not empty and the player is below max,
 * and remembers both starting values. Update drains the pool at a fixed rate, sets life energy
 * from the amount drained, and updates the progress lights and HUD. It ends the session at full
 * life or an empty pool, and OnTriggerExit ends it early.
 */
using UnityEngine;

/// <summary>
/// EnergyCharger. Used just to hold a play charging logic. See EnergyChargerProgress for the charging progress bar.
/// </summary>
public class EnergyCharger : MonoBehaviour
{
	public float eneryCharge = 100.0f;
	public float totalChargeInSecs = 3.0f;

	public GameObject chargerOn;
	public GameObject chargerOff;
	public GameObject marker;

	public EnergyChargerProgress energyChargerProg;

	void Start()
	{
		_insideCharger = false;
		_eneryLeft = eneryCharge;
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player != null)
		{
			// Update and OnTriggerEnter look the player up again by tag whenever this reference is
			// null.
			_psm = player.GetComponent(typeof(PlayerStateMaster)) as PlayerStateMaster;
		}

		if (marker != null) marker.SetActiveRecursively(true);
		if (chargerOn != null) chargerOn.SetActiveRecursively(false);
		if (chargerOff != null) chargerOff.SetActiveRecursively(true);
		energyChargerProg.SetChargerLevel(_eneryLeft, eneryCharge);

		_soundChannelIdx = -1;
	}

	private bool _insideCharger;

	void Update()
	{
		if (_insideCharger)
		{
			//DEBUG : When in TECH LAB, _psm is lost !? need to reaquire it...
			if (_psm == null)
			{
				GameObject player = GameObject.FindGameObjectWithTag("Player");
				if (player != null)
				{
					_psm = player.GetComponent(typeof(PlayerStateMaster)) as PlayerStateMaster;
				}
			}

			if (_psm == null)
				return;

			// Drains 100 units per totalChargeInSecs, whatever eneryCharge is. With the defaults,
			// 3 s empties a pool of 100, about 33.3 per second.
			float energyToRemove = (Time.deltaTime * 100.0f) / totalChargeInSecs;
			_eneryLeft -= energyToRemove;
			energyChargerProg.SetChargerLevel(_eneryLeft, eneryCharge);

			// Life energy is recomputed from its start value plus the total drained, rather than
			// incremented, so flooring loses no fractions across frames. For example, a start of
			// 40 with 12.7 drained gives 52, then clamped to the max.
			_psm.lifeEnergy = (int)Mathf.Floor(_initialLifeEnergy + (_initialEnergyLeft - _eneryLeft));
            _psm.lifeEnergy = (int)Mathf.Clamp(_psm.lifeEnergy, 0, _psm.GetMaxEnergy());
			energyTo(_psm.lifeEnergy);

			// If player's energy is refreshed at max, stop charging and stop presenting marker!
			if (_psm.lifeEnergy == _psm.GetMaxEnergy())
			{
                _insideCharger = false;
                chargerOn.SetActiveRecursively(false);

				// At full life the marker is hidden only if the pool is also spent. chargerOff
				// stays inactive as it was set on entering.
				if (_eneryLeft <= 0.0f)
				{
					marker.SetActiveRecursively(false);
				}
				stopEnergyGain();
				SoundManager.StopSound(_soundChannelIdx);
				
			}
			else
			{
				// The pool is clamped to zero before the final display, so the lights never get a
				// negative level. The charger cannot start again, because entering requires a
				// positive pool.
				if (_eneryLeft <= 0.0f)
				{
					_eneryLeft = 0.0f;
					energyChargerProg.SetChargerLevel(_eneryLeft, eneryCharge);
					_insideCharger = false;
					chargerOn.SetActiveRecursively(false);
					chargerOff.SetActiveRecursively(false);
					marker.SetActiveRecursively(false);
					SoundManager.StopSound(_soundChannelIdx);
					stopEnergyGain();
				}
			}
		}
	}

	private float _eneryLeft;
	private PlayerStateMaster _psm;
	private float _initialEnergyLeft;
	private float _initialLifeEnergy;
	private GuiHudManager _hudManager;

	void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.tag != "Player")
			return;

		if (_eneryLeft > 0.0f)
		{
			if (_psm == null)
			{
				GameObject player = GameObject.FindGameObjectWithTag("Player");
				if (player != null)
				{
					_psm = player.GetComponent(typeof(PlayerStateMaster)) as PlayerStateMaster;
				}
			}

			if (_psm != null)
			{
                if (_psm.lifeEnergy < _psm.GetMaxEnergy())
				{
					chargerOff.SetActiveRecursively(false);
					chargerOn.SetActiveRecursively(true);
					_insideCharger = true;
					_initialEnergyLeft = _eneryLeft;
					_initialLifeEnergy = _psm.lifeEnergy;
					_soundChannelIdx = SoundManager.PlaySound(_psm.gameObject.transform.position, SndId.SND_ENERGY_CHARGER_LOOP);
					startEnergyGain();
				}
			}
		}
	}

	void OnTriggerExit(Collider c)
	{
		if (c.gameObject.tag != "Player")
			return;

		_insideCharger = false;
		chargerOn.SetActiveRecursively(false);
		// The idle look is restored only while energy remains.
		if (_eneryLeft > 0.0f)
		{
			chargerOff.SetActiveRecursively(true);
		}

		stopEnergyGain();
		SoundManager.StopSound(_soundChannelIdx);
	}

	/// <summary>
	/// Caches the HUD manager found under the object named MainGUI. It returns null when that
	/// object is absent, and the three HUD helpers check for that.
	/// </summary>
	private GuiHudManager getGuiHudManager()
	{
		if (_hudManager == null)
		{
			GameObject gui = GameObject.Find("MainGUI");
			if (gui != null)
			{
				_hudManager = gui.GetComponentInChildren(typeof(GuiHudManager)) as GuiHudManager;
			}
		}
		return _hudManager;
	}

	private void startEnergyGain()
	{
		_hudManager = getGuiHudManager();
		if (_hudManager != null)
		{
			_hudManager.startEnergyGain();
		}
	}

	private void stopEnergyGain()
	{
		_hudManager = getGuiHudManager();
		if (_hudManager != null)
		{
			_hudManager.stopEnergyGain();
		}
	}

	private void energyTo(int val)
	{
		_hudManager = getGuiHudManager();
		if (_hudManager != null)
		{
			_hudManager.energyTo(val);
		}
	}

	private int _soundChannelIdx = -1;
}
