using UnityEngine;
using System;
using System.Text;

//------------------------------------------------------------------------------

/// <summary>
/// The transport of the back end commands: one request at a time, posted through WWW to the URI
/// that LegoBackEnd.SetURI stored. The body is the encrypted request text as UTF-8; the reply is
/// read as text. A new PostMethod drops the request before it.
/// </summary>
public static class LegoBackEndHttpUtil {

	//--------------------------------------------------------------------------

	public static string uri;

	private static WWW _www;
	private static float _startTime;
	private static int _timeoutSecs;

	//--------------------------------------------------------------------------

	/// <summary>
	/// timeoutSecs is how long IsDone waits, in real seconds, before it reports a time-out.
	/// </summary>
	public static void PostMethod(string data, int timeoutSecs) {
		_startTime = Time.realtimeSinceStartup;
		_timeoutSecs = timeoutSecs;
		_www = new WWW(uri, Encoding.UTF8.GetBytes(data));
	}

	//--------------------------------------------------------------------------

	/// <summary>
	/// True once the reply or an error is in. error is set for a failed request; timeout is set
	/// while the request is still pending past its time-out.
	/// </summary>
	public static bool IsDone(out bool timeout, out bool error) {
		timeout = false;
		error = false;

		if (_www.isDone) {
			error = !string.IsNullOrEmpty(_www.error);
			return true;
		}

		timeout = Time.realtimeSinceStartup - _startTime > _timeoutSecs;
		return false;
	}

	//--------------------------------------------------------------------------

	/// <summary>
	/// The reply text, or an empty string when there is none.
	/// </summary>
	public static string GetData() {
		if (_www == null || !_www.isDone || _www.text == null) {
			return string.Empty;
		}
		return _www.text;
	}

	//--------------------------------------------------------------------------

}
