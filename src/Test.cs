/*
 * Drives a debug panel that starts backend requests and shows a wait screen until their callbacks
 * return. OnGUI switches on _status: in IDLE it draws buttons, and each request button moves to a
 * waiting state while the callback lambda it passes puts the status back to IDLE. Start separately
 * logs the integer part of a fixed decimal string. ParseGridStatus reads team, stage and score
 * elements from grid XML into a table of fifteen stage entries.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public class Test : MonoBehaviour {

	enum Status {
		IDLE,
		CHECK_LOG_IN,
		SAVING_DATA,
		GETTING_DATA
	}
	
	private Status _status;
	private string isLoggedIn = "Unknown";
	private string msg = "";

	void Start () {
		string xmlString = @"1299617.095625";
		
		// Keeps the text before the first dot, so 1299617.095625 gives "1299617", which converts
		// to 1299617.
		string intStr = xmlString.Split('.')[0];
		
		int result = 0;
		
		if (intStr != null && intStr.Length >= 0)
			result = System.Convert.ToInt32(intStr);
		else
			result = (int)System.Convert.ToSingle(xmlString);

		Debug.Log( result );
	}
	
	public void OnInternal (System.Object sender, int param) {
		Debug.Log(param);
	}
	
	void OnGUI () {
		
		bool timeout = false;
		
		// Draw Msg
		Rect r = new Rect(10, 240, 600, 200);
		// The message label is drawn on every GUI pass, whatever the current status.
		GUI.Label(r, string.Format("Msg: {0}", msg));
		
		switch (_status) {
		case Status.IDLE:
			
			// Draw Log In
			r = new Rect(10, 60, 160, 32);
			if (GUI.Button(r, "Check Log In")) {
				// The callback lambda first passes the result to OnGetURLsDone, then resets
				// _status to IDLE so the buttons are drawn again.
				LegoBackEnd.GetURLs((cr, m) => { OnGetURLsDone(cr, m); _status = Status.IDLE; });
				// Shows the waiting screen until that callback runs.
				_status = Status.CHECK_LOG_IN;
			}
			r = new Rect(180, 60, 160, 32);
			GUI.Label(r, string.Format("Logged In: {0}", isLoggedIn));
			
			// Draw Get Grid
			r = new Rect(10, 92, 160, 32);
			if (GUI.Button(r, "Get Grid")) {
				// The grid request uses the same CHECK_LOG_IN waiting screen, and its callback
				// also restores IDLE.
				LegoBackEnd.GetGridStatus( (cr, m) => { OnGetGridStatusDone(cr, m); _status = Status.IDLE; } );
				_status = Status.CHECK_LOG_IN;
			}
			
			// Draw Set Grid
			r = new Rect(10, 124, 160, 32);
			if (GUI.Button(r, "Set Player Session")) {
				// Only switches to the SAVING_DATA waiting screen; this button starts no backend
				// call.
				_status = Status.SAVING_DATA;
			}
			
			break;
		
		// Each waiting state draws a full-width Wait label in place of the buttons.
		case Status.CHECK_LOG_IN:
			
			r = new Rect(10, 60, Screen.width, 32);
			GUI.Label(r, "Wait");
			if (timeout) {
				isLoggedIn = "Timeout";
				_status = Status.IDLE;
			}
			
			break;
		
		case Status.SAVING_DATA:

			r = new Rect(10, 60, Screen.width, 32);
			GUI.Label(r, "Wait");
			if (timeout) {
				isLoggedIn = "Timeout";
				_status = Status.IDLE;
			}
			
			break;
			
		case Status.GETTING_DATA:

			r = new Rect(10, 60, Screen.width, 32);
			GUI.Label(r, "Wait");
			if (timeout) {
				isLoggedIn = "Timeout";
				_status = Status.IDLE;
			}
			
			break;
			

		}
	}
	
	void Update () {
	
	}
	
	static void  OnGetGridStatusDone( CommResult cr, string msg ) {
		
	}
	
	static void OnGetURLsDone (CommResult cr, string msg) {
		Debug.Log("OnGetURLsDone");
	}
	
	static void OnSaveScoreDone (CommResult cr) {
		Debug.Log(string.Format("OnSaveScoreDone: {0}", cr));
	}
	
	static void OnLoadScoreDone (CommResult cr) {
		Debug.Log(string.Format("OnLoadScoreDone: {0}", cr));
	}
	
	static void OnSetGridDone (CommResult cr) {
		Debug.Log(string.Format("OnSetGridDone: {0}", cr));
	}
	
	static void onResetGridDone (CommResult cr, string msg) {
		Debug.Log(string.Format("onResetGridDone: {0}", cr));
	}
	
	/// <summary>
	/// Parses the xml grid status to get the score for each team
	/// </summary>
	/// <param name='response'>
	/// Response.
	/// </param>
	void ParseGridStatus( string response ) {
		
		// we need an array of 15 elements
		GridLevelPoints[] gridLevel = new GridLevelPoints[15];
		// Fills every slot, so Score elements can write to any stage without null checks.
		for( int i=0; i<gridLevel.Length; ++i )
			gridLevel[i] = new GridLevelPoints();
		
		TextReader reader = new StringReader( response );
		XmlTextReader xmlStatus = new XmlTextReader( reader );
		// A null resolver stops the reader from fetching external resources such as DTDs.
		xmlStatus.XmlResolver = null;
		
		int stageId = 0;
		int teamId = 0;		// flag to know which team we are scanning (0 light side, 1 dark side)
		while( xmlStatus.Read() ) {
			XmlNodeType nType = xmlStatus.NodeType;
			
			if( nType == XmlNodeType.Element )
			{
				// string.IsInterned returns the pooled instance, and the case literals are in the
				// pool, so matching names hit their case; any other name gives null and matches no
				// case.
				switch( string.IsInterned( xmlStatus.Name ) )
				{
				case( "Team_Id" ):
					// Team_Id 1 selects the light side (0); any other value selects the dark side
					// (1).
					string val = xmlStatus.ReadString();
					if( val == "1" ) {
						teamId = 0;
					}
					else {
						teamId = 1;
					}
					break;
				case( "Stage_Id" ):
					// Stage_Id must come before its Score and lie in 0..14, or the array index
					// throws.
					stageId = System.Convert.ToInt32( xmlStatus.ReadString() );
					break;
					
				case( "Score" ):
					// Scores go to the side chosen by the latest Team_Id. For example, Team_Id 2,
					// Stage_Id 3 and Score 40 set gridLevel[3].darkSide to 40.
					if ( teamId == 0 )
						gridLevel[stageId].lightSide = System.Convert.ToInt32( xmlStatus.ReadString() );
					else
						gridLevel[stageId].darkSide = System.Convert.ToInt32( xmlStatus.ReadString() );
						
					break;
						
				}
				
			}			
		}
		
		xmlStatus.Close();
		reader.Close();
	}
	
}
