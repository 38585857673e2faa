/*
 * Submits one score to the top list for a stage and difficulty and reports success when the reply
 * echoes savescoretotoplist. SaveScore registers the callback and posts the request, and the base
 * Update calls CommandEnd once the exchange finishes.
 */
using UnityEngine;
using System;
using System.Xml.Schema;

//------------------------------------------------------------------------------

public class LegoBackEndSaveHighScore : LegoBackEndCommand {
	

	//--------------------------------------------------------------------------

	public LegoBackEndSaveHighScore() {

		_cmdNiceName = "saveHighScore";
	}

	//--------------------------------------------------------------------------

	public void SaveScore(string token, string username, int charNum, int lvlNum, int score, LegoBackEndCallbackStr cbFn){

		_onCommandDone += cbFn;
		_status = CommResult.IN_PROGRESS;

		SaveScoreStart(token, username, charNum, lvlNum, score);
	}


	//--------------------------------------------------------------------------

	private void SaveScoreStart(string token, string username, int charNum, int lvlNum, int score) {

		// Arguments are placed by index, not in parameter order: lvlNum fills stage and charNum
		// fills difficulty, the same mapping LegoBackEndGetHighScore uses for its filters.
		string data = string.Format("<root method=\"savescoretotoplist\"><token>{0}</token><username>{1}</username><stage>{2}</stage><difficulty>{3}</difficulty><data><score>{4}</score></data></root>", token, username, lvlNum, charNum, score);

		string encryptedData = LegoEncryptionSystem.Encrypt(data);
		
		_sendStartTime = Time.realtimeSinceStartup;

		Debug.Log(string.Format("<savescoretotoplist send> stage: {0} difficulty: {1} score: {2}", lvlNum, charNum, score));
        LegoBackEndHttpUtil.PostMethod(encryptedData, 39);
	}


	//--------------------------------------------------------------------------

	protected override bool CommandEnd(out string msg) {
		// msg stays empty on every path, so the callback never receives the server text and any
		// failure is DONE_ERROR.
		msg = string.Empty;

		string response = LegoBackEndHttpUtil.GetData();

		if (response == string.Empty) {
			msg = "";
			return false;
		}

		string first = LegoBackEndResponseParser.ParseFirstResponse(response);

		string responseDecrypted = LegoEncryptionSystem.Decrypt(first);
		

		Debug.Log(string.Format("SaveScore response: {0}", responseDecrypted));

		// Only the method echo is checked; a status or errormessage element inside the reply does
		// not change the result.
		if (responseDecrypted.IndexOf("method=\"savescoretotoplist\"") != -1) {

			return true;

		}

		// response could look something like this:
		// <?xml version="1.0" encoding="ISO-8859-1"?><root method="savescoretotoplist"><status>1</status><errormessage></errormessage></root>

		return false;
	}
	

	//--------------------------------------------------------------------------

}
