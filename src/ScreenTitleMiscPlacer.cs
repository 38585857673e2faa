/*
 * On every `OnGUI` pass, sets the width of the `GuiLabel`'s parent to the label text width plus
 * `parentMarginX`.
 */
using UnityEngine;

public class ScreenTitleMiscPlacer : MonoBehaviour
{
    GuiLabel obj;
    public int parentMarginX = 40;

    void Awake()
    {
        obj = (GuiLabel)gameObject.GetComponent("GuiLabel");
    }

    void placeTitleMisc()
    {
        if (obj.Parent != null)
        {
            GUIStyle currentStyle;
            if (obj.GUISkin == null)
                currentStyle = obj.GUIStyle;
            else
                currentStyle = obj.GUISkin.GetStyle("Label");
                
            Vector2 textSize = currentStyle.CalcSize(new GUIContent(obj.text));
            // E.g. text 120.6 px wide with a margin of 40 gives (int)120.6 + 40 = 160.
            obj.Parent.width = (int)textSize.x + parentMarginX;
        }
    }

    void OnGUI()
    {
        placeTitleMisc();
    }
}
