/*
 * Drives the mission-failed results screen: it fades in a black backdrop, reveals the score panel,
 * crystal score, buttons and an optional new-highscore message in timed steps, and plays the
 * failure music. When a BackEnd object is found, the buttons stay hidden while a chain of calls
 * runs. First the player state is saved, then the level score is sent, then the grid status is
 * fetched, and each step starts the next only on success. Any failure shows a connection popup
 * whose retry repeats that same step. The abandon button fades the screen out, fades the music and
 * loads the lobby.
 */
using UnityEngine;
using System;

public class GuiResultsLooseManager : MonoBehaviour
{
	public GuiObject	BlackScreen;
	public GuiObject	NewHighscoreMsg;
	public GuiGroup		restartButton;
	public GuiGroup		abandonButton;
	/// <summary>
	/// Hover tint for both buttons; defaultColor is put back on mouse or drag out.
	/// </summary>
	public Color 		overColor = Color.white;
	public Color 		defaultColor;
	public AnimIntermitence ScorePanelAnim;
	/// <summary>
	/// These three are looked up in Start and must be set before the timed reveal steps reach them.
	/// </summary>
	private AnimIntermitence NewHighscoreAnim;
	private AnimIntermitence restartButtonAnim;
	private AnimIntermitence abandonButtonAnim;
	public 	GuiLevelScore	CrystalScore;

	private AnimColorFromTo BlackScreenAnimAlpha;

	/// <summary>
	/// Found by name in Start, or on demand in setScoreTexts; while null, no save chain is started.
	/// </summary>
	private BackEnd _be;

	private void	Start()
	{
		BlackScreenAnimAlpha	= BlackScreen.GetComponent(typeof(AnimColorFromTo)) as AnimColorFromTo;
		NewHighscoreAnim		= NewHighscoreMsg.GetComponent(typeof(AnimIntermitence)) as AnimIntermitence;
		restartButtonAnim		= restartButton.GetComponent(typeof(AnimIntermitence)) as AnimIntermitence;
		abandonButtonAnim		= abandonButton.GetComponent(typeof(AnimIntermitence)) as AnimIntermitence;
		
		restartButton.MouseEvent	+= restartButtonHandle;
		abandonButton.MouseEvent	+= abandonButtonHandle;
		
		// showScreen runs before _be is assigned below, so setScoreTexts looks up the BackEnd
		// itself.
		showScreen();

		GameObject go	= GameObject.Find("BackEnd");
		this._be		= go.GetComponent(typeof(BackEnd)) as BackEnd;

		SoundManager.PlayMusic( SndId.SND_MISSION_FAIL );
	}
	
	/// <summary>
	/// Re-enables button input, which the click handlers turn off, then fills the score texts and
	/// team colours; called from showScreen.
	/// </summary>
	private void	reset()
	{
		restartButton.MouseEnabled	= true;
		abandonButton.MouseEnabled	= true;
		
		setScoreTexts();
		colorizeGUI();
	}
	private void	colorizeGUI()
	{
		// DontRequireReceiver lets children without a setTeamColor method ignore the message.
		this.BroadcastMessage("setTeamColor", PlayerStateMaster.instance.team, SendMessageOptions.DontRequireReceiver);
	}
	private void	setScoreTexts()
	{		
		// The level score is committed first; the totals and the XML state to save are read after
		// it.
		PlayerSession.CommitLevelScore();
		this.CrystalScore.count.text = string.Format("x{0}", ScoreManager.GetTotalItemsHudScore());
		this.CrystalScore.score.text = ScoreManager.GetTotalItemsFinalScore().ToString();
		
		if ( this._be == null )
		{
			GameObject go	= GameObject.Find("BackEnd");
			this._be		= go.GetComponent(typeof(BackEnd)) as BackEnd;
		}
		if (this._be != null)
		{
			// The buttons stay hidden until the chain finishes or the player picks continue on an
			// error popup.
			this.restartButton.visible = false;
			this.abandonButton.visible = false;
			// Saving starts only for a logged-in user; OnSaveDone carries the chain on.
			if ( this._be.IsLoggedIn )
				this._be.Save( PlayerSession.GetXMLState(), OnSaveDone );
		}
		else
		{
			Debug.Log("Error: be on GuiResultsWinManager");
		}
	}

	/// <summary>
	/// First step of the chain: on success it submits the level's total score for the selected
	/// character. On error or timeout it offers continue or retrySave, and when not logged in it
	/// offers only continue.
	/// </summary>
	private void 	OnSaveDone( CommResult cr, string msg )
	{
		if ( cr == CommResult.DONE_OK )
		{
			int level		= PlayerSession.currentPlayingLevel;
			int totalscore	= ScoreManager.GetLevelTotalScore();
			
			LegoBackEnd.GetTokenAndSaveScore(PlayerSession.selectedCharacter, level, totalscore, 
		                                     new LegoBackEndCallbackStr(onSaveScoreDone));
		}
		else if ( cr == CommResult.DONE_ERROR || cr == CommResult.DONE_TIMEOUT )
		{
			GuiConnectionPopup.instance.SetContinueCB( continueFn );
			GuiConnectionPopup.instance.SetRetryCB( retrySave );
			GuiConnectionPopup.instance.showErrorPopup();			
		}
		else if ( cr == CommResult.DONE_NOT_LOGGED )
		{
			GuiConnectionPopup.instance.SetContinueCB( continueFn );
			GuiConnectionPopup.instance.showLoginPopup();
		}
	}

	/// <summary>
	/// Second step: a successful score submission fetches the grid status, and a failure offers
	/// retrySaveScore.
	/// </summary>
	private void onSaveScoreDone(CommResult cr, string msg)
	{
		if (cr == CommResult.DONE_OK)
		{
			LegoBackEnd.GetGridStatus(new LegoBackEndCallbackStr(onGetGridStatusDone));
		}
		else if ( cr == CommResult.DONE_ERROR || cr == CommResult.DONE_TIMEOUT )
		{
			GuiConnectionPopup.instance.SetContinueCB( continueFn );
			GuiConnectionPopup.instance.SetRetryCB( retrySaveScore );
			GuiConnectionPopup.instance.showErrorPopup();			
		}
		else if ( cr == CommResult.DONE_NOT_LOGGED )
		{
			GuiConnectionPopup.instance.SetContinueCB( continueFn );
			GuiConnectionPopup.instance.showLoginPopup();
		}
	}

	/// <summary>
	/// Last step: on success the buttons reappear and the sending popup is closed.
	/// </summary>
	private void onGetGridStatusDone(CommResult cr, string msg)
	{
		if (cr == CommResult.DONE_OK)
		{
			Debug.Log("Get Grid Status Done!");

			this.restartButton.visible = true;
			this.abandonButton.visible = true;
			GuiConnectionPopup.instance.hideSendingPopup();
		}
		else if ( cr == CommResult.DONE_ERROR || cr == CommResult.DONE_TIMEOUT )
		{
			GuiConnectionPopup.instance.SetContinueCB( continueFn );
			GuiConnectionPopup.instance.SetRetryCB( retryGetGridStatus );
			GuiConnectionPopup.instance.showErrorPopup();			
		}
		else if ( cr == CommResult.DONE_NOT_LOGGED )
		{
			GuiConnectionPopup.instance.SetContinueCB( continueFn );
			GuiConnectionPopup.instance.showLoginPopup();
		}
	}
	
	/// <summary>
	/// Hover tints the button; release disables it, turns the top HUD back on and switches to the
	/// first room.
	/// </summary>
	private void	restartButtonHandle(System.Object sender, MouseEventArgs args)
	{
		switch(args.Type)
		 {
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver:		restartButton.color		= overColor;		break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:		restartButton.color		= defaultColor;		break;
			
			 case MouseInteraction.MouseUp:
			   restartButton.MouseEnabled = false;
			   GuiMaster.instance.SetActiveTopHud(true);
			   SceneMasterFG.SwitchToFirstRoom( );
			   break;
		}
	}
	/// <summary>
	/// Release disables the button and starts the fade-out that leads to the lobby.
	/// </summary>
	private void	abandonButtonHandle(System.Object sender, MouseEventArgs args)
	{
		switch(args.Type)
		 {
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver:		abandonButton.color		= overColor;		break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:		abandonButton.color		= defaultColor;		break;
			
			case MouseInteraction.MouseUp:				
				abandonButton.MouseEnabled = false;
				hideScreen();
				break;
		}
	}
	
	/// <summary>
	/// Drops the pending backend step and gives the player the buttons back.
	/// </summary>
	private void continueFn()
	{
		GuiConnectionPopup.instance.hidePopup();

		restartButton.visible = true;
		abandonButton.visible = true;
	}
	
	/// <summary>
	/// Each retry repeats its step only while _be exists and is logged in; otherwise the popup just
	/// closes.
	/// </summary>
	private void retrySave()
	{
		GuiConnectionPopup.instance.hidePopup();

		if ( this._be != null && this._be.IsLoggedIn )
		{
			GuiConnectionPopup.instance.showSendingPopup();
			this._be.Save( PlayerSession.GetXMLState(), OnSaveDone );
		}
	}
	
	private void retrySaveScore()
	{
		GuiConnectionPopup.instance.hidePopup();
		
		if ( this._be != null && this._be.IsLoggedIn )
		{
			GuiConnectionPopup.instance.showSendingPopup();
			
			int level		= PlayerSession.currentPlayingLevel;
			int totalscore	= ScoreManager.GetLevelTotalScore();
			
			LegoBackEnd.GetTokenAndSaveScore(PlayerSession.selectedCharacter, level, totalscore, 
			                                 new LegoBackEndCallbackStr(onSaveScoreDone));
		}
	}
	
	private void retryGetGridStatus()
	{
		GuiConnectionPopup.instance.hidePopup();
		
		if ( this._be != null && this._be.IsLoggedIn )
		{
			GuiConnectionPopup.instance.showSendingPopup();
			LegoBackEnd.GetGridStatus(new LegoBackEndCallbackStr(onGetGridStatusDone));
		}
	}
	
	/// <summary>
	/// Timed reveal: backdrop at 0 s, score panel at 1 s, crystals at 1.75 s, restart button and
	/// any highscore message at 2.25 s, abandon button at 2.75 s.
	/// </summary>
	public void	showScreen()
	{
		reset();

		BlackScreenAnimAlpha.goToColor( BlackScreen.name );
		Invoke("showScorePanel", 1);
	}
	private void showScorePanel()
	{
		ScorePanelAnim.intermitenceIn( ScorePanelAnim.name );
		Invoke("showCrystalsAim", 0.75f);
	}
	private void showCrystalsAim()
	{
		CrystalScore.playAnimIn();

		Invoke("showRestartButton", 0.5f);
		if ( PlayerSession.IsThereANewHighscore() )
			Invoke("showNewHighscore", 0.5f);
	}
	private void showRestartButton()
	{
		restartButtonAnim.intermitenceIn( restartButtonAnim.name );
		
		Invoke("showAbandonButton", 0.5f);
	}
	private void showAbandonButton()
	{
		abandonButtonAnim.intermitenceIn( abandonButtonAnim.name );
	}
	
	private void showNewHighscore()
	{
		NewHighscoreAnim.intermitenceIn( NewHighscoreMsg.name );
	}
	
	public void	hideScreen()
	{
		// Cancels any pending reveal step so nothing appears during the fade-out; onScreenHidden
		// then waits for the fade's own duration.
		CancelInvoke();
		
		BlackScreenAnimAlpha.comeFromColor( BlackScreen.name );
		Invoke("onScreenHidden", BlackScreenAnimAlpha.animDurationFrom);
	}
	private void onScreenHidden()
	{
		// Fades the music with a duration argument of 2; the lobby loads only when the fade
		// reports done.
		SoundManager.FadeOutMusic( 2, OnFadeOutMusic );
	}
	private void OnFadeOutMusic() {
		SceneMasterFG.LoadLobby();
	}
}
