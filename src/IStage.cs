/*
 * Stage contract with begin, operate and end methods plus a read-only isFinished property.
 */
using UnityEngine;

public interface IStage
{
	void begin();
	
	void operate();
	
	void end();
	
	bool isFinished
	{
		get;
	}
}
