/*
 * Handler signature that receives just the sender, typed as a plain object.
 */
using UnityEngine;

public delegate void TransitionHandler(object sender);
