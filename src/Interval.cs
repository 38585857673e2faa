/*
 * A scene component that owns a static table of up to 128 CustomTimer slots, so any code can
 * schedule callbacks and refer to them by slot index. Awake creates the table, so it must run
 * before SetInterval. Update then feeds real time to each live timer and frees one-shot timers
 * after they fire. The returned index is the handle for ClearInterval, and -1 means no slot was
 * free.
 */
using UnityEngine;

public class Interval : MonoBehaviour
{
	public const int MAX_COUNT = 128;
	static int _timerCount;
	static CustomTimer[] _timer; 
			
	public Interval()
	{
	}
	
	public void Awake()
	{
		_timerCount = 0;
		_timer = new CustomTimer[MAX_COUNT];
	}
	
	public void Update() {
		if (_timerCount > 0) {
			for (int i = 0; i < MAX_COUNT; ++i) {
				if (_timer[i] != null) {
					_timer[i].UpdateTimer(Time.realtimeSinceStartup);
					// Checked again because a callback may have cleared its own slot during
					// UpdateTimer.
					if (_timer[i] != null && _timer[i].ShouldRemove()) {
						ClearInterval(i);
					}
				}
			}
		}
	}
	
	public static int SetInterval(float timeSegs, TimerElapsed timerHnd)
	{
		for (int i = 0; i < MAX_COUNT; ++i) {
			if (_timer[i] == null) {
				_timer[i] = new CustomTimer();
				_timer[i].Wake(Time.realtimeSinceStartup, timeSegs, timerHnd);
				_timerCount++;
				return i;				
			}
		}
		return -1;
	}
	
	public static int SetInterval(float timeSegs, TimerElapsed timerHnd, bool loop)
	{
		if (_timer == null)
			return -1;
		
		for (int i = 0; i < MAX_COUNT; ++i) {
			if (_timer[i] == null) {
				_timer[i] = new CustomTimer();
				_timer[i].Wake(Time.realtimeSinceStartup, timeSegs, timerHnd, loop);
				_timerCount++;
				return i;				
			}
		}
		return -1;		
	}
	
	public static void ClearInterval(int intervalId) 
	{
		if (intervalId == -1)
			return;
		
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
