/*
 * Handler signature receiving a Collider; the UnityEngine import supplies that type.
 */
using UnityEngine;


public delegate void DashCollideHandler(Collider c);
