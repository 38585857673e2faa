/*
 * Loads and saves player progress, either through the LegoBackEnd service or, when the backend is
 * switched off, through PlayerPrefs under the "PlayerSession" key. Load and Save record a retry
 * count and which operation ran, then start a request. OnLoadDone or OnSaveDone handles the
 * result; on error or timeout with retries left, they arm a flag that Update turns into a repeat
 * call five seconds later. Completion callbacks are queued on two events, which are fired and then
 * set to null once a final result arrives. A successful load also waits for Grid.Load before its
 * callbacks run, and callers can poll GetCommandResult, which reads IN_PROGRESS while a request or
 * retry is pending.
 */
using UnityEngine;

public class BackEnd : MonoBehaviour {
	private const int MAX_TIMEOUT_RETRIES = 5;
	private const int MAX_KEEPTRYING_LOGING_RETRIES = 10;
	
	// should be in gvars
	private bool	_useBackEnd			= true;
	
	/// <summary>
	/// Status text set at each stage of a load or save.
	/// </summary>
	private string	_msg				= "";
	private string	_lastShowsMsg		= "";
	/// <summary>
	/// Last XML passed to Save, kept so that a delayed retry resends the same data.
	/// </summary>
	private string	_xmlData;
	
	private float	_startShowLabelTime;
	
	/// <summary>
	/// Starts true only when the backend is off (see Awake). Otherwise it becomes true after a
	/// successful load or save and false on DONE_NOT_LOGGED, and Save will not contact the backend
	/// while it is false.
	/// </summary>
	private bool 	isLoggedIn;
	
	/// <summary>
	/// Retries left for the current operation; each delayed retry passes one less, and at zero an
	/// error or timeout is final.
	/// </summary>
	private int		_retries;
	/// <summary>
	/// Tells Update whether the pending retry repeats Save (true) or Load (false).
	/// </summary>
	private bool	_retryIsSave;

	// Comm support
	private CommResult		commResult;
	
	public bool IsLoggedIn
	{
		get {return isLoggedIn;}
	}
	
	/// <summary>
	/// Cleared by ContinueWithoutSaving and set back to true only in Start.
	/// </summary>
	private bool	persistInformation;
	
	/// <summary>
	/// Set by a failed result that still has retries left; Update clears it and reissues the
	/// operation once the delay has passed.
	/// </summary>
	private bool	_tryLogInOnceAgain;
	private float	_tryLogInOnceAgainStartTime;
		
	/// <summary>
	/// Callbacks for the running load. Load adds to it with +=, so several callers can wait on one
	/// request; it is set to null after it fires.
	/// </summary>
	private event LegoBackEndCallbackStr _onGetStateDone;
	private event LegoBackEndCallbackStr _onSaveStateDone;
	
	void Awake() 
	{
		// With the backend off there is nothing to log in to, so the player counts as logged in
		// from the start.
		isLoggedIn = _useBackEnd == false;
	}
	
	void Start () 
	{
		// Resets the session before any load can fill it.
		PlayerSession.Clear();
		
		persistInformation = true;
		commResult = CommResult.DONE_OK;
	}
	
	void OnGUI()
	{
	}
		
	void Update()
	{
		if (_useBackEnd)
		{
			LegoBackEnd.Update();
		}
		
		if (_tryLogInOnceAgain)
		{
			// Real time is used so that the five-second retry delay keeps running even when
			// Time.timeScale is zero.
			if (Time.realtimeSinceStartup - _tryLogInOnceAgainStartTime > 5.0f)
			{
				_tryLogInOnceAgain = false;
				
				Debug.Log("Call Load or Save from update. retries: " + _retries);
				// A delayed retry repeats the operation that failed, Load or Save. Each pass lowers
				// the count by one, so a count of 5 allows five retries after the first failure.
				if (_retryIsSave)
				{
					Save(_retries - 1);
				}
				else
				{
					Load(_retries - 1);
				}
			}	
		}
	}
	
	
	// Load the current status (via LegoBackEnd)
	public void Load(LegoBackEndCallbackStr cbFn)
	{
		// Func to be called when data is loaded + GetState
		Load(cbFn, 5);
	}		
	public void Load(LegoBackEndCallbackStr cbFn, int retries)
	{
		// Func to be called when data is loaded + GetState
		_onGetStateDone += cbFn;
		Load(retries);
	}		
	
	/// <summary>
	/// The retry count and operation kind are stored first because OnLoadDone and Update read them
	/// later.
	/// </summary>
	public void Load(int retries)
	{
		_retries = retries;
		_retryIsSave = false;
		
		if (_useBackEnd)
		{
			_msg = "Waiting for BackEnd response...";
			// IN_PROGRESS lets pollers of GetCommandResult wait until OnLoadDone stores the real
			// result.
			commResult = CommResult.IN_PROGRESS; 
			LegoBackEnd.GetTokenAndGetState(new LegoBackEndCallbackStr(this.OnLoadDone));	
		}
		else
		{
			_msg = "Using PlayerPrefs as progresion storage.";
			string s = PlayerPrefs.GetString("PlayerSession", "");
			Debug.Log("Reading: " + s);
			// An empty string means nothing was saved yet, so the session stays as Start cleared
			// it.
			if (s != "")
			{
				PlayerSession.ParseXMLData(s);
			}
		}
	}
	
	private void OnLoadDone(CommResult cr, string xmlData)
	{
		commResult = cr;
		bool reset_cmd_state = true;
		if (cr == CommResult.DONE_OK)
		{
			isLoggedIn = true;
			PlayerSession.ParseXMLData(xmlData);
			
			_msg = "BackEnd player progress was read ok. Get Grid Status";
			
			Debug.Log ("Get Grid Status");
			// The load callbacks are held back until the grid has loaded, and the early return
			// skips the final step so they do not fire twice.
			Grid.Load(new LegoBackEndCallbackStr(this.OnGridLoadedFromLoad));
			return;
		}
		else if (cr == CommResult.DONE_NOT_LOGGED)
		{
			isLoggedIn = false;
			_msg = "BackEnd player is not logged in.";
		}
		else if (cr == CommResult.DONE_ERROR)
		{
			// With retries left, the callbacks stay queued and commResult is forced back to
			// IN_PROGRESS, so callers keep waiting while Update repeats the load five seconds
			// later.
			if (_retries > 0)
			{
				_msg = "BackEnd load operation error. Retrying.";
				reset_cmd_state = false;
				_tryLogInOnceAgainStartTime = Time.realtimeSinceStartup;
				_tryLogInOnceAgain = true;
				commResult = CommResult.IN_PROGRESS;	
			}
			else
			{
				_msg = "BackEnd load operation error.";
			}
		}
		else if (cr == CommResult.DONE_TIMEOUT)
		{
			if (_retries > 0)
			{
				_msg = "BackEnd load operation timeout. Retrying.";
				reset_cmd_state = false;
				_tryLogInOnceAgainStartTime = Time.realtimeSinceStartup;
				_tryLogInOnceAgain = true;
				commResult = CommResult.IN_PROGRESS;	
			}
			else
			{
				_msg = "BackEnd load operation timeout.";
			}
		}
		
		// Reached on every final result, including one not matched above; the callbacks get the
		// backend's own result and data.
		if (reset_cmd_state)
		{
			_onGetStateDone(cr, xmlData);
			_onGetStateDone = null;
		}
	}
	
	private void OnGridLoadedFromLoad(CommResult cr, string msg)
	{
		// The grid result is not passed on: load callers see DONE_OK with an empty string once the
		// grid step ends.
		_onGetStateDone(CommResult.DONE_OK, string.Empty);
		_onGetStateDone = null;
	}

	// Save the current status (via LegoBackEnd)
	// xmlData: the XML status
	// cbFn: function to be called after the save operation is finished
	public void Save(string xmlData, LegoBackEndCallbackStr cbFn)
	{
		// Func to be called when data is saved (finished saving)
		_onSaveStateDone += cbFn;
		
		// Keep data for later resend
		_xmlData = xmlData;
		
		// Five retries by default, as in Load(cbFn).
		Save(5);
	}
	
	private void Save(string xmlData, LegoBackEndCallbackStr cbFn, int retries)
	{
		// Func to be called when data is saved (finished saving)
		_onSaveStateDone += cbFn;
		
		// Keep data for later resend
		_xmlData = xmlData;
		
		Save(retries);
	}	
	
	private void Save(int retries)
	{
		_retries = retries;
		_retryIsSave = true;
		if (_useBackEnd)
		{
			// Login is marked only by a successful load or an earlier save, so Save depends on one
			// of those having run first.
			if (IsLoggedIn)
			{
				commResult = CommResult.IN_PROGRESS;
				Debug.Log("Saving data to the backend");
				LegoBackEnd.GetTokenAndSaveState(_xmlData, new LegoBackEndCallbackStr(this.OnSaveDone));
			}
			else
			{
				Debug.Log("Not saving. Not logged in.");
				commResult = CommResult.DONE_NOT_LOGGED;
				// The not-logged-in answer is delivered at once, without any request.
				if (_onSaveStateDone != null)
				{
					_onSaveStateDone(commResult, "");
					_onSaveStateDone = null;	
				}
			}
		}
		else
		{
			Debug.Log("Saving: " + _xmlData);
			// Uses the same key that Load reads back.
			PlayerPrefs.SetString("PlayerSession", _xmlData);
		}
	}
	
	public void Cancel()
	{
		// Zero retries make the next error or timeout result final instead of scheduling another
		// attempt.
		_retries = 0;
		LegoBackEnd.Cancel();
	}
	
	// Do not save the current level results
	public void ContinueWithoutSaving()
	{
		persistInformation = false;
	}
	
	// Determines wether to save (persist) the current level results
	public bool IsPersistingData()
	{
		return persistInformation;
	}
	
	/////////////////////////////////////////////////////////////
	// Comm state/result codes
	/////////////////////////////////////////////////////////////
	public CommResult GetCommandResult()
	{
		if (_useBackEnd)
		{
			return commResult;
		}
		else
		{
			// Without the backend, each load and save finishes within the call, so pollers are
			// told DONE_OK.
			return CommResult.DONE_OK;
		}
	}
	
	private void OnSaveDone(CommResult cr, string xmlData)
	{
		commResult = cr;
		
		bool reset_cmd_state = true;
		if (cr == CommResult.DONE_OK)
		{
			// A successful save also marks the player as logged in.
			isLoggedIn = true;
			_msg = "BackEnd player progress was saved ok. Get Grid Status.";
		}
		else if (cr == CommResult.DONE_NOT_LOGGED)
		{
			isLoggedIn = false;
			_msg = "BackEnd player is not logged in.";
		}
		else if (cr == CommResult.DONE_ERROR)
		{
			// Same retry rule as OnLoadDone: the save callbacks stay queued and Update calls Save
			// again after five seconds.
			if (_retries > 0)
			{
				_msg = "BackEnd save operation error. Retrying.";
				reset_cmd_state = false;
				_tryLogInOnceAgainStartTime = Time.realtimeSinceStartup;
				_tryLogInOnceAgain = true;
				commResult = CommResult.IN_PROGRESS;	
			}
			else
			{
				_msg = "BackEnd save operation error.";
			}
		}
		else if (cr == CommResult.DONE_TIMEOUT)
		{
			if (_retries > 0)
			{
				_msg = "BackEnd save operation timeout. Retrying.";
				reset_cmd_state = false;
				_tryLogInOnceAgainStartTime = Time.realtimeSinceStartup;
				_tryLogInOnceAgain = true;
				commResult = CommResult.IN_PROGRESS;	
			}
			else
			{
				_msg = "BackEnd save operation timeout.";
			}
		}
		
		if (reset_cmd_state)
		{
			_onSaveStateDone(cr, xmlData);
			_onSaveStateDone = null;			
		} 
	}
	
	private void OnGridLoadedFromSave(CommResult cr, string msg)
	{
		_onSaveStateDone(CommResult.DONE_OK, string.Empty);
		_onSaveStateDone = null;
	}
	private void OnGridSavedFromSave(CommResult cr, string msg)
	{
		Debug.Log ("Save grid done with result: " + cr);
		// Forwards the grid save result to the save callbacks, then clears them.
		_onSaveStateDone(cr, msg);
		_onSaveStateDone = null;
	}
}
