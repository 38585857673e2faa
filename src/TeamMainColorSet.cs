/*
 * Colours this object's material by team: SEPARATIST gets separatistColor, and any other team gets
 * republicColor.
 */
using UnityEngine;

public class TeamMainColorSet : MonoBehaviour {

	public Color republicColor;
	public Color separatistColor;

	public void setTeamColor(Team team)
	{
		if(team == Team.SEPARATIST) 
		{
			renderer.material.color = separatistColor;
		} else {
			renderer.material.color = republicColor;
		} 
	}
}
