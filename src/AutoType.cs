/*
 * Reveals the scene-set text of a UI Text one character at a time, then slides the dialog away.
 * Start saves and blanks the text, sets the shared pause flag, and starts TypeText. After the last
 * character and a half-second wait, skipText bounces the parent up, clears the pause flag and
 * hides finalDialogCam. When the slide ends, iTween calls disableDialog on this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AutoType : MonoBehaviour
{

    public AudioClip sound;
    public GameObject finalDialogCam;
    private string message;
    public float letterPause = 0.2f;

    private void Start()
    {

        message = gameObject.GetComponent<Text>().text;
        gameObject.GetComponent<Text>().text = string.Empty;
        GameManager.Instance.pauseStatus = true;

        StartCoroutine(TypeText());
    }

    IEnumerator TypeText()
    {
        foreach (char letter in message.ToCharArray())
        {
            gameObject.GetComponent<Text>().text += letter;
            if (sound)
            {
                GetComponent<AudioSource>().PlayOneShot(sound);
            }
            // Each character waits one frame and then letterPause seconds, so at 0.2 a
            // 10-character message takes a little over 2 seconds.
            yield return 0;
            yield return new WaitForSeconds(letterPause);
        }
        yield return new WaitForSeconds(0.5f);
        skipText();
    }

    public void skipText()
    {
        iTween.MoveTo(gameObject.transform.parent.gameObject, iTween.Hash("position", new Vector3(0, 400, 0), "islocal", true, "easeType", iTween.EaseType.easeOutBounce, "time", 0.5f, "onComplete", "disableDialog", "oncompletetarget", gameObject));
        GameManager.Instance.pauseStatus = false;
        finalDialogCam.SetActive(false);
    }

    private void disableDialog()
    {
        gameObject.SetActive(false);
    }
}
