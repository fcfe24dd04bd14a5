using UnityEngine;

/// <summary>
/// The player's state as the bar characters read it: whether it shows, is ready to shoot or is dead.
/// </summary>
public class playerController : MonoBehaviour {
    public enum playerStates { alive, dead }

    public static playerStates currentState;
    public static bool IsVisible;
    public bool readyToShoot;
}
