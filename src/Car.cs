using UnityEngine;

/// <summary>
/// The player's truck; gameplay looks it up by the truck's object.
/// </summary>
public class Car : MonoBehaviour {
}
