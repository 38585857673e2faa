/*
 * Base for one request/response exchange with the backend. A subclass's start method sets _status
 * to IN_PROGRESS and posts its request, and the owner then calls Update every frame until the
 * status leaves IN_PROGRESS. Update polls the static LegoBackEndHttpUtil, lets the subclass's
 * CommandEnd read and judge the reply once the exchange has finished, and fires the stored
 * callback once with the final status and message.
 */
using UnityEngine;
using System.Threading;
using System.Xml.Schema;


//------------------------------------------------------------------------------

public class LegoBackEndCommand {

	protected string _cmdNiceName;
	protected string msg;
	protected CommResult _status;
	protected bool _timeout;
	protected bool _error;
	protected float _sendStartTime;
	protected LegoBackEndCallbackStr _onCommandDone;

	//--------------------------------------------------------------------------

	public CommResult GetStatus(){
		return _status;
	}

	//--------------------------------------------------------------------------

	public virtual void Update (){
		// Any other status makes Update a no-op, so polling after completion repeats nothing.
		if ( _status == CommResult.IN_PROGRESS ){
			bool result = LegoBackEndHttpUtil.IsDone(out _timeout, out _error);
			
			// Error is checked before timeout and before completion, so a failed exchange never
			// reaches CommandEnd.
			if ( _error ){
				Debug.Log(string.Format("[BackEnd][{0}] Error: {1}", _cmdNiceName, _error));
				_status = CommResult.DONE_ERROR;

				// The callback is cleared after its one call, so later Updates cannot fire it
				// again.
				if (_onCommandDone != null){
					_onCommandDone(_status, string.Empty);
					_onCommandDone = null;
				}
			}
			else if ( _timeout ){	

				Debug.Log(string.Format("[BackEnd][{0}] Timeout: {1}", _cmdNiceName, _timeout));
				_status = CommResult.DONE_TIMEOUT;

				if (_onCommandDone != null){
					_onCommandDone(_status,string.Empty);
					_onCommandDone = null;
				}
			}
			else if ( result ){

				Debug.Log(string.Format("[BackEnd][{0}] Ok",_cmdNiceName));

				// Subclasses return false with msg "NOT_LOGGED_IN" to get DONE_NOT_LOGGED; any
				// other false result becomes DONE_ERROR.
				if ( CommandEnd(out msg) ) {
					_status = CommResult.DONE_OK;
				} else {
					if (msg == "NOT_LOGGED_IN") {
						// this is not an error
						_status = CommResult.DONE_NOT_LOGGED;
					} else {
						_status = CommResult.DONE_ERROR;
					}
				}

				if (_onCommandDone != null){
					_onCommandDone(_status, msg);
					_onCommandDone = null;
				}
			}
		}
	}

	//--------------------------------------------------------------------------

	protected virtual bool CommandEnd(out string msg){
		msg = string.Empty;
		return true;
	}

	//--------------------------------------------------------------------------

}
