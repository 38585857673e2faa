/*
 * Asks the server for the saved state of a user and token and hands the text inside the data tags
 * of the reply to the callback. GetState registers the callback and posts the request. The base
 * Update calls CommandEnd once the exchange finishes, and CommandEnd accepts the reply only if it
 * echoes the getstate method.
 */
using UnityEngine;
using System;
using System.Xml.Schema;


//------------------------------------------------------------------------------

public class LegoBackEndGetState : LegoBackEndCommand {

	//--------------------------------------------------------------------------

	public LegoBackEndGetState()
	{

		_cmdNiceName = "getState";
	}

	//--------------------------------------------------------------------------

	public void GetState(string token, string username, LegoBackEndCallbackStr cbFn) {

		_onCommandDone += cbFn;
		_status = CommResult.IN_PROGRESS;

		GetStateStart(token, username);
	}

	//--------------------------------------------------------------------------

	private void GetStateStart(string token, string username) {

		string data = string.Format("<root method=\"getstate\"><token>{0}</token><username>{1}</username></root>", token, username);

		string encryptedData = LegoEncryptionSystem.Encrypt(data);
		
		_sendStartTime = Time.realtimeSinceStartup;

		Debug.Log(string.Format("<getstate send>"));

		LegoBackEndHttpUtil.PostMethod(encryptedData, 39);
	}

	//--------------------------------------------------------------------------

	protected override bool CommandEnd(out string msg) {
		string response = LegoBackEndHttpUtil.GetData();

		if (response == string.Empty) {
			msg = "";
			return false;
		}
		
		string first = LegoBackEndResponseParser.ParseFirstResponse(response);
		
		string responseDecrypted = LegoEncryptionSystem.Decrypt(first);

		msg = responseDecrypted;
		
		if (responseDecrypted.IndexOf("method=\"getstate\"") != -1) {

			// On success msg is what parseGetState extracts, which is null when the reply has no
			// data section.
			msg = parseGetState(responseDecrypted);
			
			return true;
		} else {
			msg = responseDecrypted;
			return false;
		}
	}

	private string parseGetState(string response) {
		string _dataStart = "<data>";
		string _dataEnd = "</data>";
		string[] ret = response.Split(
				new string[] {_dataStart, _dataEnd }, 
				System.StringSplitOptions.None);
			// Example: a reply of root, data, "abc" and the closing tags splits into three pieces,
			// and ret[1] is "abc"; only the text up to the next data tag is returned.
			if (ret.Length>1) {
				return ret[1];
			} 
		return null;
	}

}
