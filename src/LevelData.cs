/*
 * Static flags shared across scripts; objective scripts set objectiveComplete when done.
 */
using UnityEngine;

public class LevelData : MonoBehaviour {

    public static bool missionComplete = false;
    public static bool objectiveComplete = false;
}
