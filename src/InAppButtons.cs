/*
 * Hides this object when it is enabled while the PlayerPrefs key named by prefName holds 3.
 */
using UnityEngine;

public class InAppButtons : MonoBehaviour {

    public string prefName;

	// Use this for initialization
	public void OnEnable () {
		// A missing key reads as 0, so the object stays shown.
		if(PlayerPrefs.GetInt(prefName) == 3)
        {
            gameObject.SetActive(false);
        }

        else
            gameObject.SetActive(true);
	}
	

}
