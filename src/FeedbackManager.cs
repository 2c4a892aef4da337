/*
 * Shows on-screen feedback messages and tracks bonus points through static state that other
 * scripts set. Other code raises one of the static flags (atmosphereEntry, hyperspaceEntry,
 * nextLevel). The next Update writes the matching English or Russian text into feedbackText and
 * clears the flag, so each event shows once per raise. Close meteor passes work through
 * multiplierValue and multiplierTrigger. While the trigger is armed, each frame checks the value,
 * and a value from 2 to 10 fires the animator. Start must run before AddBonusPoints, because Start
 * assigns the static label it writes to.
 */
using UnityEngine;
using UnityEngine.UI;
using Ez.Pooly;

public class FeedbackManager : MonoBehaviour
{
    /// <summary>
    /// This is shared with other scripts. DisableAnimator resets it to 0, and Start also zeroes it.
    /// </summary>
    public static int multiplierValue;
    public static bool multiplierTrigger;

    public Animator feedbackTextAnimator;

    public Text feedbackText;
    /// <summary>
    /// This is static so the static AddBonusPoints can reach it. It is only valid after some
    /// FeedbackManager's Start has run.
    /// </summary>
    public static Text bonusPointsText;

    public static int bonusPoints;

    /// <summary>
    /// These are one-shot requests from other scripts, for example HyperspaceEnter sets
    /// hyperspaceEntry. Each is cleared once its text has been shown.
    /// </summary>
    public static bool atmosphereEntry, hyperspaceEntry, nextLevel;

    private void Start()
    {
        // The bonus label is assumed to be this object's third child (index 2). A different
        // hierarchy breaks this lookup.
        bonusPointsText = gameObject.transform.GetChild(2).GetComponent<Text>();
        multiplierValue = 0;
        bonusPoints = 0;
        bonusPointsText.text = string.Empty;

        // The trigger is armed at start, so the first multiplier value of 2 or more is shown
        // without another script having to set it.
        multiplierTrigger = true;
    }

    public static void AddBonusPoints()
    {
        // The total only grows, 10 per call. After three calls bonusPoints is 30 and the label
        // reads "+30".
        bonusPoints += 10;

        bonusPointsText.text = "+" + bonusPoints.ToString();
    }

    /// <summary>
    /// The checks run in a fixed order. If several flags are raised in the same frame, each handler
    /// overwrites feedbackText, and the multiplier text is written last.
    /// </summary>
    private void Update()
    {
        if (atmosphereEntry == true)
        {
            AtmosphereEntry();
        }


        if (hyperspaceEntry == true)
        {
            HyperspaceEntry();
        }


        if (nextLevel == true)
        {
            NextLevelEntry();
        }


        if (multiplierTrigger == true)
        {
            CloseMeteorPassMultiplier();
        }
    }

    private void AtmosphereEntry()
    {
        if (PlayerPrefs.GetString("Language") == "EN")
        {
            feedbackText.text = "ATMOSPHERE ENTRY";
        }
        else if (PlayerPrefs.GetString("Language") == "RU")
        {
            feedbackText.text = "ВХОД В АТМОСФЕРУ";
        }

        // Clearing the flag here stops the text from being rewritten on every following frame.
        atmosphereEntry = false;
    }

    private void HyperspaceEntry()
    {
        if (PlayerPrefs.GetString("Language") == "EN")
        {
            feedbackText.text = "HYPERSPACE";
        }
        else if (PlayerPrefs.GetString("Language") == "RU")
        {
            feedbackText.text = "ГИПЕРПРОСТРАНСТВО";
        }

        hyperspaceEntry = false;
    }

    private void NextLevelEntry()
    {
        if (PlayerPrefs.GetString("Language") == "EN")
        {
            feedbackText.text = "NEXT LEVEL";
        }
        else if (PlayerPrefs.GetString("Language") == "RU")
        {
            feedbackText.text = "СЛЕДУЮЩЙИ УРОВЕНЬ";
        }

        nextLevel = false;
    }

    /// <summary>
    /// Only values 2 through 10 fire the animator and show the "xN" text; afterwards it is disarmed
    /// until another script sets multiplierTrigger again.
    /// </summary>
    private void CloseMeteorPassMultiplier()
    {
        // Values of 0, 1 or above 10 match no branch, so the trigger stays armed and the check
        // repeats every frame until the value falls in range.
        if (multiplierValue == 2)
        {
            feedbackTextAnimator.SetTrigger("Multiplier");

            if (PlayerPrefs.GetString("Language") == "EN")
            {
                feedbackText.text = "CLOSE ONE" + " " + "x2";
            }
            else if (PlayerPrefs.GetString("Language") == "RU")
            {
                feedbackText.text = "БЛИЗКИЙ ПРОЛЕТ" + " " + "x2";
            }

            // Disarming here means the animator trigger fires once per arming, not once per frame.
            multiplierTrigger = false;
        }
        else if (multiplierValue == 3)
        {
            feedbackTextAnimator.SetTrigger("Multiplier");

            if (PlayerPrefs.GetString("Language") == "EN")
            {
                feedbackText.text = "CLOSE ONE" + " " + "x3";
            }
            else if (PlayerPrefs.GetString("Language") == "RU")
            {
                feedbackText.text = "БЛИЗКИЙ ПРОЛЕТ" + " " + "x3";
            }

            multiplierTrigger = false;
        }
        else if (multiplierValue == 4)
        {
            feedbackTextAnimator.SetTrigger("Multiplier");

            if (PlayerPrefs.GetString("Language") == "EN")
            {
                feedbackText.text = "CLOSE ONE" + " " + "x4";
            }
            else if (PlayerPrefs.GetString("Language") == "RU")
            {
                feedbackText.text = "БЛИЗКИЙ ПРОЛЕТ" + " " + "x4";
            }

            multiplierTrigger = false;
        }
        else if (multiplierValue == 5)
        {
            feedbackTextAnimator.SetTrigger("Multiplier");

            if (PlayerPrefs.GetString("Language") == "EN")
            {
                feedbackText.text = "CLOSE ONE" + " " + "x5";
            }
            else if (PlayerPrefs.GetString("Language") == "RU")
            {
                feedbackText.text = "БЛИЗКИЙ ПРОЛЕТ" + " " + "x5";
            }

            multiplierTrigger = false;
        }
        else if (multiplierValue == 6)
        {
            feedbackTextAnimator.SetTrigger("Multiplier");

            if (PlayerPrefs.GetString("Language") == "EN")
            {
                feedbackText.text = "CLOSE ONE" + " " + "x6";
            }
            else if (PlayerPrefs.GetString("Language") == "RU")
            {
                feedbackText.text = "БЛИЗКИЙ ПРОЛЕТ" + " " + "x6";
            }

            multiplierTrigger = false;
        }
        else if (multiplierValue == 7)
        {
            feedbackTextAnimator.SetTrigger("Multiplier");

            if (PlayerPrefs.GetString("Language") == "EN")
            {
                feedbackText.text = "CLOSE ONE" + " " + "x7";
            }
            else if (PlayerPrefs.GetString("Language") == "RU")
            {
                feedbackText.text = "БЛИЗКИЙ ПРОЛЕТ" + " " + "x7";
            }

            multiplierTrigger = false;
        }
        else if (multiplierValue == 8)
        {
            feedbackTextAnimator.SetTrigger("Multiplier");

            if (PlayerPrefs.GetString("Language") == "EN")
            {
                feedbackText.text = "CLOSE ONE" + " " + "x8";
            }
            else if (PlayerPrefs.GetString("Language") == "RU")
            {
                feedbackText.text = "БЛИЗКИЙ ПРОЛЕТ" + " " + "x8";
            }

            multiplierTrigger = false;
        }
        else if (multiplierValue == 9)
        {
            feedbackTextAnimator.SetTrigger("Multiplier");

            if (PlayerPrefs.GetString("Language") == "EN")
            {
                feedbackText.text = "CLOSE ONE" + " " + "x9";
            }
            else if (PlayerPrefs.GetString("Language") == "RU")
            {
                feedbackText.text = "БЛИЗКИЙ ПРОЛЕТ" + " " + "x9";
            }

            multiplierTrigger = false;
        }
        else if (multiplierValue == 10)
        {
            feedbackTextAnimator.SetTrigger("Multiplier");

            if (PlayerPrefs.GetString("Language") == "EN")
            {
                feedbackText.text = "CLOSE ONE" + " " + "x10";
            }
            else if (PlayerPrefs.GetString("Language") == "RU")
            {
                feedbackText.text = "БЛИЗКИЙ ПРОЛЕТ" + " " + "x10";
            }

            multiplierTrigger = false;
        }
    }
}
