/*
 * Moves one reusable projectile object in a straight line and applies damage to what it strikes.
 * Shoot places and shows the object and fixes its start point and unit direction. Update, called
 * each frame by its owner, works out the position from the start point and elapsed time, and
 * raycasts the stretch just travelled to find hits. DestroyBullet hides the object so it can be
 * fired again.
 */
using System;

using UnityEngine;

public class Bullet
{
    const float BULLET_SPEED = 5.0f;
    GameObject _bulletGO;
    bool _isOnAir;
    Vector3 _from;
    float _accumTime;
    Vector3 _translationDir;
    float _damage;
    Transform _ownerTransform;

    public Bullet( GameObject bulletGO )
    {
        _bulletGO = bulletGO;
        // A new bullet starts hidden and idle until Shoot is called.
        _bulletGO.SetActiveRecursively( false );
        _isOnAir = false;
    }

    public void Update()
    {
        if (Options.OnPause)
            return;
        if( !_isOnAir )
            return;
        _accumTime += Time.deltaTime;
        // The position is computed from the start point rather than by adding steps: after 0.2 s
        // along (1,0,0) at speed 5, it is 1 unit from _from.
        Vector3 redo_pos = _from + _translationDir * _accumTime * BULLET_SPEED;
        float distance = Vector3.Distance( redo_pos, _bulletGO.transform.position );
        // With no movement this frame, for example a zero deltaTime, there is no segment to test.
        if( distance <= 0 )
            return;
        RaycastHit hit;
        // The ray spans exactly the segment moved this frame, so a collider crossed between frames
        // is still found.
        if( Physics.Raycast( _bulletGO.transform.position, _translationDir, out hit, distance ) )
        {
            BattleDroid battleDroid = hit.transform.gameObject.GetComponent( typeof(BattleDroid) ) as BattleDroid;
            if( battleDroid != null )
            {
                // Droids take four times the stored damage, while players take it unscaled.
                battleDroid.Hit( _bulletGO, _damage * 4f );
            }
            else
            {
                PlayerStateMaster psm = hit.transform.gameObject.GetComponent( typeof(PlayerStateMaster) ) as PlayerStateMaster;
                if( psm != null )
                {
                    psm.Hit( _bulletGO, _damage );
                }
            }
            try
            {
                // The turret component is looked for two levels above the hit collider. A collider
                // with fewer ancestors throws, and the empty catch ignores that.
                if( hit.collider.gameObject.transform.parent.parent.GetComponent( typeof( TurretStateMaster ) ) != null )
                {
                    TurretStateMaster tsm = hit.collider.gameObject.transform.parent.parent.GetComponent( typeof( TurretStateMaster ) ) as TurretStateMaster;
                    tsm.Hit( _bulletGO, _damage * 4f );
                }
            }
            catch{}

            // A pickup item does not stop the bullet, which moves on to its new position.
            if( hit.transform.gameObject.GetComponent( typeof(PickeableItem) ) == null )
                DestroyBullet();
            else
                _bulletGO.transform.position = redo_pos;
        }
        else
        {
            _bulletGO.transform.position = redo_pos;
        }
    }

    public void Shoot( Transform trnsFrom, Vector3 to, float dmg, Transform trnsOwner )
    {
        _from = trnsFrom.position;
        _isOnAir = true;
        _accumTime = 0;
        _damage = dmg;
        _ownerTransform = trnsOwner;
        // Normalising makes BULLET_SPEED a speed in units per second, whatever the distance to the
        // target.
        _translationDir = to - trnsFrom.position;
        _translationDir.Normalize();

        _bulletGO.transform.position = trnsFrom.position;
        _bulletGO.transform.localRotation = Quaternion.LookRotation( _translationDir );
        _bulletGO.SetActiveRecursively( true );
    }

    public void DestroyBullet()
    {
        _isOnAir = false;
        _bulletGO.SetActiveRecursively( false );
    }

    public bool IsOnAir()
    {
        return _isOnAir;
    }

    public Vector3 GetBulletPos()
    {
        return _bulletGO.transform.position;
    }

    public Vector3 GetBulletDir()
    {
        return _translationDir;
    }

    public Vector2 GetBulletDirXZ()
    {
        Vector2 dir = new Vector2( _translationDir.x, _translationDir.z );
        return dir;
    }
    public void ChangeDir( Vector3 dir )
    {
        // The start point and time are reset so that Update's formula continues from here. Speed
        // scales with dir's length, so callers pass a unit vector.
        _from = _bulletGO.transform.position;
        _translationDir = dir;
        _accumTime = 0;
        _bulletGO.transform.LookAt( _from + _translationDir );
    }
    public Transform GetOwnerTransform()
    {
        return _ownerTransform;
    }
}
