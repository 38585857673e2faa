/*
 * Sends one score to the server's level grid and reads the answer. SetGrid marks the command in
 * progress, then posts a setgrid request through LegoBackEndHttpUtil. The request holds the token,
 * username, stage, team and score, Base64-encoded by LegoEncryptionSystem. CommandEnd then unwraps
 * the first XML element of the reply, decodes it, and reports success when the text names the same
 * method.
 */
using UnityEngine;
using System;
using System.Xml.Schema;

//------------------------------------------------------------------------------

public class LegoBackEndSetGrid : LegoBackEndCommand {
	

	//--------------------------------------------------------------------------

	public LegoBackEndSetGrid() {

		_cmdNiceName = "setGrid";
	}

	//--------------------------------------------------------------------------

	/// <summary>
	/// Adds score to team on the grid square of level lvlNum; team is the server's team id, 1 for
	/// the light side and 2 for the dark side.
	/// </summary>
	public void SetGrid(string token, string username, int lvlNum, int team, int score, LegoBackEndCallbackStr cbFn){

		_onCommandDone += cbFn;
		// Set before posting, so LegoBackEnd.Update keeps this command in flight until its status
		// changes.
		_status = CommResult.IN_PROGRESS;

		SetGridStart(token, username, lvlNum, team, score);
	}

	//--------------------------------------------------------------------------

	private void SetGridStart(string token, string username, int lvlNum, int team, int score) {

		string data = string.Format("<root method=\"setgrid\"><token>{0}</token><username>{1}</username><stage>{2}</stage><team>{3}</team><score>{4}</score></root>", token, username, lvlNum, team, score);

		string encryptedData = LegoEncryptionSystem.Encrypt(data);
		
		_sendStartTime = Time.realtimeSinceStartup;

		Debug.Log(string.Format("<setgrid send> stage: {0} team: {1} score: {2}", lvlNum, team, score));
        // IsDone reports a time-out after 39 real seconds without a reply.
        LegoBackEndHttpUtil.PostMethod(encryptedData, 39);
	}

	//--------------------------------------------------------------------------

	protected override bool CommandEnd(out string msg) {
		msg = string.Empty;

		string response = LegoBackEndHttpUtil.GetData();

		// With no reply text, this is a failure with an empty message.
		if (response == string.Empty) {
			return false;
		}

		string first = LegoBackEndResponseParser.ParseFirstResponse(response);

		string responseDecrypted = LegoEncryptionSystem.Decrypt(first);

		Debug.Log(string.Format("SetGrid response: {0}", responseDecrypted));

		// Like the other commands, success is judged by the method name alone.
		if (responseDecrypted.IndexOf("method=\"setgrid\"") != -1) {
			return true;
		}

		// Any other decoded reply goes back to the caller as the message.
		msg = responseDecrypted;
		return false;
	}

	//--------------------------------------------------------------------------

}
