using UnityEngine;

/// <summary>
/// A level's moving train; gameplay looks it up on the train's engine car.
/// </summary>
public class Train_Move : MonoBehaviour {
}
