/*
 * Requests a login URL and passes the text between the loginurl tags to the callback as msg.
 * GetURLs registers the callback and posts the request. CommandEnd runs when the base Update sees
 * that the exchange has finished, and it accepts only replies that echo the getloginurl method.
 */
using UnityEngine;
using System;
using System.Xml.Schema;

//------------------------------------------------------------------------------

public class LegoBackEndGetURLs : LegoBackEndCommand {
	

	//--------------------------------------------------------------------------

	public LegoBackEndGetURLs(){

		_cmdNiceName = "getURLs";
	}

	//--------------------------------------------------------------------------

	public void GetURLs(string username, LegoBackEndCallbackStr cbFn){

		_onCommandDone += cbFn;
		_status = CommResult.IN_PROGRESS;

		GetURLsStart(username);
	}

	//--------------------------------------------------------------------------

	private void GetURLsStart(string token) {
        string data = string.Format("<root method=\"getloginurl\"></root>", token);

        string encryptedData = LegoEncryptionSystem.Encrypt(data);

        _sendStartTime = Time.realtimeSinceStartup;

        Debug.Log(string.Format("<getloginurl send> {0}", data));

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
		
		if (responseDecrypted.IndexOf("method=\"getloginurl\"") != -1) {

			msg = parseGetURLs(responseDecrypted);
			
			return true;
		} else {
			// Otherwise msg is the whole decrypted reply, so a reply of exactly NOT_LOGGED_IN is
			// reported as DONE_NOT_LOGGED.
			msg = responseDecrypted;
			return false;
		}
	}

	private string parseGetURLs(string response) {
		string _dataStart = "<loginurl>";
		string _dataEnd = "</loginurl>";
		string[] ret = response.Split(
				new string[] {_dataStart, _dataEnd }, 
				System.StringSplitOptions.None);
			// Example: a reply holding loginurl tags around "u" gives ret[1] "u"; without a
			// loginurl tag the result is null, and the callback gets null with DONE_OK.
			if (ret.Length>1) {
				return ret[1];
			} 
		return null;
	}

	//--------------------------------------------------------------------------

}
