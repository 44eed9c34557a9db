using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a message into the Text on its own object one letter at a time.
/// </summary>
public class TextTyper : MonoBehaviour {

    // seconds between two letters
    public float letterPause = 0.05f;

    // start typing the message, over again if one is still being typed
    public void StartTexting(string message)
    {
        StopAllCoroutines();
        StartCoroutine(TypeText(message));
    }

    IEnumerator TypeText(string message)
    {
        Text textComp = GetComponent<Text>();
        textComp.text = string.Empty;
        foreach (char letter in message)
        {
            textComp.text += letter;
            yield return new WaitForSeconds(letterPause);
        }
    }
}
