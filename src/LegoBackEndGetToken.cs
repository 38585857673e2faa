/*
 * Asks the server for a session token and username and exposes them in the public token and
 * username fields. GetToken registers the callback and posts the request, and CommandEnd reads the
 * reply when the base Update sees that the exchange has finished. A reply that yields no username
 * ends as NOT_LOGGED_IN, which the base maps to DONE_NOT_LOGGED instead of an error.
 */
using UnityEngine;
using System;
using System.Xml.Schema;

//------------------------------------------------------------------------------

public class LegoBackEndGetToken : LegoBackEndCommand {

	//--------------------------------------------------------------------------
	public const string NOT_LOGGED_IN = "NOT_LOGGED_IN";

	/// <summary>
	/// Filled by CommandEnd; read them only after the callback reports DONE_OK.
	/// </summary>
	public string username;
	public string token;

	//--------------------------------------------------------------------------

	public LegoBackEndGetToken()
	{

		_cmdNiceName = "getToken";
	}

	//--------------------------------------------------------------------------

	public void GetToken(LegoBackEndCallbackStr callbackFn){

		_onCommandDone += callbackFn;
		_status = CommResult.IN_PROGRESS;

		GetTokenStart();
	}

	//--------------------------------------------------------------------------

	private void GetTokenStart() {
		string data = string.Format("<root gamename=\"{0}\" method=\"gettoken\"/>", "StarwarsQuest");
		
		string encryptedData = LegoEncryptionSystem.Encrypt(data);
		
		_sendStartTime = Time.realtimeSinceStartup;

		Debug.Log(string.Format("<getToken send>"));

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

		// response could look something like this:
		// ?xml version="1.0" encoding="ISO-8859-1"?><root method="gettoken"><status>1</status><errormessage></errormessage><username>XXXXXX</username><token>XXXXXX</token></root>

		// sometimes the response is invalid, workaround here
		if ((response != "") && (response.IndexOf("method name is not valid") == -1)) {
			string first = LegoBackEndResponseParser.ParseFirstResponse(response);

			string responseDecrypted = LegoEncryptionSystem.Decrypt(first);

			if (responseDecrypted != null) {
				LegoBackEndResponseParser.ParseGetTokenResponse(responseDecrypted, out token, out username);
			} else {
				token = "ERR";
				username = "";
				Debug.Log("Invalid data from LegoBackEndHttpUtil.GetData.");
			}

		} else {
			token = "ERR";
			username = "";
			Debug.Log("Invalid data from LegoBackEndHttpUtil.GetData.");
		}

		// empty username is also returned when session is not valid
		if (username == "") {
			msg = NOT_LOGGED_IN;
			return false;
		}


		return true;

	}

}
