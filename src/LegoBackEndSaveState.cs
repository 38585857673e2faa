/*
 * Uploads a caller-supplied state string for a user and token and reports whether the reply echoes
 * the savestate method. SaveState registers the callback and posts the request, and the base
 * Update calls CommandEnd when the exchange finishes.
 */
using UnityEngine;
using System;
using System.Xml.Schema;

//------------------------------------------------------------------------------

public class LegoBackEndSaveState : LegoBackEndCommand {
	

	//--------------------------------------------------------------------------

	public LegoBackEndSaveState() {

		_cmdNiceName = "saveState";
	}

	//--------------------------------------------------------------------------

	public void SaveState(string token, string username, string data, LegoBackEndCallbackStr cbFn){

		_onCommandDone += cbFn;
		_status = CommResult.IN_PROGRESS;

		SaveStateStart(token, username, data);
	}

	//--------------------------------------------------------------------------

	public void SaveStateStart(string token, string username, string data) {

		string dataToSend = string.Format("<root method=\"savestate\"><token>{0}</token><username>{1}</username><data>{2}</data></root>", 
			token, username, data);


		string encryptedData = LegoEncryptionSystem.Encrypt(dataToSend);

		_sendStartTime = Time.realtimeSinceStartup;

		Debug.Log(string.Format("<savestate send>"));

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

		// _sendStartTime, set when the request was posted, gives the round-trip time in seconds
		// that is logged here.
		Debug.Log(string.Format("<savestate response> time: {0}", Time.realtimeSinceStartup - _sendStartTime));

		string first = LegoBackEndResponseParser.ParseFirstResponse(response);

		string responseDecrypted = LegoEncryptionSystem.Decrypt(first);

		Debug.Log(responseDecrypted);
		
		if (responseDecrypted.IndexOf("method=\"savestate\"") != -1) {

			msg = responseDecrypted;
			
			return true;
			
		}

		// response could look something like this:
		// <?xml version="1.0" encoding="ISO-8859-1"?><root method="savestate"><status>1</status><errormessage></errormessage></root>

		msg = responseDecrypted;
		// Failure also passes the decrypted reply as msg, so a reply of exactly NOT_LOGGED_IN
		// becomes DONE_NOT_LOGGED in the base Update.
		return false;
	}
	

	//--------------------------------------------------------------------------

}
