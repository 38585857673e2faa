/*
 * Sets the `GuiObject` found in `Awake` to `separatistColor` for `Team.SEPARATIST` and to
 * `republicColor` for every other team value.
 */
using UnityEngine;

public class TeamColorSet : MonoBehaviour
{
    private GuiObject obj;

    public Color republicColor;
    public Color separatistColor;

    void Awake()
    {
        obj = (GuiObject)gameObject.GetComponent(typeof(GuiObject));
    }

    private void setTeamColor(Team team)
    {
        if (team == Team.SEPARATIST)
        {
            obj.color = separatistColor;
        }
        else
        {
            obj.color = republicColor;
        }
    }
}
