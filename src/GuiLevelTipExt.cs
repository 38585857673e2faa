using UnityEngine;

/// <summary>
/// Script que extiende la información que muestra el PopUp GuiLevelTip.
/// </summary>
[ExecuteInEditMode]
public class GuiLevelTipExt : GuiLevelTip
{
	/// <summary>
	/// These labels show each side's score on top of the base GuiLevelTip.
	/// </summary>
	public GuiLabel LightScore;
	public GuiLabel DarkScore;
	
	/// <summary>
	/// These colors are set in the Inspector. Left unset, a Color is (0, 0, 0, 0).
	/// </summary>
	public Color republicColor;
	public Color separatistColor;
	public Color neutralColor;
}
