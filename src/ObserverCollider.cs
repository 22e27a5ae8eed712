using UnityEngine;

/// <summary>
/// A button: raises TouchDown and TouchUp from Unity's mouse events on its collider.
/// </summary>
public class ObserverCollider : MonoBehaviour {

	public event ObserverColliderTouchEventHandler TouchDown;
	public event ObserverColliderTouchEventHandler TouchUp;

	void OnMouseDown()
	{
		if(TouchDown != null)
			TouchDown(new ObserverTouch(this));
	}

	void OnMouseUp()
	{
		if(TouchUp != null)
			TouchUp(new ObserverTouch(this));
	}
}
