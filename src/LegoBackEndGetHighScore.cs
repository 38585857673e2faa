/*
 * Fetches a top list of player scores, optionally filtered by stage or by difficulty, and stores
 * it as an array of PlayerHighScore. LoadScore registers the callback and posts the request. When
 * the base Update sees completion, CommandEnd checks that the reply echoes
 * questformatsearchtoplist, rebuilds the array and parses only the part between the data tags.
 * GetHighscore returns that array after a successful reply.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Schema;
using System.IO;


//------------------------------------------------------------------------------

public class LegoBackEndGetHighScore : LegoBackEndCommand {
	

	//this is some kind of maximum elements which can be handled between different html calls 
	private const int MAX_ELEMENTS = 3000;
	
	//actual server uses non dynamic arrays
	//so the max amount of data which can be handled is defined here
	private const int MAX_ELEMENTS_SUMMARIZED = 50;
	
	//--------------------------------------------------------------------------

	private PlayerHighScore[] _highscore;

	//--------------------------------------------------------------------------

	public LegoBackEndGetHighScore() {
		_cmdNiceName = "getHighScore";
	}

	//--------------------------------------------------------------------------

	public void LoadScore(int charNum, int lvlNum, LegoBackEndCallbackStr cbFn){

		_onCommandDone += cbFn;
		_status = CommResult.IN_PROGRESS;

		LoadScoreStart(charNum, lvlNum);
	}

	//--------------------------------------------------------------------------

	private void LoadScoreStart(int charNum, int lvlNum) {

		string data = string.Empty;
		// -1 means no filter: both at -1 asks for the whole list, charNum -1 filters by stage
		// lvlNum, and lvlNum -1 filters by difficulty charNum.
		if ((charNum == -1) && (lvlNum == -1)) {
			data = string.Format("<root method=\"questformatsearchtoplist\"></root>");
		} else if (charNum==-1) {
			data = string.Format("<root method=\"questformatsearchtoplist\"><stage>{0}</stage></root>", lvlNum);
		} else if (lvlNum==-1) {
        	data = string.Format("<root method=\"questformatsearchtoplist\"><difficulty>{0}</difficulty></root>", charNum);
		}

        string encryptedData = LegoEncryptionSystem.Encrypt(data);
		
		Debug.Log(data);
		
		_sendStartTime = Time.realtimeSinceStartup;

		Debug.Log(string.Format("<getteamscore send> {0}", data));

        LegoBackEndHttpUtil.PostMethod(encryptedData, 39);
	}

	//--------------------------------------------------------------------------

	protected override bool CommandEnd(out string msg) {
		msg = string.Empty;

		string response = LegoBackEndHttpUtil.GetData();

		if (response == string.Empty) {
			msg = "";
			return false;
		}

		string first = LegoBackEndResponseParser.ParseFirstResponse(response);

		string responseDecrypted = LegoEncryptionSystem.Decrypt(first);

		Debug.Log(string.Format("LoadScore response: {0}", responseDecrypted));

		if (responseDecrypted.IndexOf("method=\"questformatsearchtoplist\"") != -1) {

			//create the return array of highscores
			_highscore = new PlayerHighScore[MAX_ELEMENTS];

			//initalize start values
			for (int i=0; i<MAX_ELEMENTS; i++) {
				// Every slot starts as a blank entry ranked i+1, so slots past the parsed entries
				// read as empty usernames with score 0.
				_highscore[i] = new PlayerHighScore();
				_highscore[i].position = (i+1);
				_highscore[i].username = "";
				_highscore[i].score = 0;
			}

			//bad problem server doesn't return clean xml
			//this will parse the <data>...</data> part and ignores the <teamid.../> tags
			string dataStart = "<data>";
			string dataEnd = "</data>";
			// Example: "<a/><data><scoredata .../></data>" splits into "<a/>", "<scoredata .../>"
			// and "", and ret[1] is wrapped back in data tags so the XML reader gets a single root
			// element.
			string[] ret = responseDecrypted.Split(
				new string[] {dataStart, dataEnd}, 
				System.StringSplitOptions.None);
			if (ret.Length>1) {
				ParseHighscore(string.Format("{0}{1}{2}", dataStart, ret[1], dataEnd));
			} else {
				Debug.Log("Do not parse. gettoplist returns not a valid parsing structure");
			}

			// A marked reply counts as success even when no data section was found; the array then
			// holds only blank entries.
			return true;
		}

		return false;
	}


	//--------------------------------------------------------------------------

	public PlayerHighScore[] GetHighscore() {
		return _highscore;
	}

	//--------------------------------------------------------------------------

	private void ParseHighscore(string response) {
        // Load the playerdata
		int count = 0;

		TextReader tr = new StringReader(response);
		XmlTextReader reader = new XmlTextReader(tr);

		while (reader.Read()) {
			switch (reader.NodeType)
			{
			case XmlNodeType.Element:
				switch (String.IsInterned(reader.Name))
				{
				
				case "scoredata":
				{
					// count is the zero-based slot for the next scoredata element, so the nth
					// element fills _highscore[n-1] with position n; the reply must hold at most
					// MAX_ELEMENTS entries.
					_highscore[count].position = (count+1);
					
					if (reader.HasAttributes) { // If attributes exist
						for (int i = 0; i < reader.AttributeCount; i++) { // Loop through the attributes
							reader.MoveToAttribute(i); // Move to attribute by number
							if (String.Compare(reader.Name, "user", true) == 0) {
								_highscore[count].username = reader.Value;
							} else if (String.Compare(reader.Name, "totalscore", true) == 0) {
								// Attribute names match case-insensitively; a totalscore that is
								// not an integer string makes Convert.ToInt32 throw.
								_highscore[count].score = Convert.ToInt32(reader.Value);
							}
						}
					}
					
					count++;
					break;
				}
					
				}
				break;
			}
		}
		

        reader.Close();
		tr.Close();
	}

	private void sumInfo() {

	}


}
