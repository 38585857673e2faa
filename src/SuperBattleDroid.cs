/*
 * An avatar with no actions: the count is 0 and every index returns Action.None.
 */
using UnityEngine;

public class SuperBattleDroid : MonoBehaviour , IAvatar
    {
    public int GetActionCount()
        {
        return 0;
        }

    public Action GetAction(int idx)
        {
        return Action.None;
        }
    }
