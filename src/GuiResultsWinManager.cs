/*
 * Runs the mission-complete results screen. On Start it caches the animation components, then
 * showScreen fades in a black backdrop and reveals the score panel step by step through chained
 * Invoke calls. reset fills the labels from ScoreManager and PlayerSession, commits the level and
 * lays out any unlock panels. When a BackEnd is found, it hides the Next button and starts a chain
 * of requests (player state, grid, score, grid status); each callback either starts the next
 * request or opens GuiConnectionPopup with retry or continue handlers. Pressing Next either swaps
 * to the unlock page or fades out, fades the music and loads the lobby.
 */
using UnityEngine;

public class GuiResultsWinManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the last instance woken, so other scripts can call showScreen or hideScreen
    /// without holding a reference.
    /// </summary>
    public static GuiResultsWinManager instance;
    public GuiSpecialButton NextButton;
    public GuiObject BlackScreen;

    public GuiLabel TotalScoreLabel;

    public GuiLabel AccuracyLabel;
    public GuiLabel MultiplierLabel;
    public GuiLabel MissionTitle;
    public GuiObject NewHighscoreMsg;

    public AnimIntermitence ScorePanelAnim;
    public AnimIntermitence UpgradesPanelAnim;

    /// <summary>
    /// Looked up in Start from the labels, their parents or the objects themselves, so all of these
    /// stay null until Start runs.
    /// </summary>
    AnimIntermitence TotalScoreAnim;
    AnimIntermitence NextButtonAnim;
    AnimIntermitence SecondLineAnim;
    AnimIntermitence NewHighscoreAnim;


    //this ones are for score information
    public GuiLevelScore LifeScore;

    public GuiLevelScore CrystalScore;

    public GuiLevelScore TimeScore;

    public GuiTexture  Achievement;
    public Texture2D   Bronce;
    public Texture2D   Silver;
    public Texture2D   Gold;

    /// <summary>
    /// Delay in seconds between the life, crystal and time score reveals; the steps around them use
    /// a fixed 0.75 s instead.
    /// </summary>
    private float aimWaitDuration = 0.5f;

    AnimColorFromTo BlackScreenAnimAlpha;

    /// <summary>
    /// True while the score panel is the visible page; reset sets it and showNextScreen clears it,
    /// and nextButtonHandle reads it to choose between paging and leaving.
    /// </summary>
    bool inFirstScreen;

    /// <summary>
    /// Unlock ids from PlayerSession.GetUnlockArray, read as 1 brick, 2 character, 3 missions, 4
    /// rank by both setUnlocks and showUnlocks.
    /// </summary>
    int unlocksNum;
    int[] currentUnlocks;

    public GuiObject brickUnlock;
    public GuiCharacterUnlock characterUnlock;
    public GuiLevelUnlock levelUnlock;
    public GuiRankUnlock rankUnlock;

    AnimIntermitence brickUnlockAnim;
    AnimIntermitence characterUnlockAnim;
    AnimIntermitence levelUnlockAnim;
    AnimIntermitence rankUnlockAnim;

    public GuiObject CongratsTitle;
    /// <summary>
    /// Y values for CongratsTitle: the top one is used for three or four unlocks, and the middle
    /// one for one or two.
    /// </summary>
    int CongratsPositionTop = -40;
    int CongratsPositionMiddle = 42;

    /// <summary>
    /// Found by the GameObject name "BackEnd" and used to save the session and check login before
    /// every request.
    /// </summary>
    BackEnd _be;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // These lookups must come before showScreen below, because showScreen uses
        // BlackScreenAnimAlpha at once and the later reveal steps use the other animations.
        BlackScreenAnimAlpha = BlackScreen.GetComponent(typeof(AnimColorFromTo)) as AnimColorFromTo;

        // TotalScoreAnim sits one parent above TotalScoreLabel and SecondLineAnim two parents
        // above MultiplierLabel, so moving these labels in the hierarchy changes which object
        // animates.
        TotalScoreAnim = TotalScoreLabel.Parent.GetComponent(typeof(AnimIntermitence)) as AnimIntermitence;
        NextButtonAnim = NextButton.GetComponent(typeof(AnimIntermitence)) as AnimIntermitence;
        SecondLineAnim = MultiplierLabel.Parent.Parent.GetComponent(typeof(AnimIntermitence)) as AnimIntermitence;
        NewHighscoreAnim = NewHighscoreMsg.GetComponent(typeof(AnimIntermitence)) as AnimIntermitence;

        brickUnlockAnim = brickUnlock.GetComponent(typeof(AnimIntermitence)) as AnimIntermitence;
        characterUnlockAnim = characterUnlock.GetComponent(typeof(AnimIntermitence)) as AnimIntermitence;
        levelUnlockAnim = levelUnlock.GetComponent(typeof(AnimIntermitence)) as AnimIntermitence;
        rankUnlockAnim = rankUnlock.GetComponent(typeof(AnimIntermitence)) as AnimIntermitence;
        
        NextButton.MouseEvent += nextButtonHandle;
        showScreen();
        // ANAKIN and OBIWAN get the normal mission-complete music; every other selected character
        // gets the dark variant.
        if (PlayerSession.selectedCharacter == Characters.ANAKIN ||
            PlayerSession.selectedCharacter == Characters.OBIWAN)
        {
            SoundManager.PlayMusic(SndId.SND_MISSION_COMPLETE);
        }
        else
        {
            SoundManager.PlayMusic(SndId.SND_MISSION_COMPLETE_DARK);
        }

        // Assigned only after showScreen has run, so the first setScoreTexts call finds _be still
        // null and does this lookup itself.
        GameObject g = GameObject.Find("BackEnd");
        _be = g.GetComponent(typeof(BackEnd)) as BackEnd;
    }

    /// <summary>
    /// Refills the whole results page for the level just played; showScreen calls it before the
    /// fade-in so the panels are populated before they appear.
    /// </summary>
    void reset()
    {
        Debug.Log("brick taken: " + ScoreManager.GetBrickTaken());
        // The playing level is zero-based here, so level 0 shows as mission 1.
        MissionTitle.text = Strings.Get(StringConsts.MISSION) + " " + (PlayerSession.GetCurrentPlayingLevel() + 1);
        setScoreTexts();
        colorizeGUI();
        inFirstScreen = true;
        NextButton.MouseEnabled = true;
        
        // A null array leaves unlocksNum untouched and skips layout. Otherwise its length sets how
        // many panels setUnlocks places and showUnlocks later reveals.
        currentUnlocks = PlayerSession.GetUnlockArray();
        if (currentUnlocks != null)
        {
            Debug.Log("The num. of unlocks are: " + currentUnlocks.Length);
        	for (int i = 0; i < currentUnlocks.Length; i++)
            {
        		Debug.Log("Unlock: " + i + " val: " + currentUnlocks[i]);
        	}
        	if(currentUnlocks != null)
            {
        		unlocksNum = currentUnlocks.Length;
        	} else
            {
        		unlocksNum = 0;
        	}
        	setUnlocks();
        } else
        {
            Debug.Log("UnlockArray is null");
        }
    }

    /// <summary>
    /// Fills and positions one panel per unlock id, picking the slot from both the entry's index i
    /// and the total count, so each count has its own fixed layout. Entries are handled in array
    /// order. An id outside 1–4, or a count above 4, returns from the whole method and leaves the
    /// remaining entries unplaced.
    /// </summary>
    void setUnlocks()
    {
        for(int i = 0; i < unlocksNum; i++)
        {
        	GuiObject unlock = null;
            int unlockedItem = currentUnlocks[i];
        
        	switch(unlockedItem)
            {
        		case 1:
        			unlock = brickUnlock;
        			break;
        		case 2:
        			// The unlocked character depends on the team: REPUBLIC gets OBIWAN and any
        			// other team gets DOOKU.
        			if(PlayerStateMaster.instance.team == Team.REPUBLIC)
                    {
                        characterUnlock.FirstName.text = Characters.GetFirstName(Characters.OBIWAN);
                        characterUnlock.LastName.text = Characters.GetLastName(Characters.OBIWAN);
                        characterUnlock.CharacterIcon.texture = characterUnlock.ObiwanIcon;
        			} else
                    {
                        characterUnlock.FirstName.text = Characters.GetFirstName(Characters.DOOKU);
                        characterUnlock.LastName.text = Characters.GetLastName(Characters.DOOKU);
                        characterUnlock.CharacterIcon.texture = characterUnlock.DookuIcon;
        			}
        			unlock = characterUnlock;
        			break;
        		case 3:
        		    // Several missions are joined with the localized AND word, so [3, 4, 5]
        		    // becomes "3 AND 4 AND 5" under the plural heading, while a single entry gives
        		    // "3" under the singular one. The numbers are shown as stored, without the +1
        		    // used for MissionTitle.
        		    int[] levelsUnlocked = PlayerSession.GetLastLevelsUnlock();
        			if (levelsUnlocked != null)
                    {
        				string levelNumbers = "";
            			if(levelsUnlocked.Length > 1)
                        {
            				for (int j = 0; j < levelsUnlocked.Length - 1; j++)
                            {
            					levelNumbers += levelsUnlocked[j].ToString() + " " + Strings.Get(StringConsts.AND) + " ";
            				}
            				levelNumbers += levelsUnlocked[levelsUnlocked.Length - 1].ToString();
            				levelUnlock.Text1.text = Strings.Get(StringConsts.YOU_HAVE_UNLOCKED_NEW_MISSIONS);
            			} else
                        {
            				levelNumbers += levelsUnlocked[0].ToString();
            				levelUnlock.Text1.text = Strings.Get(StringConsts.YOU_HAVE_UNLOCKED_A_NEW_MISSION);
            			}
            			levelUnlock.MissionLabel.text = Strings.Get(StringConsts.MISSIONS) + " " + levelNumbers;
            		}
            		unlock = levelUnlock;
            		break;
        		case 4:
        			// Read from the selected character's progress after reset has already run
        			// setScoreTexts and its CommitLevelScore.
        			rankUnlock.RankPrefix.text = PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetRankPrefix();
                    rankUnlock.RankName.text = PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetRankName();

                    rankUnlock.RankIcon.setRankIcon(
                        PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetRankPrefix(),
                        PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetRankName()
                    );

        			unlock = rankUnlock;
        			break;
        		default:
        			return;
        	}
        
        	// One unlock is centred, two sit side by side in the middle, three form two on top and
        	// one centred below, and four form a 2×2 grid. CongratsTitle moves up whenever the
        	// bottom row is used.
        	switch(unlocksNum)
            {
        		case 1:
        			CongratsTitle.y = CongratsPositionMiddle;
        			unlock.HorizontalPositioning = GuiObject.HorizontalPosition.Center;
        	        unlock.VerticalPositioning = GuiObject.VerticalPosition.Middle;
        			break;
        		case 2:
        			CongratsTitle.y = CongratsPositionMiddle;
        			switch(i)
                    {
        				case 0:
        					unlock.HorizontalPositioning = GuiObject.HorizontalPosition.Left;
        					unlock.VerticalPositioning = GuiObject.VerticalPosition.Middle;
        					break;
        				case 1:
        					unlock.HorizontalPositioning = GuiObject.HorizontalPosition.Right;
        					unlock.VerticalPositioning = GuiObject.VerticalPosition.Middle;
        					break;
        			}
        			break;
        		case 3:
        			CongratsTitle.y = CongratsPositionTop;
        			switch(i)
                    {
        				case 0:
        					unlock.HorizontalPositioning = GuiObject.HorizontalPosition.Left;
        					unlock.VerticalPositioning = GuiObject.VerticalPosition.Top;
        					break;
        				case 1:
        					unlock.HorizontalPositioning = GuiObject.HorizontalPosition.Right;
        					unlock.VerticalPositioning = GuiObject.VerticalPosition.Top;
        					break;
        				case 2:
        					unlock.HorizontalPositioning = GuiObject.HorizontalPosition.Center;
        					unlock.VerticalPositioning = GuiObject.VerticalPosition.Bottom;
        					break;
        			}
        			break;
        		case 4:
        			CongratsTitle.y = CongratsPositionTop;
        			switch(i)
                    {
        				case 0:
        					unlock.HorizontalPositioning = GuiObject.HorizontalPosition.Left;
        					unlock.VerticalPositioning = GuiObject.VerticalPosition.Top;
        					break;
        				case 1:
        					unlock.HorizontalPositioning = GuiObject.HorizontalPosition.Right;
        					unlock.VerticalPositioning = GuiObject.VerticalPosition.Top;
        					break;
        				case 2:
        					unlock.HorizontalPositioning = GuiObject.HorizontalPosition.Left;
        					unlock.VerticalPositioning = GuiObject.VerticalPosition.Bottom;
        					break;
        				case 3:
        					unlock.HorizontalPositioning = GuiObject.HorizontalPosition.Right;
        					unlock.VerticalPositioning = GuiObject.VerticalPosition.Bottom;
        					break;
        			}
        			break;
        		default:
        			return;
        	}
        }
    }

    /// <summary>
    /// Schedules each unlock's intermitence-in 0.5 s after the previous one, in array order, so
    /// three unlocks start 0, 0.5 and 1.0 s after this call. Invoke takes method names as strings,
    /// so renaming the show*Anim methods breaks these calls without a compile error.
    /// </summary>
    void showUnlocks()
    {
        float interval = 0.5f;
        float timer = 0;

        Debug.Log("Show Unlocks!");

        for(int i = 0; i < unlocksNum; i++)
        {
            switch(currentUnlocks[i])
            {
                case 1:
                    Debug.Log("Show Gold Brick Taken");
                    Invoke("showBrickAnim", timer);
                    break;
                case 2:
                    Invoke("showCharacterAnim", timer);
                    break;
                case 3:
                    Invoke("showLevelAnim", timer);
                    break;
                case 4:
                    Invoke("showRankAnim", timer);
                    break;
                // An unknown id stops scheduling the rest, in the same way that setUnlocks returns
                // early on one.
                default:
                    return;
            }
            timer += interval;
        }
    }

    void showBrickAnim()
    {
        brickUnlockAnim.intermitenceIn(brickUnlockAnim.name);
    }

    void showCharacterAnim()
    {
        characterUnlockAnim.intermitenceIn(characterUnlockAnim.name);
    }

    void showLevelAnim()
    {
        levelUnlockAnim.intermitenceIn(levelUnlockAnim.name);
    }

    void showRankAnim()
    {
        rankUnlockAnim.intermitenceIn(rankUnlockAnim.name);
    }

    //sets the skin
    void colorizeGUI()
    {
        // RequireReceiver makes Unity log an error if no component under this object handles
        // setTeamColor.
        BroadcastMessage("setTeamColor", PlayerStateMaster.instance.team, SendMessageOptions.RequireReceiver);
    }

    //presents the score of the current level
    void setScoreTexts()
    {
        // Runs from reset, so the level progress is committed before any accuracy, multiplier or
        // rank is read below or in setUnlocks.
        PlayerSession.CommitLevelScore(); //this commits the current level progress
        //life score
        LifeScore.count.text = string.Format("x{0}", PlayerStateMaster.instance.lives);
        LifeScore.score.text = ScoreManager.GetLivesScore(PlayerStateMaster.instance.lives).ToString();
        //crystal score
        CrystalScore.count.text = string.Format("x{0}", ScoreManager.GetTotalItemsHudScore());
        CrystalScore.score.text = ScoreManager.GetTotalItemsFinalScore().ToString();
        //time score
        TimeScore.count.text = ScoreManager.GetTimer();
        TimeScore.score.text = ScoreManager.GetTimeScore().ToString();
        

        //accuracy percentage
        var accValue = PlayerSession.characterPrg[PlayerSession.selectedCharacter]
                                    .levelProgress[PlayerSession.currentPlayingLevel].GetAccuracy(
                                                                     ScoreManager.GetTotalItemsCount(),
                                                                     ScoreManager.GetTotalEnemiesKilledCount());
        var achType = PlayerSession.characterPrg[PlayerSession.selectedCharacter]
                                   .levelProgress[PlayerSession.currentPlayingLevel].GetAchievementType(accValue);
        //accuracy achievement
        int accIdx = System.Convert.ToInt32((accValue * 100));
        if (accIdx > 100)
        	accIdx = 100;
        AccuracyLabel.text = accIdx + " %";
		MultiplierLabel.text = "x" + PlayerSession.characterPrg[PlayerSession.selectedCharacter].levelProgress[PlayerSession.currentPlayingLevel].GetMultiplier(achType).ToString();
		
        // Any tier other than SILVER or GOLD, BRONZE included, shows the bronze texture.
        switch (achType)
        {
        	case AchievementType.SILVER:
        		Achievement.texture = Silver;
        		break;
        	case AchievementType.GOLD:
        		Achievement.texture = Gold;
        		break;
        	case AchievementType.BRONZE:
        	default:
        		Achievement.texture = Bronce;
        		break;
        }
        
        TotalScoreLabel.text = ScoreManager.GetLevelTotalScore().ToString();

        if(_be == null)
        {
            GameObject g = GameObject.Find("BackEnd");
            _be = g.GetComponent(typeof(BackEnd)) as BackEnd;
        }

        // The Next button stays hidden while the save chain runs; onGetGridStatusDone or
        // continueFn shows it again.
        if(_be != null)
        {
            NextButton.visible = false;
            if (_be.IsLoggedIn)
            {
                _be.Save(PlayerSession.GetXMLState(), OnSaveDone);
            }
        }
        else
            Debug.Log("Error: be on GuiResultsWinManager");

    }

    /// <summary>
    /// First link of the save chain. After the player state is saved, Grid.Save posts this level's
    /// score for the character's team, and OnGridSaveDone continues from there. Errors and timeouts
    /// offer a retry of this same step, a not-logged result offers only continue, and any other
    /// result does nothing.
    /// </summary>
    void OnSaveDone(CommResult cr, string msg)
    {
        if (cr == CommResult.DONE_OK)
        {
            int level = PlayerSession.currentPlayingLevel;
            Team team = PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetTeam();
            int score = ScoreManager.GetLevelTotalScore();

            Grid.Save(level, team, score, OnGridSaveDone);
        }
        else if (cr == CommResult.DONE_ERROR ||
                 cr == CommResult.DONE_TIMEOUT)
        {
            GuiConnectionPopup.instance.SetContinueCB(continueFn);
            GuiConnectionPopup.instance.SetRetryCB(retrySave);
            GuiConnectionPopup.instance.showErrorPopup();
        }
        else if (cr == CommResult.DONE_NOT_LOGGED)
        {
            GuiConnectionPopup.instance.SetContinueCB(continueFn);
            GuiConnectionPopup.instance.showLoginPopup();
        }
    }

    /// <summary>
    /// Second link: on success it sends the score for the selected character through
    /// GetTokenAndSaveScore, which reports to onSaveScoreDone. Failures branch as in OnSaveDone,
    /// with retrySaveGrid as the retry.
    /// </summary>
    void OnGridSaveDone(CommResult cr, string msg)
    {
        if (cr == CommResult.DONE_OK)
        {
            int ch = PlayerSession.selectedCharacter;
            int level = PlayerSession.currentPlayingLevel;
            int score = ScoreManager.GetLevelTotalScore();
            LegoBackEnd.GetTokenAndSaveScore(ch, level, score, onSaveScoreDone);
        }
        else if (cr == CommResult.DONE_ERROR ||
                 cr == CommResult.DONE_TIMEOUT)
        {
            GuiConnectionPopup.instance.SetContinueCB(continueFn);
            GuiConnectionPopup.instance.SetRetryCB(retrySaveGrid);
            GuiConnectionPopup.instance.showErrorPopup();
        }
        else if (cr == CommResult.DONE_NOT_LOGGED)
        {
            GuiConnectionPopup.instance.SetContinueCB(continueFn);
            GuiConnectionPopup.instance.showLoginPopup();
        }
    }

    /// <summary>
    /// Third link: on success it fetches the grid status; failures offer retrySaveScore.
    /// </summary>
    void onSaveScoreDone(CommResult cr, string msg)
    {
        if (cr == CommResult.DONE_OK)
        {
            LegoBackEnd.GetGridStatus(onGetGridStatusDone);
        }
        else if (cr == CommResult.DONE_ERROR ||
                 cr == CommResult.DONE_TIMEOUT)
        {
            GuiConnectionPopup.instance.SetContinueCB(continueFn);
            GuiConnectionPopup.instance.SetRetryCB(retrySaveScore);
            GuiConnectionPopup.instance.showErrorPopup();
        }
        else if (cr == CommResult.DONE_NOT_LOGGED)
        {
            GuiConnectionPopup.instance.SetContinueCB(continueFn);
            GuiConnectionPopup.instance.showLoginPopup();
        }
    }

    /// <summary>
    /// Last link: success reveals the Next button and closes the sending popup.
    /// </summary>
    void onGetGridStatusDone(CommResult cr, string msg)
    {
        if (cr == CommResult.DONE_OK)
        {
            Debug.Log ("Get Grid Status Done!");
            NextButton.visible = true;
            GuiConnectionPopup.instance.hideSendingPopup();
        }
        else if (cr == CommResult.DONE_ERROR ||
                 cr == CommResult.DONE_TIMEOUT)
        {
            GuiConnectionPopup.instance.SetContinueCB(continueFn);
            GuiConnectionPopup.instance.SetRetryCB(retryGetGridStatus);
            GuiConnectionPopup.instance.showErrorPopup();
        }
        else if (cr == CommResult.DONE_NOT_LOGGED)
        {
            GuiConnectionPopup.instance.SetContinueCB(continueFn);
            GuiConnectionPopup.instance.showLoginPopup();
        }
    }

    /// <summary>
    /// Each retry hides the error popup, checks login again and repeats only its own failed step,
    /// so earlier successful requests are not sent again.
    /// </summary>
    void retrySave()
    {
        GuiConnectionPopup.instance.hidePopup();
        if (_be != null && _be.IsLoggedIn)
        {
            GuiConnectionPopup.instance.showSendingPopup();
            _be.Save(PlayerSession.GetXMLState(), OnSaveDone);
        }
    }

    void retrySaveGrid()
    {
        GuiConnectionPopup.instance.hidePopup();
        if (_be != null && _be.IsLoggedIn)
        {
            GuiConnectionPopup.instance.showSendingPopup();

            int level = PlayerSession.currentPlayingLevel;
            Team team = PlayerSession.characterPrg[PlayerSession.selectedCharacter].GetTeam();
            int score = ScoreManager.GetLevelTotalScore();

            Grid.Save(level, team, score, OnGridSaveDone);
        }
    }

    void retrySaveScore()
    {
        GuiConnectionPopup.instance.hidePopup();
        if (_be != null && _be.IsLoggedIn)
        {
            GuiConnectionPopup.instance.showSendingPopup();

            int ch = PlayerSession.selectedCharacter;
            int level = PlayerSession.currentPlayingLevel;
            int score = ScoreManager.GetLevelTotalScore();
            LegoBackEnd.GetTokenAndSaveScore(ch, level, score, onSaveScoreDone);
        }
    }

    void retryGetGridStatus()
    {
        GuiConnectionPopup.instance.hidePopup();
        if (_be != null && _be.IsLoggedIn)
        {
            GuiConnectionPopup.instance.showSendingPopup();
            LegoBackEnd.GetGridStatus(onGetGridStatusDone);
        }
    }

    /// <summary>
    /// Lets the player leave without finishing the save chain by showing the Next button.
    /// </summary>
    void continueFn()
    {
        GuiConnectionPopup.instance.hidePopup();
        NextButton.visible = true;
    }

    /// <summary>
    /// Over and out events only animate. MouseUp on the first page moves to the unlock page when
    /// there is at least one unlock, or otherwise leaves the screen; on the unlock page MouseUp
    /// always leaves.
    /// </summary>
    void nextButtonHandle(object sender, MouseEventArgs args)
    {
        switch(args.Type)
        {
            case MouseInteraction.MouseOver:
            case MouseInteraction.DragOver:
                NextButton.playOverAnim();
                break;
            case MouseInteraction.MouseOut:
            case MouseInteraction.DragOut:
                NextButton.playOutAnim();
                break;
            case MouseInteraction.MouseUp:
                NextButton.playOutAnim();
                if(inFirstScreen)
                {
                    if(unlocksNum > 0)
                    {
                        // Disabled during the 0.5 s swap so a second click cannot start hideScreen
                        // mid-transition; showNextScreen enables it again.
                        NextButton.MouseEnabled = false;
                        hideScorePanel();
                        Invoke("showNextScreen", 0.5f);
                    } else
                    {
                        hideScreen();
                    }
                } else
                {
                    hideScreen();
                }
                break;
        }
    }

    //this functions causes the screen animatedly appear
    public void showScreen()
    {
        reset();
        BlackScreenAnimAlpha.goToColor(BlackScreen.name);
        Invoke("showScorePanel", 1f);
    }

    void showScorePanel()
    {
        // Camera.current is only set while a camera is rendering, so the sounds play at the main
        // camera.
        SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_MISSION_1);
        ScorePanelAnim.intermitenceIn(ScorePanelAnim.name);
        showNextButton();
        Invoke("showLifeAim", 0.75f);
    }

    void showLifeAim() { SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_MISSION_2_LIFE); LifeScore.playAnimIn(); Invoke("showCrystalsAim", aimWaitDuration); }
    void showCrystalsAim() { CrystalScore.playAnimIn(); Invoke("showTimeAim", aimWaitDuration); }
    void showTimeAim() { SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_MISSION_1);TimeScore.playAnimIn(); Invoke("showSecondLine", 0.75f); }

    void showSecondLine()
    {
        SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_MISSION_1);
        SecondLineAnim.intermitenceIn(SecondLineAnim.name);
        Invoke("showLevelScore", 0.75f);
    }

    void showLevelScore()
    {
        SoundManager.PlaySound(Camera.main.transform.position, SndId.SND_MISSION_3_TOTAL);
        TotalScoreAnim.intermitenceIn(TotalScoreAnim.name);
        if(PlayerSession.IsThereANewHighscore())
        {
            Invoke("showNewHighscore", 0.5f);
        }
    }

    void showNewHighscore()
    {
        NewHighscoreAnim.intermitenceIn(NewHighscoreMsg.name);
    }

    void showNextButton()
    {
        NextButtonAnim.intermitenceIn(NextButtonAnim.name);
    }

    /// <summary>
    /// CancelInvoke drops any reveal steps still pending, so pressing Next early does not let them
    /// play on the hidden panel.
    /// </summary>
    void hideScorePanel()
    {
        CancelInvoke();
        ScorePanelAnim.intermitenceOut(ScorePanelAnim.name);
    }

    /// <summary>
    /// Runs 0.5 s after hideScorePanel, and the unlock panels start appearing 0.5 s after the
    /// upgrades panel begins.
    /// </summary>
    void showNextScreen()
    {
        inFirstScreen = false;
        NextButton.MouseEnabled = true;
        UpgradesPanelAnim.intermitenceIn(UpgradesPanelAnim.name);
        Invoke("showUnlocks", 0.5f);
    }

    //this function causes the screen to vanish animatedly
    public void hideScreen()
    {
        CancelInvoke();
        BlackScreenAnimAlpha.comeFromColor(BlackScreen.name);
        Invoke("onScreenHidden", BlackScreenAnimAlpha.animDurationFrom);
    }
    
    void onScreenHidden()
    {
        SoundManager.FadeOutMusic(2f, OnFadeOutMusic);
    }

    void OnFadeOutMusic()
    {
        SceneMasterFG.LoadLobby();
    }
}
