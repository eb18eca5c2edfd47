using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The short message line: shows a text for a few seconds, then hides it.
/// </summary>
public class DisplayManager : MonoBehaviour
{
    public Text displayText;
    public float displayTime = 3f;

    private int mensagensMostradas;
    private static DisplayManager displayManager;

    public static DisplayManager Instance()
    {
        if (!displayManager)
        {
            displayManager = FindObjectOfType(typeof(DisplayManager)) as DisplayManager;
            if (!displayManager)
                Debug.LogError("There needs to be one active DisplayManager script on a GameObject in your scene");
        }
        return displayManager;
    }

    public void DisplayMessage(string message)
    {
        displayText.text = message;
        displayText.gameObject.SetActive(true);
        StartCoroutine(esconderMensagem(++mensagensMostradas));
    }

    private IEnumerator esconderMensagem(int mensagem)
    {
        yield return new WaitForSeconds(displayTime);
        // A newer message restarts the time, so only the last one hides the line.
        if (mensagem == mensagensMostradas)
        {
            displayText.gameObject.SetActive(false);
        }
    }
}
