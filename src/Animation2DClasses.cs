/*
 * Delegate type for ObserverCollider touch events, given the ObserverTouch involved.
 */
using UnityEngine;

public delegate void ObserverColliderTouchEventHandler(ObserverTouch touch);
