/*
 * While anim is assigned, repeats a grow-and-fade cycle every clip length: scale eases toward
 * scaleTo and the _TintColor alpha falls from alphaStart to 0, sped up by multiply.
 */
using UnityEngine;

public class ExplodeLoop : MonoBehaviour
{
	Material mat;
	float alpha;
	public float totalTime = 1f;
	public float alphaStart = 1f;
	public float multiply;
	public Vector3 scaleTo;
	Vector3 scaleFinal;
	float prop;
	public Animation anim;
	
	Color to;
	
	// Use this for initialization
	void Start ()
	{
		mat = renderer.material;

		prop = 0f;
		
		to = mat.GetColor("_TintColor");
		alpha   = to.a;
		
		scaleFinal = transform.localScale;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(anim == null)
			return;
		
		prop += Time.deltaTime;
		
		if(prop > anim.clip.length)
		{
			prop = 0f;	
			return;
		}
		
		// Lerp clamps t at 1; with a 2-second clip, t reaches 1 once prop is 0.5.
		scaleFinal = Vector3.Lerp(scaleFinal,scaleTo,prop * anim.clip.length);
		transform.localScale = scaleFinal;
		alpha = Mathf.Lerp(alphaStart, 0f, prop  * anim.clip.length * multiply);
		to.a = alpha;
		
		mat.SetColor("_TintColor",to);
	}
}
