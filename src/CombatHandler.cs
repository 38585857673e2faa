/*
 * Exposes the most recently awakened instance through a static field, together with an initially
 * empty list of active enemy objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class CombatHandler : MonoBehaviour
{
    public static CombatHandler instance;

    public List<GameObject> activeEnemies;

    public void Awake()
    {
        instance = this;
        activeEnemies = new List<GameObject>();
    }
}
