/// <summary>
/// Two countdown timers that the caller drives by passing the current time to UpdateTimer each
/// tick; once more than the wait has passed since the start time, the subscribed callbacks run. A
/// looping timer restarts from that tick's time. A one-shot timer sets its wait to infinity, and
/// ShouldRemove then reports true so an owner can discard it. CustomTimerEx works the same way but
/// passes its constructor integer to the callback.
/// </summary>
public class CustomTimer
{
	private float callbackTime;
	private float startTime;
	private bool loop;
	public event TimerElapsed OnTimerEvent;
	
	public void Wake(float timeAtStart, float waitTime, TimerElapsed callback)
	{
		startTime = timeAtStart;
		callbackTime = waitTime;
		// Adds to any callbacks already subscribed; only Sleep removes them.
		OnTimerEvent += callback;
	}
	
	public void Wake(float timeAtStart, float waitTime, TimerElapsed callback, bool doLoop)
	{
		startTime = timeAtStart;
		callbackTime = waitTime;
		loop = doLoop;
		OnTimerEvent += callback;
	}
	
	public void Sleep()
	{
		OnTimerEvent = null;
	}
	
	public void UpdateTimer(float currentTime)
	{
		// The comparison is strict: with start 10 and wait 2, a tick at 12 does not fire, but a
		// tick at 12.01 does.
		if (currentTime - startTime > callbackTime &&
			OnTimerEvent != null ) {
	
			OnTimerEvent(this, null);
			if (loop == true)
				startTime = currentTime;
			else
				callbackTime = float.PositiveInfinity;
		}
	}
	
	public bool ShouldRemove()
	{
		return callbackTime == float.PositiveInfinity ? true : false;
	}
}

public class CustomTimerEx
{
	private float callbackTime;
	private float startTime;
	private bool  loop;
	public event TimerElapsedEx OnTimerEvent;
	private int param;
	
	public CustomTimerEx(int p)
	{
		param = p;	
	}
	
	public void Wake(float timeAtStart, float waitTime, TimerElapsedEx callback)
	{
		startTime = timeAtStart;
		callbackTime = waitTime;
		OnTimerEvent += callback;
	}
	
	public void Wake(float timeAtStart, float waitTime, TimerElapsedEx callback, bool doLoop)
	{
		startTime = timeAtStart;
		callbackTime = waitTime;
		loop = doLoop;
		OnTimerEvent += callback;
	}
	
	public void Sleep()
	{
		OnTimerEvent = null;
	}
	
	public void UpdateTimer(float currentTime)
	{
		if (currentTime - startTime > callbackTime && OnTimerEvent != null ) {
			OnTimerEvent(this, param);
			if (loop == true)
				startTime = currentTime;
			else
				callbackTime = float.PositiveInfinity;
		}
	}
	
	public bool ShouldRemove()
	{
		return callbackTime == float.PositiveInfinity ? true : false;
	}
}
