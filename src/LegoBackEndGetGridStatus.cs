/*
 * Requests the grid balance sheet and turns the reply into per-level light and dark points,
 * grid-wide totals and remaining time. GetStatus registers the callback, marks the command in
 * progress and posts the request. The base Update later calls CommandEnd, which reads the reply
 * and parses it only if it echoes the getbalancesheet method. Per-level values stay in _gridLevels
 * for GetGridLevelPoints, while totals and time are pushed straight into Grid.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Schema;
using System.IO;

//------------------------------------------------------------------------------

public class LegoBackEndGetGridStatus : LegoBackEndCommand {

	//--------------------------------------------------------------------------
	// _gridLevels if 15 positions, one for each grid level
	// index is same as level number
	// _gridLevels[1] is grid stats for level 1
	// etc.

	private GridLevelPoints[] _gridLevels;


	//--------------------------------------------------------------------------

	public LegoBackEndGetGridStatus(){

		_cmdNiceName = "getGridStatus";
	}

	//--------------------------------------------------------------------------

	public void GetStatus(LegoBackEndCallbackStr cbFn){

		// += adds to any callback still pending, so calling GetStatus again before completion
		// makes both callbacks fire.
		_onCommandDone += cbFn;
		_status = CommResult.IN_PROGRESS;

		GetGridStatusStart();
	}

	//--------------------------------------------------------------------------

	private void GetGridStatusStart() {

		string data = string.Format("<root method=\"getbalancesheet\"></root>");

		string encryptedData = LegoEncryptionSystem.Encrypt(data);
		
		_sendStartTime = Time.realtimeSinceStartup;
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

		Debug.Log(responseDecrypted);

		msg = responseDecrypted;

		// A reply without the method marker returns false with the decrypted text as msg, which
		// the base maps to DONE_ERROR unless that text is exactly NOT_LOGGED_IN.
		if (responseDecrypted.IndexOf("method=\"getbalancesheet\"") != -1) {
			ParseGridStatus(responseDecrypted);

			return true;
		} else {
			msg = responseDecrypted;
			return false;
		}
	}

	//--------------------------------------------------------------------------

	public GridLevelPoints[] GetGridLevelPoints() {
		return _gridLevels;
	}

	//--------------------------------------------------------------------------

	private void ParseGridStatus(string response) {

		// Init array
		_gridLevels = new GridLevelPoints[15];
		for (int i=0; i<_gridLevels.Length; i++) {
			_gridLevels[i] = new GridLevelPoints();
		}
		TextReader tr = new StringReader(response);
		XmlTextReader reader = new XmlTextReader(tr);
		// Team and stage carry over between elements, so each Score is credited to the most recent
		// Team_Id and Stage_Id read before it; both start at 0.
		int stageId = 0;
		int teamId = 0;

		while (reader.Read()) {
			switch (reader.NodeType)
			{
			case XmlNodeType.Element:
				// IsInterned returns null for a name that is not in the intern pool, and null
				// matches no case, so such elements are skipped.
				switch (String.IsInterned(reader.Name))
				{
				case "Team_Id":
					{
						string theTeamId = reader.ReadString();
						// Team ids 1 to 4 become 0 to 3; any other value leaves the previous team
						// in place.
						if (theTeamId == "1") {
							teamId = 0;
						} else if (theTeamId == "2") {
							teamId = 1;
						} else if (theTeamId == "3") {
							teamId = 2;
						} else if (theTeamId == "4") {
							teamId = 3;
						}
						break;
					}

				case "Stage_Id":
					{
						stageId = Convert.ToInt32(reader.ReadString());
						break;
					}

				case "Score":
					{

						// Example: Team_Id 1, Stage_Id 5 and Score 1234.5 set
						// _gridLevels[5].lightSide to 1234.5; with Team_Id 3 the same score goes
						// to Grid.SetTotalLightSide and the stage is ignored.
						if (teamId == 0) {
							double lightPoints = Convert.ToDouble(reader.ReadString());

							if (stageId >= 0 && stageId <= 14) {
								_gridLevels[stageId].lightSide = lightPoints;
							}

						} else if (teamId == 1) {
							double darkPoints = Convert.ToDouble(reader.ReadString());

							if (stageId >= 0 && stageId <= 14) {
								_gridLevels[stageId].darkSide = darkPoints;
							}

						} else if (teamId == 2) {
							double lightPoints = Convert.ToDouble(reader.ReadString());
							Grid.SetTotalLightSide(lightPoints);
						} else if (teamId == 3) {
							double darkPoints = Convert.ToDouble(reader.ReadString());
							Grid.SetTotalDarkSide(darkPoints);
						}

						break;
					}

				case "timeleft":
					{
						if (reader.HasAttributes) { // If attributes exist
							for (int i = 0; i < reader.AttributeCount; i++) { // Loop through the attributes
								reader.MoveToAttribute(i); // Move to attribute by number
								if (String.Compare(reader.Name, "totalseconds", true) == 0) {
									// Only the part before the first dot is used, so totalseconds
									// "3600.75" sets 3600 seconds left.
									string[] retValues = reader.Value.Split('.');
									if (retValues!=null && retValues.Length >= 0) {
										Grid.SetLeftTimeInSecs(Convert.ToInt32(retValues[0]));
									} else {
										Grid.SetLeftTimeInSecs((int)Convert.ToSingle(reader.Value));
									}
								}
							}
						}
						break;
					}

				}
				break;
			}
		}


        reader.Close();
		tr.Close();
	}

	//--------------------------------------------------------------------------

}
