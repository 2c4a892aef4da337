/*
 * When the player's collider enters this trigger, it switches the game into hyperspace. It unlocks
 * achievements, turns on one of three effect objects chosen by PlayerPrefs, hides the star
 * background, and flags hyperspace in PointsManager. It also asks FeedbackManager to show its
 * hyperspace text and teleports both player objects. Start must have found the objects tagged
 * "Player" and "ReferencePlayer" before a collision occurs.
 */
using UnityEngine;

public class HyperspaceEnter : MonoBehaviour
{
    public GameObject parachuteOpened, raindropsEffect, hyperspaceEffect1, hyperspaceEffect2, hyperspaceEffect3, starsBG, starParticles;
    public Animator playerAnimator, feedbackTextAnimator;

    GameObject player, referencePlayer;

    void Start()
    {
        player = GameObject.FindWithTag("Player");
        referencePlayer = GameObject.FindWithTag("ReferencePlayer");
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            EnterHyperspace();
        }
    }

    private void EnterHyperspace()
    {
        PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_HYPERSPACE_PLACEHOLDER");

        // The second achievement is unlocked only when the player enters without a parachute.
        if (Player.hasParachute == false)
        {
            PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_NO_PARACHUTE_PLACEHOLDER");
        }

        if (PlayerPrefs.GetString("HyperspaceGame") == "1")
        {
            hyperspaceEffect1.SetActive(true);

        }
        else if (PlayerPrefs.GetString("HyperspaceGame") == "2")
        {
            hyperspaceEffect2.SetActive(true);
        }
        else if (PlayerPrefs.GetString("HyperspaceGame") == "3")
        {
            hyperspaceEffect3.SetActive(true);
        }
        else
        {
            Debug.Log(PlayerPrefs.GetString("HyperspaceGame"));

            hyperspaceEffect1.SetActive(true);
        }

        starsBG.SetActive(false);
        starParticles.SetActive(false);

        PointsManager.inHyperspace = true;
        // The current score is recorded as nextLevelPoints at the moment of entry.
        PointsManager.nextLevelPoints = PointsManager.points;

        feedbackTextAnimator.enabled = true;
        // FeedbackManager consumes this flag on its next Update and then clears it.
        FeedbackManager.hyperspaceEntry = true;

        // Both objects move to the same x and y, and only z differs (-1 for the player, 0 for the
        // reference).
        player.transform.position = new Vector3(50f, -5, -1);
        referencePlayer.transform.position = new Vector3(50f, -5, 0);

        PlayerGravity.speedModifyer = 10;

        playerAnimator.SetTrigger("ReturnToSpace");

        raindropsEffect.SetActive(false);
        parachuteOpened.SetActive(false);
    }
}
