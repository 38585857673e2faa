/*
 * Fades this object's material to fully transparent: after `delay` seconds `hideScrollText` starts
 * the tween. From then on each `Update` blends `startColor` toward `endColor` by the tween value,
 * which runs from 0 to 1 over `animDurationTo`.
 */
using UnityEngine;

public class AnimScrollTextAlpha : Tweenable
{

    private Color colorTo;

    public float animDurationTo;

    public float delay;

	private Color originalColor;
	
	private Color currentColor;
	
	private Color startColor;
	private Color endColor;
	
    void Start()
    {
		t = new Tween(this);
	    originalColor = renderer.material.color;
	    colorTo = new Color(originalColor.r, originalColor.g, originalColor.b, 0f);
	    startColor = endColor = currentColor = originalColor;
        t.duration = animDurationTo;
        t.func = None.easeNone;
        t.rewind();

        Invoke("hideScrollText",delay);
    }

    void Update()
    {
        update();
        // Until `hideScrollText` runs, both colours equal the original, so the blend leaves the
        // colour unchanged whatever `value` holds.
        currentColor = Color.Lerp(startColor, endColor, value);
        renderer.material.color = currentColor;
   }


    public void hideScrollText()
    {
        t.begin = 0f;
        t.finish = 1f; 
        t.duration = animDurationTo;
        t.func = None.easeNone;
		startColor = originalColor;
		endColor = colorTo;
        start();
    }
}
