/*
 * Swaps a character's default head piece for one of two helmet prefabs. EnableHelmet1 and
 * EnableHelmet2 each toggle their own helmet and remove the other first, so at most one is worn.
 * The flags survive disabling, and OnEnable restores the chosen helmet.
 */
using UnityEngine;

public class HelmetCheat : MonoBehaviour
{
	public Transform		headBone;
	public GameObject		def;
	public GameObject		helmet;
	public GameObject		helmet2;
	
	GameObject				helmetObj;

	bool enableStatusHelmet1;
	bool enableStatusHelmet2;
	
	void Start()
	{
		enableStatusHelmet1 = false;
		enableStatusHelmet2 = false;
	}
	
	void OnEnable()
	{
		// OnDisable destroys the spawned helmet but keeps the flags, so enabling again rebuilds
		// the same helmet.
		if (enableStatusHelmet1)
			enableHelmet(helmet);
		else if (enableStatusHelmet2)
			enableHelmet(helmet2);
	}
	
	void OnDisable()
	{
		if (helmetObj != null)
			Destroy(helmetObj);
	}
	
	/// <summary>
	/// When def is set, the helmet spawns at def's world pose and scale and def is hidden.
	/// Parenting afterwards keeps that pose. Without def, the helmet snaps to the bone's origin.
	/// </summary>
	private void enableHelmet(GameObject thisHelmet)
	{
		Vector3 position 		= Vector3.zero;
		Quaternion rotation		= Quaternion.EulerAngles(Vector3.zero);
		Vector3 scale			= Vector3.one;
		if (def != null)
		{
			position 			= def.transform.position;
			rotation			= def.transform.rotation;
			scale				= def.transform.localScale;
			def.active 			= false;
		}
		
		helmetObj 				= Instantiate(thisHelmet, position, rotation) as GameObject;
		helmetObj.transform.localScale = scale;
		helmetObj.transform.parent		= headBone.transform;
		
		if (def == null)
		{
			helmetObj.transform.localPosition	= Vector3.zero;
			helmetObj.transform.localRotation	= Quaternion.EulerAngles(Vector3.zero);
		}
	}
	
	private void disableHelmet()
	{
		Destroy(helmetObj);
		if (def != null)
			def.active = true;
	}
	
	public void EnableHelmet1()
	{
		if (enableStatusHelmet2)
		{
			disableHelmet();
			enableStatusHelmet2		= false;
		}
		
		if (!enableStatusHelmet1)
		{
			enableHelmet(helmet);
			enableStatusHelmet1		= true;
		}
		else
		{
			disableHelmet();
			enableStatusHelmet1		= false;
		}
	}
	
	public void EnableHelmet2()
	{
		if (enableStatusHelmet1)
		{
			disableHelmet();
			enableStatusHelmet1		= false;
		}
		
		if (!enableStatusHelmet2)
		{
			enableHelmet(helmet2);
			enableStatusHelmet2		= true;
		}
		else
		{
			disableHelmet();
			enableStatusHelmet2		= false;
		}
	}
	
	public void DisableHelmet()
	{
		if (enableStatusHelmet1 || enableStatusHelmet2)
		{
			disableHelmet();
			enableStatusHelmet1 	= false;
			enableStatusHelmet2		= false;
		}
	}
	
	public bool IsAnyHelmetEnabled()
	{
		return (enableStatusHelmet1 || enableStatusHelmet2);
	}
}
