/*
 * Drives a paged leaderboard: a dropdown picks which board to query, page buttons pick which slice
 * of the results to show, and a fixed set of score rows shows them. loadLeaderboard hides the
 * rows, raises queryInProgress, shows the loading indicator, marks the page button and starts a
 * LeaderBoard query. Update polls IsQueryDone every frame; once it is done, Update fills the rows
 * from the current page window and shows them. queryInProgress also blocks the dropdown while
 * loading. sideColor, chosen by setTeamColor, colors the row text and the current page button.
 */
using UnityEngine;
using System;

public class GuiLeaderboardManager : MonoBehaviour
{
	public static GuiLeaderboardManager instance;
	
	public GuiDropDown LBDropDown;
	public GuiObject Loading;
	public GuiObject pageButtonsGO;
	
	public Color republicColor;
	public Color separatistColor;
	
	public Color yellowColor;
	
	private Color sideColor;

	private bool queryInProgress = false;
	
	private int page;
	private int pageLen;
	
	private GuiLabel[] PageButtons;
	private GuiLeaderboardScore[] Scores;
	
	void Awake()
	{
		// The static loadLeaderboard overloads work through this instance, so Awake must have run
		// before they are called.
		instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		LBDropDown.MouseEvent += new MouseEventHandler(LBDropDownHandle);

		// a) get all the score rows of the GO
		Component[] temp = gameObject.GetComponentsInChildren(typeof(GuiLeaderboardScore));
		Scores = new GuiLeaderboardScore[temp.Length];
		
		int len = temp.Length;
		int pos;
		for(int i=0; i < len; i++)
		{
			// Rows are placed by the number that follows the first five characters of their names,
			// minus one. Names must run from 1 to the row count with no gaps or repeats, or an
			// index falls out of range or a slot stays null.
			pos = Convert.ToInt32(temp[i].name.Substring(5)) - 1;			
			Scores[pos] = temp[i] as GuiLeaderboardScore;
		}
		// A page holds exactly as many results as there are rows.
		pageLen = Scores.Length;

		// b) get all the page buttons
		temp = pageButtonsGO.GetComponentsInChildren(typeof(GuiLabel));
		PageButtons = new GuiLabel[temp.Length];
		
		int tmpLen = temp.Length;
		for(int i=0; i < tmpLen; i++)
		{
			// Page buttons use the number after a one-character prefix, so button 1 sits at index
			// 0, which is also the page number passed to goToPage.
			int pos2 = Convert.ToInt32(temp[i].name.Substring(1)) - 1;
			PageButtons[pos2] = temp[i] as GuiLabel;
			PageButtons[pos2].MouseEvent += new MouseEventHandler(pageButtonHandle);
		}
	}
	
	public void reset()
	{
		// Restores the default view: board 1 at page 0, with the dropdown titled 1 and closed.
		loadLeaderboard(1);
		
		LBDropDown.setTitle(1);
		LBDropDown.closeMenu();
	}
	
	void LBDropDownHandle(System.Object sender, MouseEventArgs args)
	{
		switch(args.Type)
		{
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver:
				// Hover feedback is suppressed while a query is loading.
				if(LBDropDown.MouseEnabled && !queryInProgress)
				{
					LBDropDown.toogleOver();
				}
				break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:
				if(LBDropDown.MouseEnabled && !queryInProgress)
				{
					LBDropDown.toogleOut();
				}
				break;		
			case MouseInteraction.MouseUp:
				if(!queryInProgress)
				{
					LBDropDown.toogleOut();
					// The rows are hidden while the menu is open and shown again when it closes.
					if(LBDropDown.opened)
					{
						LBDropDown.closeMenu();
						scoresVisible(true);
					}
					else
					{
						LBDropDown.openMenu();
						scoresVisible(false);
					}
				}
				break;
		}		
	}
	
	public static void loadLeaderboard(int id)
	{
		loadLeaderboard(id, 0);
	}
	
	public static void loadLeaderboard(int id, int page)
	{
		// query!
		instance.scoresVisible(false);
		
		// The flag and the page are set before the query starts, so Update reads the right window
		// once the query is done.
		instance.queryInProgress = true;
		instance.Loading.visible = true;
		
		instance.goToPage(page);
		
		// Id 1 is the general board and ids 2–5 are characters 0–3. Ids 6–20 are levels 1–15; for
		// example, id 6 gives level 1 and id 20 gives level 15. Any other id starts no query.
		switch(id)
		{
			case 1:
				LeaderBoard.QueryGeneralHighScore();
				break;
			case 2:
				LeaderBoard.QueryHighScoreByCharacter(0);
				break;
			case 3:
				LeaderBoard.QueryHighScoreByCharacter(1);
				break;
			case 4:
				LeaderBoard.QueryHighScoreByCharacter(2);
				break;
			case 5:
				LeaderBoard.QueryHighScoreByCharacter(3);
				break;
			case 6: case 7: case 8: case 9: case 10: 
			case 11: case 12: case 13: case 14: case 15: 
			case 16: case 17: case 18: case 19: case 20:
				LeaderBoard.QueryHighScoreByLevel(id - 5);
				break;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(queryInProgress)
		{
			if(LeaderBoard.IsQueryDone())
			{
				queryInProgress = false;
				
				Loading.visible = false;
				
				PlayerHighScore phs;
				
				int pos = 0;
				// Copies the result window for the current page. With pageLen 10 and page 2,
				// results 20–29 fill rows 0–9.
				for(int i=(page*pageLen); i < (page*pageLen + pageLen); i++)
				{				
					phs = LeaderBoard.GetHighScore(i);
					
 					Scores[pos].position.text = phs.position.ToString();
 					Scores[pos].username.text = phs.username;
 					Scores[pos].score.text = phs.score.ToString();

 					// First place is drawn all white. For every other row only the position stays
 					// white, and the name and score take the side color.
 					if(phs.position == 1)
					{
						Scores[pos].position.color = Color.white;
						Scores[pos].username.color = Color.white;
						Scores[pos].score.color = Color.white;
					}
					else
					{
						Scores[pos].position.color = Color.white;
						Scores[pos].username.color = sideColor;
						Scores[pos].score.color = sideColor;
					}
 					
 					pos++;
				}
				
				scoresVisible(true);
			}
		}
		
		
	}
	
	private void scoresVisible(bool visible)
	{
		int len = Scores.Length;
		for(int i=0; i < len; i++)
		{
			Scores[i].visible = visible;
		}
	}
	
	void setTeamColor(Team team)
	{
		if(team == Team.SEPARATIST)
		{
			sideColor = separatistColor;
		}
		else
		{
			sideColor = republicColor;
		}
	}
	
	/// <summary>
	/// Re-enables every button in yellow, then disables the chosen one and paints it in the side
	/// color, so the current page can't be clicked again. num must be a valid index into
	/// PageButtons.
	/// </summary>
	void goToPage(int num)
	{
		page = num;
		
		int len = PageButtons.Length;
		for(int i=0; i < len; i++)
		{
			PageButtons[i].MouseEnabled = true;
			PageButtons[i].color = yellowColor;
		}
		
		PageButtons[num].MouseEnabled = false;
		PageButtons[num].color = sideColor;
	}
	
	void pageButtonHandle(System.Object sender, MouseEventArgs args)
	{
		GuiLabel obj = (GuiLabel)sender;
		
		// Finds the button with the same name rule as in Start.
		int pos2 = Convert.ToInt32(obj.name.Substring(1)) - 1;
		
		switch(args.Type)
		{
			case MouseInteraction.MouseOver:
			case MouseInteraction.DragOver:
				// The current page button is disabled, so it keeps its side color when hovered.
				if(PageButtons[pos2].MouseEnabled)
				{
					PageButtons[pos2].color = Color.white;
				}
				break;
			case MouseInteraction.MouseOut:
			case MouseInteraction.DragOut:
				if(PageButtons[pos2].MouseEnabled)
				{
					PageButtons[pos2].color = yellowColor;
				}
				break;
			case MouseInteraction.MouseUp:
				// This issues no new query. It raises the flag and moves the page, so Update
				// refills the rows from the new window once IsQueryDone reports true.
				queryInProgress = true;
				instance.goToPage(pos2);
				if(LBDropDown.opened)
				{
					LBDropDown.closeMenu();
				}
				break;
		}
	}
	
}
