/*
 * Grows the object toward scaleTo and fades the material's _TintColor alpha to zero. Each frame it
 * lerps the current values by the fraction of totalTime that has elapsed.
 */
using UnityEngine;

public class Explode : MonoBehaviour
{
	Material mat;
	float alpha;
	public float totalTime = 1f;
	public Vector3 scaleTo;
	Vector3 scaleFinal;
	float prop;
	
	Color to;
	
	// Use this for initialization
	void Start ()
	{
		mat = renderer.material;

		prop = 0f;
		
		to = mat.GetColor("_TintColor");
		alpha = to.a;
		
		scaleFinal = transform.localScale;
	}
	
	// Update is called once per frame
	void Update ()
	{
		prop += Time.deltaTime;
		scaleFinal = Vector3.Lerp(scaleFinal,scaleTo,prop/totalTime);
		transform.localScale = scaleFinal;
		// Lerp clamps its fraction at 1, so both values land on their targets once totalTime has
		// passed.
		alpha = Mathf.Lerp(alpha, 0f, prop /totalTime);
		to.a = alpha;
		
		mat.SetColor("_TintColor",to);
	}
}
