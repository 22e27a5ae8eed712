using UnityEngine;

/// <summary>
/// A touch on a collider, handed to the TouchDown and TouchUp handlers.
/// </summary>
public class ObserverTouch {

	public ObserverCollider TouchCollider;

	public ObserverTouch(ObserverCollider touchCollider)
	{
		TouchCollider = touchCollider;
	}
}
