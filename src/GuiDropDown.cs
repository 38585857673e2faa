/*
 * Drop-down list of leaderboard options: a title shows the chosen option, and clicking an option
 * loads that leaderboard through GuiLeaderboardManager. Start collects the GuiLabel children of
 * OptionsObj into an array indexed by the number in each child's name, sets their texts and
 * subscribes OptionsEvent to each one. reset then puts option 1 in the title and closes the list.
 * Opening and closing only change the background height and whether the options are visible.
 */
using UnityEngine;

public class GuiDropDown : GuiObjectContainer {

    public GuiLabel Title;
    public GuiTexture IconObj;
    public GuiBox BgObj;
    public GuiObject OptionsObj;
    public Color overColor;
    public Color defaultColor;
    public bool opened = false;
    
    /// <summary>
    /// Indexed by option number starting at 1; slot 0 is never filled.
    /// </summary>
    GuiLabel[] OptionButtons;
    int defaultHeight = 22;
    int extendedHeight = 320;
	int currentOption = 1;
	
	protected override void Start() {
		base.Start();
		Component[] tempbuttons = OptionsObj.GetComponentsInChildren(typeof(GuiLabel));
		OptionButtons = new GuiLabel[tempbuttons.Length + 1];
		
		for (int i = 0; i < tempbuttons.Length; i++)
		{
			// The number is read from the child's name after its first six characters, so a
			// six-character prefix followed by 7 fills slot 7. Names must number 1 up to the child
			// count with no gap or repeat: text that is not a number throws FormatException, a
			// number above the count runs past the array, and a gap leaves a null slot that the
			// next loop dereferences.
			int buttonNum = System.Convert.ToInt32(tempbuttons[i].name.Substring(6));
			OptionButtons[buttonNum] = tempbuttons[i] as GuiLabel;
		}
		
		for (int i = 1; i < tempbuttons.Length + 1; i++) {
			OptionButtons[i].MouseEvent += new MouseEventHandler(OptionsEvent);	

            // Options above 20 keep whatever text they already had.
            switch (i) {
                case 1:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION1);
                    break;
                case 2:
                    // Options 2 and 5 show a secret placeholder until Obiwan or Dooku,
                    // respectively, is available; texts are set only in Start, so a later unlock
                    // changes them only when Start runs again.
                    if (PlayerSession.IsCharacterAvailable(Characters.OBIWAN)) {
                        OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION2);
                    } else {
                        OptionButtons[i].text = Strings.Get(StringConsts.SECRET_LIGHT_CHAR);
                    }
                    break;
                case 3:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION3);
	                break;
                case 4:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION4);
	                break;
                case 5:
                    if (PlayerSession.IsCharacterAvailable(Characters.DOOKU)) {
                        OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION5);
                    } else {
                        OptionButtons[i].text = Strings.Get(StringConsts.SECRET_DARK_CHAR);
                    }
                    break;
                case 6:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION6);
	                break;
                case 7:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION7);
	                break;
                case 8:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION8);
	                break;
                case 9:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION9);
	                break;
                case 10:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION10);
	                break;
                case 11:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION11);
	                break;
                case 12:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION12);
	                break;
                case 13:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION13);
	                break;
                case 14:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION14);
	                break;
                case 15:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION15);
	                break;
                case 16:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION16);
	                break;
                case 17:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION17);
                    break;
                case 18:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION18);
	                break;
                case 19:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION19);
	                break;
                case 20:
                    OptionButtons[i].text = Strings.Get(StringConsts.LB_OPTION20);
	                break;
            }
        }
        reset();
	}

    void reset() {
        currentOption = 1;
        setTitle (currentOption);
        toogleOut();
        closeMenu();
    }
    
    public void setTitle(int num) {
        // num must be a filled index, from 1 to the option count.
        Title.text = OptionButtons[num].text;
    }
	
	public void toogleOver() {
		BgObj.color = overColor;
        IconObj.color = overColor;
        Title.color = overColor;
	}
	
	public void toogleOut() {
		BgObj.color = defaultColor;
        IconObj.color = defaultColor;
		Title.color = defaultColor;
	}
	
	public void openMenu() {
        opened = true;
        // The list is 320 high when open and 22 when closed.
        BgObj.height = extendedHeight;
		OptionsObj.visible = true;
	}
	
	public void closeMenu() {
        opened = false;
        BgObj.height = defaultHeight;
		OptionsObj.visible = false;
	}

	private void OptionsEvent(object sender, MouseEventArgs args){
		GuiLabel obj = (GuiLabel)sender;
		
		// Uses the same name parsing as Start, so the sender's number indexes its own slot in
		// OptionButtons.
		int num = System.Convert.ToInt32(obj.name.Substring(6));
		
		switch (args.Type)
		{
        case MouseInteraction.MouseOver:
        case MouseInteraction.DragOver:
            OptionButtons[num].color = overColor;
            break;
		
        case MouseInteraction.MouseOut:
        case MouseInteraction.DragOut:
            OptionButtons[num].color = defaultColor;
            break;
			
        // A click restores the default color, shows the option in the title, closes the list and
        // loads leaderboard num; currentOption is left unchanged.
        case MouseInteraction.MouseUp:
            OptionButtons[num].color = defaultColor;
            setTitle(num);
            closeMenu();
            GuiLeaderboardManager.loadLeaderboard(num);
            break;
		}
	}
}
