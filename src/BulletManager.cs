/*
 * Keeps two fixed rings of ten reusable projectiles, one per team, and hands them out in turn.
 * Start fills the rings, and Update advances every projectile on each unpaused frame. Shoot takes
 * the next projectile in a ring and relaunches it. HitBullets lets a character turn the other
 * team's projectiles back toward whoever fired them.
 */
using System;

using UnityEngine;

public class BulletManager : MonoBehaviour
{
    const int bulletPreCreationCount = 10;
    static Bullet[] repBullet;
    static Bullet[] sepBullet;
    static int lastUsedRepBullet;
    static int lastUsedSepBullet;

    // Use this for initialization
 	void Awake ()
    {
    }
	
    // Use this for initialization
 	void Start ()
    {
        CreateBullets();
    }
	
    // Update is called once per frame
    void Update ()
    {
        // Each Bullet also checks the pause flag, so this early return only skips the loop.
        if (Options.OnPause)
            return;
        for( int i = 0; i<bulletPreCreationCount; i++ )
        {
            repBullet[i].Update();
            sepBullet[i].Update();
        }
    }

    public static void CreateBullets()
    {
        // Resetting the indices and arrays lets a later call rebuild both pools from scratch.
        lastUsedRepBullet = 0;
        lastUsedSepBullet = 0;
        repBullet = new Bullet[bulletPreCreationCount];
        sepBullet = new Bullet[bulletPreCreationCount];

        for( int i = 0; i<bulletPreCreationCount; i++ )
        {
          repBullet[i] = new Bullet( WeaponFactory.CreateShoot( Team.REPUBLIC ) );
          sepBullet[i] = new Bullet( WeaponFactory.CreateShoot( Team.SEPARATIST ) );
        }
    }

    static Bullet getBullet( Team t )
    {
        Bullet bullet = null;
        if( t == Team.REPUBLIC )
        {
            // The index wraps round after the last slot, so the eleventh shot reuses slot 0 even
            // if that bullet is still flying.
            bullet = repBullet[lastUsedRepBullet++];
            if( lastUsedRepBullet == bulletPreCreationCount )
                lastUsedRepBullet = 0;
        }
        else if( t == Team.SEPARATIST )
        {
            bullet = sepBullet[lastUsedSepBullet++];
            if( lastUsedSepBullet == bulletPreCreationCount )
                lastUsedSepBullet = 0;
        }

        return bullet;
    }

    public static void Shoot( Team t, Transform from, Vector3 to, float dmg, Transform trnsOwner )
    {
        getBullet( t ).Shoot( from, to, dmg, trnsOwner );
    }
    
    /// <summary>
    /// Only bullets of the opposing team that are in flight, closer than distance and pointing back
    /// toward the facing direction are turned.
    /// </summary>
    public static bool HitBullets( Team t, Vector3 pos, Vector3 faceDir, float angle, float distance, float hitProb, out Transform bulletOwnerT )
    {
        bool retVal = false;
        bulletOwnerT = null;
        float ang;
        Bullet[] tmpBullet;
        Vector2 playerDir = new Vector2( faceDir.x, faceDir.z );
        if( t == Team.REPUBLIC )
            tmpBullet = sepBullet;
        else
            tmpBullet = repBullet;

        for( int i = 0; i<tmpBullet.Length; i++ )
        {
            if( tmpBullet[ i ].IsOnAir() && Vector3.Distance( pos, tmpBullet[ i ].GetBulletPos() ) < distance )
            {
                // ang measures how far the bullet's XZ travel is from running straight against the
                // facing direction. Bullets with ang up to angle are deflected.
                ang = 180 - Mathf.Abs( Vector2Util.GetAngleBetweenVectors( playerDir, tmpBullet[ i ].GetBulletDirXZ() ) );
                if( ang <= angle )
                {
                    // When several bullets are deflected, the out value holds the owner of the
                    // last one.
                    bulletOwnerT = tmpBullet[ i ].GetOwnerTransform();
                    Vector3 translateDir = bulletOwnerT.position - pos;
                    // The new heading aims at the owner. hitProb 1 passes 0 to the perturbation,
                    // and hitProb 0.25 passes 0.75.
                    translateDir = Vector3Util.ApplyRandonOnAngleY( translateDir, 45, 1.0f - hitProb );
                    translateDir.Normalize();
                    tmpBullet[ i ].ChangeDir( translateDir );
                    retVal = true;
                }
            }
        }
        return retVal;
    }
}
