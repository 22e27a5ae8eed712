/*
 * Shared enums and delegates for 2D frame animation, progress bars and cloning, plus an
 * Animation2D component whose body here is empty. The [Flags] enums combine bitwise.
 */
using UnityEngine;
using System;

#region Frames and Animations

[Flags]
public enum AnimationFlags {
	/// <summary>
	/// Being zero, this is the empty combination, so HasFlag(EVENT_ONCE) is true for every value.
	/// </summary>
	EVENT_ONCE = 0,
	EVENT_LOOP = 0x0001,
	EVENT_HIDE_AFTER_STOPPED = 0x0002,
	EVENT_DONT_STOP_WAV = 0x0004,
	EVENT_PING_PONG = 0x0008,	// Все кадры проигрываются прямо и потом в обратном порядке
	EVENT_REWIND = 0x0010,
	EVENT_REVERSE = 0x1000,		// Кадры проигрываются в обратном порядке
}

public enum AnimationType : uint
{
	Normal = 0u,
	Atlas = 1u
}

[Flags]
public enum FrameFlags
{
	WindingCCW = 0x1,
	WindingCW = 0x2
}

public enum WindingMode
{
	/// <summary>
	/// These values differ from the FrameFlags bits (CCW is 0 here but 0x1 there), so converting
	/// between them needs a mapping, not a cast.
	/// </summary>
	CCW = 0,
	CW = 1
}
#endregion

#region Animator.cs Zone
#region Animation import settings
public enum Animation2DImportSettings
{
	Simple,
	UseLocalTransfromation,
}
#endregion
#region Delegates
	#region Delegates event for Animations and Events
		#region Animation Event On Frame Delegate
public delegate void AnimateEventHandler(int id);
		#endregion
		#region Animation Event SendInvoke Delegate
public delegate void AnimateInvokeHandler(int id, object param);
		#endregion
		#region Animation Event Delegate
public delegate void Animation2DEventHandler(Animation2D source);
		#endregion
	#endregion
#endregion
#region Frames Flags
[Flags]
public enum ProgressBarFlags {
	Horizontal = 0x0001,
	Vertical = 0x0002,
	Increment = 0x0004,
}
#endregion
#region Objects CloneMode
public enum CloneMode : uint {
	Default = 0x00,
	TheSameMaterial = 0x01
}
#endregion
#endregion

public class Animation2D : MonoBehaviour {
}
