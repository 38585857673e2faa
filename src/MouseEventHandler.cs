/// <summary>
/// Sender-plus-MouseEventArgs handler signature, alongside MouseInteraction values in which Nothing
/// is 0.
/// </summary>
public delegate void MouseEventHandler(object sender, MouseEventArgs e);

public enum MouseInteraction 
{
	Nothing, 
	MouseDown, 
	MouseUp, 
	MouseOver, 
	MouseOut, 
	DragOut,
	DragOver
};
