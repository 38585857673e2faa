/*
 * Drives a loading screen. Outside code reports progress, which is broadcast to the bar; at 100 or
 * on EndLoading, the bar fades out once. If progress is still below minimumProgressToTrivia after
 * secondsToCheck, trivia is shown, and the player must press a continue button before the splash
 * or next level starts. Without trivia, that step follows the fade automatically.
 */
using UnityEngine;

public class GuiPreloaderManager : MonoBehaviour 
{
	public float progress;
	
	public GuiObject continueButton;
	private AnimColorFromTo continueButtonAnim;
	private GuiLabel continueButtonText;
	
	public Color overColor;
	public Color defaultColor;
	
	bool showContinueButton;
	public bool endPreload;
	
	TriviaManager _triviaManager;
	float _initTime;
	bool _triviaOnScreen;
	public float secondsToCheck = 2;
	public float minimumProgressToTrivia = 20;
	
	void Start () 
	{
		continueButton.MouseEvent += new MouseEventHandler(continueHandle);
		continueButton.visible = false;
		continueButtonAnim = (AnimColorFromTo) continueButton.GetComponent(typeof(AnimColorFromTo));
		continueButtonText = (GuiLabel) continueButton.GetComponentInChildren(typeof(GuiLabel));
		continueButtonText.color = defaultColor;
		
		_triviaManager = GetComponentInChildren( typeof(TriviaManager) ) as TriviaManager;
		_triviaManager.gameObject.SetActiveRecursively( false );
		_initTime = Time.time;
		_triviaOnScreen = false;
	}
	
	void OnEnable()
	{
		// OnEnable runs before Start, so this null check skips the first enable. It only acts on
		// later re-enables, hiding the trivia and restarting its delay.
		if( _triviaManager )
		{
			_triviaManager.gameObject.SetActiveRecursively( false );
			_initTime = Time.time;
		}
	}
	
	void continueHandle(object sender, MouseEventArgs args)
	{
		switch (args.Type)
		{
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:	
			continueButtonText.color = overColor;
			break;
		
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			continueButtonText.color = defaultColor;
			break;
		
		case MouseInteraction.MouseUp:
			continueButton.MouseEnabled = false;
			continueButton.visible = false;
			showContinueButton = false;
			endPreload = false;
			
			_triviaOnScreen = false;
			_triviaManager.gameObject.SetActiveRecursively( false );
			
			if (GameObject.Find("Characters") == null)
			{
				SceneMasterFG.ShowSplash();
			}
			else
			{
				SceneMasterFG.StartNextLevel();
			}
			break;
		}
	}
	
	void Update()
	{
		// Have we to show Trivia?
		if( !_triviaOnScreen && Time.time > _initTime + secondsToCheck && progress < minimumProgressToTrivia )
		{
			// With the default values, progress of 15 at 2.5 s after start begins the trivia; at
			// 20 or more the trivia never starts for this load.
			_triviaManager.StartTrivia();
			_triviaOnScreen = true;
		}
	}
	
	void OnGUI()
	{
		if(showContinueButton)
		{
			if(!continueButton.visible)
			{
				continueButton.visible = true;
				continueButtonAnim.goToColor(continueButton.name);
				continueButton.MouseEnabled = true;
			}
		}
	}
	
	public void StartAnimations()
	{
		startR2D2Anim();
		preloaderFadeIn();
		if(ConfigParams.canGoFullScreen)
		{
			Invoke("showFullscreenMessage", 1.0f);
		}
	}
	
	public void UpdateProgress(float prg)
	{
		// The cast truncates, so 99.9 becomes 99 and the fade waits until a full 100 arrives.
		UpdateProgress((int)prg);
	}
	
	public void UpdateProgress(int prg)
	{
		progress = prg;
		setPreloader(prg);
		if(progress >= 100)
		{
			preloaderFadeOut();
		}
	}
	
	public void EndLoading()
	{
		preloaderFadeOut();		
	}
	
	void startR2D2Anim()
	{
		BroadcastMessage("startR2Journey");
	}
	
	void preloaderFadeIn()
	{
		BroadcastMessage("preloaderBarFadeIn");
	}
	
	public void preloaderFadeOut()
	{
		
		// endPreload prevents a second fade-out; it is reset in onPreloaderAnimFinished or
		// continueHandle.
		if(!endPreload)
		{
			endPreload = true;
			BroadcastMessage("preloaderBarFadeOut");
			Invoke("onPreloaderAnimFinished", 1.0f);
		}
	}
	
	void showFullscreenMessage()
	{
		BroadcastMessage("goToColor", "FullscreenMessage", SendMessageOptions.DontRequireReceiver);
		Invoke("hideFullscreenMessage", 7.5f);
	}
	
	void hideFullscreenMessage()
	{
		BroadcastMessage("comeFromColor", "FullscreenMessage", SendMessageOptions.DontRequireReceiver);
	}

	public void onPreloaderAnimFinished()
	{		
		if( _triviaOnScreen )
		{
			// When trivia is on screen, flow waits for the continue button, which OnGUI reveals on
			// its next call.
			showContinueButton = true;
		}
		else
		{
			endPreload = false;

			// With no Characters object the splash comes next; otherwise the next level starts.
			if (GameObject.Find("Characters") == null)
			{
				SceneMasterFG.ShowSplash();
			}
			else
			{
				SceneMasterFG.StartNextLevel();
			}
		}
	}
	
	void growPreloader(int value)
	{
		BroadcastMessage("preloaderResizeTo", value, SendMessageOptions.DontRequireReceiver);
	}
	
	void setPreloader(int value)
	{
		BroadcastMessage("preloaderSet", value, SendMessageOptions.DontRequireReceiver);
	}

}
