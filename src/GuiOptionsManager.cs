/*
 * Runs the options screen: Show copies SoundManager's master, music and fx volumes into three
 * sliders, then fades in the background and, half a second later, the contents. While the screen
 * is open, Update writes the slider values back to SoundManager every frame. Hide stops that sync
 * at once, fades out the contents, fades out the background 0.5 seconds later, and makes the
 * object invisible 0.5 seconds after that. The back button sends the main menu to OPTIONS, and
 * coming from the zoomed options section, that move calls this screen's Hide.
 */
using UnityEngine;
using System;

public class GuiOptionsManager : MonoBehaviour
{
  public static GuiOptionsManager instance;

  public AnimColorFromTo contentsAnim;
  public AnimColorFromTo backgroundAnim;

  public Color republicColor;
  public Color separatistColor;
 
  public GuiHorizontalSlider masterSlider;		
  public GuiHorizontalSlider musicSlider;		
  public GuiHorizontalSlider fxSlider;		

  private bool settingVolumes = false;

  public GuiSpecialButton BackButton;
  private GuiObject obj;

  //---------------------------------------------
  void Awake()
  {
    instance = this;
  }

  //---------------------------------------------
  void Start()
  {
    obj = (GuiObject) gameObject.GetComponent(typeof(GuiObject));
    obj.visible = false;
    
    BackButton.MouseEvent += new MouseEventHandler(BackButtonHandle);   
  }
  
  //----------------------------------
  private	void BackButtonHandle(System.Object sender, MouseEventArgs args)
  {
    switch (args.Type)
    {
      case MouseInteraction.MouseOver:
      case MouseInteraction.DragOver:
	  BackButton.playOverAnim();
	  break;

      case MouseInteraction.MouseOut:
      case MouseInteraction.DragOut:
	  BackButton.playOutAnim();
	  break;
    
      case MouseInteraction.MouseUp:
	  // Drops any pending showContents, hideBackGround or OnHidden call before leaving; the button
	  // stays disabled until the next showContents.
	  CancelInvoke();
	  BackButton.MouseEnabled = false;
	  GuiMainMenuManager.instance.goToSection(GuiMainMenuManager.OPTIONS);
	  break;
    }
  }

  //---------------------------------------------
  private void reset()
  {
    colorizeGui();
    // Turned on only after Show has loaded the sliders, so Update never writes stale slider values
    // back.
    settingVolumes = true;
  }

  //---------------------------------------------
  public void Show(System.Object sender, int num)
  {
    Show();
  }

  //---------------------------------------------
  public void Show()
  {
    masterSlider.currentValue	= SoundManager.MasterVolume;
    musicSlider.currentValue    = SoundManager.MusicVolume;
    fxSlider.currentValue     = SoundManager.FxVolume;

    obj.visible = true;
    reset();
    showBackground();   
  }

  //---------------------------------------------
  public void Hide()
  {
    settingVolumes = false;
    contentsAnim.comeFromColor(contentsAnim.name);
    Invoke("hideBackGround", 0.5f);
  }

  //---------------------------------------------
  private void showSection(GuiObject obj)
  {
    // Broadcasts goToColor with the object's name to this object and its children before making it
    // visible.
    BroadcastMessage("goToColor", obj.name);
    obj.visible = true;
  }

  //---------------------------------------------
  private void hideSection(GuiObject obj)
  {
    obj.visible = false;
  }

  //---------------------------------------------
  private void hideBackGround()
  {
    backgroundAnim.comeFromColor(backgroundAnim.name);
    Invoke("OnHidden", 0.5f);
  }

  //---------------------------------------------
  private void OnHidden()
  {
    obj.visible = false;
  }

  //---------------------------------------------
  private void showBackground()
  {
    backgroundAnim.goToColor(backgroundAnim.name);
    Invoke("showContents", 0.5f);
  }

  //---------------------------------------------
  private void showContents()
  {
    // The back button is re-enabled only here, half a second after the background fade started.
    BackButton.MouseEnabled = true;
    contentsAnim.goToColor(contentsAnim.name);
  }

  //---------------------------------------------
  private void colorizeGui()
  {
    BroadcastMessage("setTeamColor", PlayerSession.GetCharacterTeam(PlayerSession.selectedCharacter),
		     SendMessageOptions.DontRequireReceiver);
  }  

  //---------------------------------------------
  void Update()
  {
    if (settingVolumes)
    {
      SoundManager.MasterVolume = masterSlider.currentValue;
      SoundManager.MusicVolume = musicSlider.currentValue;
      SoundManager.FxVolume = fxSlider.currentValue;
    }
  }  
};
