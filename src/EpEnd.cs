using UnityEngine;

/// <summary>
/// Put on the last level object of an episode: opening that level has GameStateManager hide the
/// Next button when it is completed, which clears the flag again.
/// </summary>
public class EpEnd : MonoBehaviour {

    static public bool DisableNextButton = false;

    void Awake () {
        DisableNextButton = true;
    }
}
