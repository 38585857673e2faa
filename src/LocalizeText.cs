/*
 * At Start, puts the localized string chosen by TextId into the label, button or box on the same
 * object.
 */
using UnityEngine;

public class LocalizeText : MonoBehaviour {
	
	public StringConsts TextId;
	
	// Use this for initialization
	void Awake () {
		GameObject sceneMaster = GameObject.Find("SceneMaster");
		
		if( sceneMaster == null ) {
			// Without SceneMaster the scene is running alone, so the English strings file is
			// loaded from the Deploy folder beside the data path.
			Strings.LoadFromFile( Application.dataPath + "/../Deploy/lsw-strings-en.xml" );
		}
	}
	
	// Use this for initialization
	void Start () {
		setText();
	}
	
	public void setText() {
		// An unset id or an empty lookup leaves the text set in the scene.
		if(( TextId == StringConsts.NOT_DEF )||( Strings.Get(TextId) == "" ))
			return;
		
		// The first match wins, checking label, then button, then box; with none present, nothing
		// changes.
		GuiLabel tempGuiLabel = this.gameObject.GetComponent(typeof(GuiLabel)) as GuiLabel;
		
		if( tempGuiLabel != null ) {
			tempGuiLabel.text = Strings.Get(TextId);
			return;
		} else {
			GuiButton tempGuiButton = this.gameObject.GetComponent(typeof(GuiButton)) as GuiButton;
			if( tempGuiButton != null ) {
				tempGuiButton.text = Strings.Get(TextId);
				return;
			} else {
				GuiBox tempGuiBox = this.gameObject.GetComponent(typeof(GuiBox)) as GuiBox;
				if( tempGuiBox != null ) {
					tempGuiBox.text = Strings.Get(TextId);
					return;
				}
			}
		}
	}
}
