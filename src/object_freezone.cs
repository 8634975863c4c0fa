using UnityEngine;

/// <summary>
/// The helicopter's landing zone: IsPlayerIn is true while the Player is inside its trigger.
/// </summary>
public class object_freezone : MonoBehaviour {

    public bool IsPlayerIn;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player") { IsPlayerIn = true; }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Player") { IsPlayerIn = false; }
    }
}
