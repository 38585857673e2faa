/// <summary>
/// Names six blend modes, numbered explicitly from Copy at 0 to Blend at 5.
/// </summary>
public enum BlendMode
{
	Copy = 0,
	Multiply = 1,
	MultiplyDouble = 2,
	Add = 3,
	AddSmoooth = 4,
	Blend = 5,
}
