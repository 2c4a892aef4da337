/*
 * When DisableAnimator is called, it resets the shared close-pass multiplier to zero, sets the
 * feedback text in English or Russian, and switches off this object's Animator. Any other language
 * leaves the text unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DisableObject : MonoBehaviour
{
    public Text feedbackText;

    public void DisableAnimator()
    {
        FeedbackManager.multiplierValue = 0;

        if (PlayerPrefs.GetString("Language") == "EN")
        {
            feedbackText.text = "CLOSE ONE";
        }
        else if (PlayerPrefs.GetString("Language") == "RU")
        {
            feedbackText.text = "БЛИЗКИЙ ПРОЛЕТ";
        }

        gameObject.GetComponent<Animator>().enabled = false;
    }
}
