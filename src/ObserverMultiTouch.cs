/*
 * Multi-touch delegate types plus an ObserverMultiTouch component whose body is empty.
 */
using UnityEngine;

public delegate void MultiTouchDelegate(ObserverMultiTouch touch);
public delegate void MultiTouchDispatchDelegate();

public class ObserverMultiTouch : MonoBehaviour {
}
