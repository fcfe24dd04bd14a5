using UnityEngine;

/// <summary>
/// The game's user interface; TextController holds a reference to it and calls nothing on it.
/// </summary>
public class UIController : MonoBehaviour {
}
