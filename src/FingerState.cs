using System;

[Serializable]
public enum FingerState {
	/// <summary>
	/// Disabled is -1, so it sits below Idle in any ordering comparison of states.
	/// </summary>
	Disabled = -1,
	/// <summary>
	///  Idle. No touch events detected. 
	/// </summary>
	Idle = 0,
	/// <summary>
	/// Finger is down
	/// </summary>
	FingerDown = 1,
	/// <summary>
	/// Finger is up
	/// </summary>
	Ended = 2,
	/// <summary>
	/// Finger is moving initially placed on an object/>
	/// </summary>
	FingerMove = 3	
}
