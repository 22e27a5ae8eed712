using UnityEngine;

/// <summary>
/// Keeps the gameplay camera behind and above the target, closing in on it smoothly.
/// </summary>
public class SmoothFollow : MonoBehaviour {

	public static Transform target;

	public float distance = 10.0f;
	public float height = 5.0f;
	public float damping = 3.0f;

	void LateUpdate () {
		if(target == null)
			return;
		Vector3 wantedPosition = target.position + new Vector3(0, height, -distance);
		transform.position = Vector3.Lerp(transform.position, wantedPosition, damping * Time.deltaTime);
	}
}
