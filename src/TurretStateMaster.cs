using UnityEngine;

/// <summary>
/// A turret's life: bullets and the saber ray find it two levels above the collider they hit and
/// call Hit. Like a droid, it loses energy on each hit; at zero it goes down and is destroyed.
/// </summary>
public class TurretStateMaster : MonoBehaviour, IDamageable
{
	public int initialLifeEnergy = 100;
	private int _lifeEnergy;

	void Start()
	{
		_lifeEnergy = initialLifeEnergy;
	}

	/// <summary>
	/// Damage is rounded to an int, as for droids. Hits on a turret already down do nothing.
	/// </summary>
	public void Hit(GameObject from, float damage)
	{
		if(_lifeEnergy > 0)
		{
			SoundManager.PlaySound(transform.position, SndId.SND_LS_HIT_DROID);

			_lifeEnergy = Mathf.Clamp(_lifeEnergy - System.Convert.ToInt32(damage), 0, initialLifeEnergy);
			if(_lifeEnergy == 0)
			{
				SoundManager.PlaySound(transform.position, SndId.SND_TURRET_DOWN);
				Destroy(gameObject);
			}
		}
	}

	public int GetEnergy()
	{
		return _lifeEnergy;
	}
}
