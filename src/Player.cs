/*
 * Drives the falling player's run. Start resets the static flags that other scripts share, hides
 * the lose panel, shield and effects, and fetches the ObjectSpawner. OnTriggerEnter2D then reacts
 * to whatever the player touches, by tag or by object name. Hazards end the run through GameOver
 * unless a second life absorbs a meteor hit. Pickups set flags or counters and return the object
 * to the Pooly pool, and scene triggers ask the spawner to spawn after a short delay or to drop
 * its pending spawns. GameOver stores and reports the best score and freezes time; RestartLevel
 * unfreezes it and reloads the first scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class Player : MonoBehaviour {

    /*** VARIABLES ***/

    //STATIC VARIABLES
    public static bool atmosphereBeginEntry;
    /// <summary>
    /// Static, so Player2DController reads it to decide whether to restore the normal fall speed,
    /// and this class's ReleaseParachuteTrigger branch needs it before the parachute opens.
    /// </summary>
    public static bool hasParachute;
    public static bool hasSecondLife;

    //REF TO OTHER SCRIPTS
    private ObjectSpawner objectSpawner;

    //ANIMATORS
    public Animator playerAnimator;
    public Animator feedbackTextAnimator;

    //UI ELEMENTS
    public GameObject losePanel;
    public Text bestScoreText;
    public Text bonusPointsText;
    public GameObject parachuteOpened;

    //FX
    public GameObject entryBurnSprite;

    //GAME CONTROLS HOLDER
    public GameObject gameControls;

    //PARACHUTE
    public GameObject parachuteBag;

    //SHIELD
    public GameObject shield;

    //RAIN
    public GameObject raindropsEffect;

    //STARS
    public GameObject StarsBG;
    public GameObject StarsCrispy;

    private static int showAdCounter = 0;


    /*** START FUNCTION ***/
    void Start ()
    {
        // Makes sure the Money key exists before money pickups add to it.
        if(!PlayerPrefs.HasKey("Money"))
        {
            PlayerPrefs.SetInt("Money", 0);
        }

        //INITIALIZE VARIABLES
        atmosphereBeginEntry = false;
        // Statics keep their values across RestartLevel's scene reload, so each new run must clear
        // them here.
        hasSecondLife = false;

        //DISABLE TEXTS
        losePanel.SetActive(false);
        parachuteOpened.SetActive(false);
        entryBurnSprite.SetActive(false);

        //DISABLE SHIELD
        shield.SetActive(false);

        //DISABLE FX
        raindropsEffect.SetActive(false);

        //REF TO OTHER SCRIPTS
        objectSpawner = gameControls.GetComponent<ObjectSpawner>();

        hasParachute = false;
    }

    /*** PLAYER METHODS ***/
    public void GameOver()
    {
        //SET LOSE SCREEN WITH BEST SCORE
        if (PlayerPrefs.HasKey("BestScore"))
        {

            // Bonus points are read back from the on-screen text by deleting every non-digit, so
            // "+25" becomes "25" and parses to 25; text with no digits fails to parse and leaves
            // 0.
            int bonusPoints;
            //parse bonus score
            int.TryParse(Regex.Replace(bonusPointsText.text, "[^0-9]", ""), out bonusPoints);

            // Example: points 700, bonus 25 and stored best 650 give 725 > 650, so 725 is saved,
            // shown and sent to the leaderboard; otherwise the old best is only shown.
            if (PointsManager.points + bonusPoints > PlayerPrefs.GetInt("BestScore"))
            {
                PlayerPrefs.SetInt("BestScore", PointsManager.points + bonusPoints);
                bestScoreText.text = PlayerPrefs.GetInt("BestScore").ToString();

                PlayGamesScript.AddScoreToLeaderboard("YOUR_LEADERBOARD_ID", PlayerPrefs.GetInt("BestScore"));
            }
            else
            {
                bestScoreText.text = PlayerPrefs.GetInt("BestScore").ToString();
            }
        }
        else
        {
            // With no stored best yet, points plus bonus are saved and reported.
            PlayerPrefs.SetInt("BestScore", PointsManager.points + FeedbackManager.bonusPoints);

            bestScoreText.text = PlayerPrefs.GetInt("BestScore").ToString();
            PlayGamesScript.AddScoreToLeaderboard("YOUR_LEADERBOARD_ID", PlayerPrefs.GetInt("BestScore"));
        }

        // A time scale of 0 halts FixedUpdate and time-scaled animation while the lose panel is
        // up; the setting is global and outlives scene loads, so RestartLevel must set it back.
        Time.timeScale = 0;
        losePanel.SetActive(true);                
    }

    public void RestartLevel()
    {
        Time.timeScale = 1;
        // Reloads the scene at build index 0, which runs every Start again and so resets the
        // statics.
        SceneManager.LoadScene(0);
    }

    /*** COLLISION FUNCTIONS ***/
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //Collide with meteor
        if(collision.gameObject.tag == "EnemyMeteor")
        {
            // A stored second life absorbs exactly one meteor hit: the flag is cleared and the run
            // goes on.
            if (hasSecondLife)
            {
                //Player used life
                hasSecondLife = false;
            }
            else
            {
                GameOver();
            }
        }

        //Collided with falling ship
        if (collision.gameObject.tag == "FallingShip")
        {
            PlayGamesScript.UnlockAchievement("YOUR_ACHIEVEMENT_ID");
            GameOver();
        }

        //Collided with baloon
        if (collision.gameObject.tag == "Baloon")
        {
            GameOver();
        }

        //Spawn bonus
        if(collision.gameObject.tag == "SpawnBonusTrigger")
        {
            // The int overload excludes its maximum, so this yields only 0 or 1.
            int luckyNumber = Random.Range(0, 2); //2 BONUSES IN TOTAL, SO FAR

            //spawn shield
            if(luckyNumber == 0)
            {
                // Invoke calls the named ObjectSpawner method by name after 0.1 seconds of scaled
                // time.
                objectSpawner.Invoke("SpawnShieldPickup", 0.1f);
            }
            else if(luckyNumber == 1)
            {
                objectSpawner.Invoke("SpawnSecondLifePickup", 0.1f);
            }
        }

        //Trigger atmosphere entry
        if (collision.gameObject.name == "AtmosphereEntryTrigger")
        {
            feedbackTextAnimator.enabled = true;
            FeedbackManager.atmosphereEntry = true;
            playerAnimator.SetTrigger("AtmosphereEnter");
            // Stays true until AtmosphereFullEntryTrigger clears it. The CancelInvoke below drops
            // every pending Invoke on the spawner, including bonus spawns already queued.
            atmosphereBeginEntry = true;
            entryBurnSprite.SetActive(true);

            //stop spawning meteors and monkeys
            objectSpawner.CancelInvoke();
        }

        //Full atmosphere entry
        if (collision.gameObject.name == "AtmosphereFullEntryTrigger")
        {
            //deactivate background stars to reveal real atmosphere
            StarsBG.SetActive(false);
            StarsCrispy.SetActive(false);

            //Spawn baloon
            objectSpawner.Invoke("SpawnAirBaloon", 0.1f);

            // Ends the entry phase begun at AtmosphereEntryTrigger and swaps the burn sprite for
            // rain.
            atmosphereBeginEntry = false;
            entryBurnSprite.SetActive(false);

            raindropsEffect.SetActive(true);
        }

        //Spawn parachute bag
        if (collision.gameObject.name == "SpawnParachuteTrigger")
        {
            objectSpawner.Invoke("SpawnParachuteBag", 0.1f);
        }

        //Pickup parachute
        if (collision.gameObject.tag == "Parachute")
        {
            // Only marks the parachute as carried; it opens later at ReleaseParachuteTrigger. From
            // here on, Player2DController no longer restores fall speed 10.
            hasParachute = true;
            Ez.Pooly.Pooly.Despawn(collision.gameObject.transform);
        }

        //Pickup money
        if (collision.gameObject.tag == "MoneyPickup")
        {
            // Written to PlayerPrefs at once, so each coin is kept even if the run then ends.
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 1);
            Ez.Pooly.Pooly.Despawn(collision.gameObject.transform);
        }

        //Pickup second life
        if (collision.gameObject.tag == "SecondLifePickup")
        {
            hasSecondLife = true;
            Ez.Pooly.Pooly.Despawn(collision.gameObject.transform);
        }

        //Pickup shield
        if (collision.gameObject.tag == "ShieldPickup")
        {
            // Resets Shield's static hit count before showing the shield, so each pickup starts
            // counting from zero.
            Shield.shieldHitCount = 0;
            shield.SetActive(true);
            Ez.Pooly.Pooly.Despawn(collision.gameObject.transform);
        }

        //Trigger release parachute
        if (collision.gameObject.name == "ReleaseParachuteTrigger" && hasParachute)
        {
            //start parachute animation
            playerAnimator.SetTrigger("DeployParachute");

            //decrease fall speed
            PlayerGravity.speedModifyer = 1;

            // The speed of 1 set above is a tenth of PlayerGravity's usual 10, and hasParachute
            // stops Player2DController from resetting it.
            parachuteOpened.SetActive(true);
        }

        //Touched ground
        if (collision.gameObject.name == "Ground")
        {
            // Touching the ground always ends the run, whether or not the parachute is open.
            GameOver();
        }
    }

}
