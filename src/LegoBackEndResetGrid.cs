/*
 * Sends a resetgrid request and reports only whether the server echoed that method. ResetGrid
 * registers the callback and posts the request, and the base Update calls CommandEnd when the
 * exchange is done.
 */
using UnityEngine;
using System;
using System.Xml.Schema;

//------------------------------------------------------------------------------

public class LegoBackEndResetGrid : LegoBackEndCommand {
	

	//--------------------------------------------------------------------------

	public LegoBackEndResetGrid(){
		_cmdNiceName = "resetGrid";
	}

	//--------------------------------------------------------------------------

	public void ResetGrid(LegoBackEndCallbackStr cbFn) {

		_onCommandDone += cbFn;
		_status = CommResult.IN_PROGRESS;

		ResetGridStart();
	}

	//--------------------------------------------------------------------------

	private void ResetGridStart() {
        string data = string.Format("<root method=\"resetgrid\"></root>");

        string encryptedData = LegoEncryptionSystem.Encrypt(data);

        _sendStartTime = Time.realtimeSinceStartup;

        Debug.Log(string.Format("<resetgrid send> {0}", data));

        LegoBackEndHttpUtil.PostMethod(encryptedData, 39);
	}

	//--------------------------------------------------------------------------

	protected override bool CommandEnd(out string msg) {
		string response = LegoBackEndHttpUtil.GetData();

		// An empty reply yields false with an empty msg, which the base reports as DONE_ERROR.
		if (response == string.Empty) {
			msg = "";
			return false;
		}

		string first = LegoBackEndResponseParser.ParseFirstResponse(response);

		string responseDecrypted = LegoEncryptionSystem.Decrypt(first);
		// msg carries the decrypted reply on both paths, so the callback sees the server's text
		// whether or not the reset was acknowledged.
		msg = responseDecrypted;
		
		if (responseDecrypted.IndexOf("method=\"resetgrid\"") != -1) {
			return true;
		} else {
			msg = responseDecrypted;
			return false;
		}
	}

	//--------------------------------------------------------------------------

}
