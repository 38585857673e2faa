using UnityEngine;

/// <summary>
/// Like Interval, but each timer hands an int to its callback. One IntervalEx component in the
/// scene ticks all timers on real time, so they run while the game is paused.
/// </summary>
public class IntervalEx : MonoBehaviour
{
	public const int MAX_COUNT = 128;
	static int _timerCount;
	/// <summary>
	/// The static arrays are shared by all instances. Each Awake resets them and drops every timer.
	/// </summary>
	static CustomTimerEx[] _timer;
	
	public void Awake()
	{
		_timerCount = 0;
		_timer = new CustomTimerEx[MAX_COUNT];
	}
	
	public void Update()
	{
		if (_timerCount > 0) {
			for (int i = 0; i < MAX_COUNT; ++i) {
				if (_timer[i] != null) {
					_timer[i].UpdateTimer(Time.realtimeSinceStartup);
					// Checked again because the callback may have cleared this slot.
					if (_timer[i] != null && _timer[i].ShouldRemove()) {
						ClearInterval(i);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Calls timerHnd once, with param, after timeSegs seconds of real time. The slot index serves
	/// as the id; when all slots are taken, this returns -1.
	/// </summary>
	public static int SetInterval(float timeSegs, TimerElapsedEx timerHnd, int param)
	{
		for (int i = 0; i < MAX_COUNT; ++i) {
			if (_timer[i] == null) {
				_timer[i] = new CustomTimerEx(param);
				_timer[i].Wake(Time.realtimeSinceStartup, timeSegs, timerHnd);
				_timerCount++;
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// As above, with param 0.
	/// </summary>
	public static int SetInterval(float timeSegs, TimerElapsedEx timerHnd)
	{
		return SetInterval(timeSegs, timerHnd, 0);
	}
	
	static void ClearInterval(int intervalId)
	{
		if (_timer[intervalId] != null) {
			_timer[intervalId].Sleep();
			_timer[intervalId] = null;
			_timerCount--;
		}
	}
	
	public static void ClearAll()
	{
		for (int i = 0; i < MAX_COUNT; ++i) {
			if (_timer[i] != null) {
				_timer[i].Sleep();
				_timer[i] = null;
			}
		}
		_timerCount = 0;
	}
}
