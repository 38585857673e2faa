/// <summary>
/// Easing signature in the common t, b, c, d order: time, start, change, duration.
/// </summary>
public delegate float easing(float t, float b, float c, float d);
