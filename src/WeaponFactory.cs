/*
 * Clones prefabs assigned in the inspector through static methods that use the last instance to
 * awake, so such an instance must exist before any call.
 */
using UnityEngine;

public class WeaponFactory : MonoBehaviour
{
    static WeaponFactory _instance;
    public GameObject[] weapons;
    public GameObject[] shoots;

    void Awake()
    {
        _instance = this;
    }

    public static GameObject CreateWeapon( WeaponType wt )
    {
        switch( wt )
        {
            case WeaponType.BLASTER:
                // A blaster clones the first weapon prefab and a handgun the second; any other
                // type returns null.
                GameObject blaster = (GameObject)Instantiate( _instance.weapons[0] );
                return blaster;
            case WeaponType.HANDGUN:
                GameObject handGun = (GameObject)Instantiate( _instance.weapons[1] );
                return handGun;
        }
        return null;
    }

    public static GameObject CreateShoot( Team t )
    {
        // Republic shots clone the second shoot prefab, and every other team gets the first.
        if( t == Team.REPUBLIC )
        {
            GameObject shoot = (GameObject)Instantiate( _instance.shoots[1] );
            return shoot;
        }
        else
        {
            GameObject shoot = (GameObject)Instantiate( _instance.shoots[0] );
            return shoot;
        }
    }
}
