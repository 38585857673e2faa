/*
 * Plays the splash intro as a timed chain of BroadcastMessage calls to child animators, where each
 * step schedules the next with Invoke. The continue button works in two stages: a click during the
 * intro cancels the pending steps and snaps every element to its final state. A click after that
 * fades the splash out, activates the scroll text and requests URLs for it.
 */
using UnityEngine;

public class GuiSplashManager: MonoBehaviour
{
    public GuiObject continueButton;

    public GameObject scrollText;

    /// <summary>
    /// True until the intro finishes in showMessage or is skipped, and decides whether a click
    /// skips or leaves.
    /// </summary>
    bool skipAvailable = true;
	
	void Awake()
	{
        continueButton.MouseEvent += continueButtonHandle;
        // Kept off until Start enables it through startSplashAnim.
        continueButton.MouseEnabled = false;
	}

	void Start () 
	{
	    startSplashAnim();
        Invoke("StartSplashMusic", 0f);
    }

    void StartSplashMusic()
    {
        SoundManager.PlayMusic(SndId.SND_SPLASH);    
    }

    void continueButtonHandle(object sender, MouseEventArgs args)
    {
        switch(args.Type)
        {
	        case MouseInteraction.MouseUp:
                if(skipAvailable)
                {
                    skip();
                } else
                {
                    continueButton.MouseEnabled = false;
                    hideSplash();
                }
                break;
                
		}
    }

    void skip()
    {
        skipAvailable = false;
    
        // Stops the remaining intro steps, then the set* messages put each element straight at its
        // end size, color or position.
        CancelInvoke();
        base.BroadcastMessage("setSize","Logo",SendMessageOptions.RequireReceiver);
        base.BroadcastMessage("setColor","Logo",SendMessageOptions.RequireReceiver);
        base.BroadcastMessage("setPosition","Logo",SendMessageOptions.RequireReceiver);
        base.BroadcastMessage("setSize","Characters",SendMessageOptions.RequireReceiver);
        base.BroadcastMessage("setColor","Message",SendMessageOptions.RequireReceiver);
        base.BroadcastMessage("setColor","Glow",SendMessageOptions.RequireReceiver);
        base.BroadcastMessage("setColor","R2D2",SendMessageOptions.RequireReceiver);
        base.BroadcastMessage("setPosition","3MLogo",SendMessageOptions.RequireReceiver);
    }

    void startSplashAnim()
    {
        continueButton.MouseEnabled = true;
        resizeLogo();
    }

    void resizeLogo()
    {
        base.BroadcastMessage("goToSize","Logo",SendMessageOptions.RequireReceiver);
        Invoke("showLogo",1);
    }

    void showLogo()
    {
        base.BroadcastMessage("goToColor","Logo",SendMessageOptions.RequireReceiver);
        Invoke("moveLogo",1);
    }

    /// <summary>
    /// Timing after this call: R2D2 at 0.5 s, glow at 2.5 s, characters at 2.75 s, and the message
    /// and the last position move 1 s after that.
    /// </summary>
    void moveLogo()
    {
        base.BroadcastMessage("goToPosition","Logo",SendMessageOptions.RequireReceiver);
        Invoke("showGlow",2.5f);
        Invoke("showCharacters",2.75f);
        Invoke("showR2D2",.5f);
    }

    void showCharacters()
    {
        base.BroadcastMessage("goToSize","Characters",SendMessageOptions.RequireReceiver);
        Invoke("show3MLogo",1);
        Invoke("showMessage",1);
    }

    void showGlow()
    {
        base.BroadcastMessage("goToColor","Glow",SendMessageOptions.RequireReceiver);
    }

    void showMessage()
    {
        base.BroadcastMessage("goToColor","Message",SendMessageOptions.RequireReceiver);
        continueButton.MouseEnabled = true;
        skipAvailable = false;
    }

    void show3MLogo()
    {
        base.BroadcastMessage("goToPosition","3MLogo",SendMessageOptions.RequireReceiver);
    }

    void showR2D2()
    {
        base.BroadcastMessage("goToColor","R2D2",SendMessageOptions.RequireReceiver);
    }

    void hideSplash()
    {
        base.BroadcastMessage("goToColor","SplashElements",SendMessageOptions.RequireReceiver);
        Invoke("onSplashGone",1);
    }

    void onSplashGone()
    {
        // Activated before its component is fetched, so the scroll text and its children are
        // active before the URL request starts.
        scrollText.SetActiveRecursively(true);
        GuiTextScrollManager gtsm = scrollText.GetComponent(typeof(GuiTextScrollManager)) as GuiTextScrollManager;
        LegoBackEnd.GetURLs(gtsm.OnGetURLDone);
    }
}
