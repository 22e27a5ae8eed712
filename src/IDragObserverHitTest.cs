/*
 * Hit-test contract mapping a position, passed by ref, to an ObserverCollider.
 */
using UnityEngine;

public interface IDragObserverHitTest
{
	ObserverCollider HitTest(ref Vector3 position);
}
