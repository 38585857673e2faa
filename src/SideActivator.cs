/*
 * Activates, with all of its children, the republic or separatist object at the given flavor
 * index; an index outside the array throws.
 */
using UnityEngine;

public class SideActivator : MonoBehaviour {
	public GameObject[]	republicSides;
	public GameObject[]	separatistSides;
	
	public void EnableRepublicSide(int flavor)
	{
		republicSides[flavor].SetActiveRecursively(true);
	}

	public void EnableSeparatistSide(int flavor)
	{
		separatistSides[flavor].SetActiveRecursively(true);
	}

}
