/*
 * Runs the opening sequence. Start hides the score canvas and explosions and switches off falling
 * on the player and its reference object. StartGame then moves the portals to a random height,
 * hides the hyperspace effects, opens touch input, and turns on falling, the score canvas and
 * meteor spawning. MeteorImpact plays the game sound with a fade and shows the explosions, and
 * SelfDestruct removes this object.
 */
using UnityEngine;

public class ShipGameStarterTrigger : MonoBehaviour
{

    /*** VARIABLES ***/
    public Animator FeedbackTextAnimator;
    public AudioSource gameSound;

    public GameObject explosionFX1;
    public GameObject explosionFX2;
    public GameObject explosionFX3;

    public GameObject player;
    public GameObject playerSprite;
    public GameObject referencePlayer;
    public GameObject pointsCanvas;

    public GameObject hyperspaceEffect1;
    public GameObject hyperspaceEffect2;
    public GameObject hyperspaceEffect3;

    public GameObject portals;

    private PlayerGravity playerGravityScript;
    private PlayerGravity referencePlayerGravityScript;

    public ObjectSpawner meteorSpawner;


    /*** START FUNCTION ***/
    void Start()
    {
        pointsCanvas.SetActive(false);

        explosionFX1.SetActive(false);
        explosionFX2.SetActive(false);
        explosionFX3.SetActive(false);

        playerGravityScript = player.GetComponent<PlayerGravity>();
        // Disabled here so neither object falls before StartGame re-enables both.
        playerGravityScript.enabled = false;

        referencePlayerGravityScript = referencePlayer.GetComponent<PlayerGravity>();
        referencePlayerGravityScript.enabled = false;

    }

    /// <summary>
    /// Random.Range with int arguments returns an int from -13 up to 7, so the portals land on
    /// whole-unit heights.
    /// </summary>
    public void StartGame()
    {
        //Get random y position for the trigger
        float randomY = Random.Range(-13, 8);

        //set new portals spawn position
        portals.transform.localPosition = new Vector3(portals.transform.localPosition.x, randomY, portals.transform.localPosition.z);

        FeedbackTextAnimator.enabled = false;

        hyperspaceEffect1.SetActive(false);
        hyperspaceEffect2.SetActive(false);
        hyperspaceEffect3.SetActive(false);

        // Lets Player2DController accept touch input and recentering from this point on.
        Player2DController.gameStarted = true;

        playerSprite.SetActive(true);

        playerGravityScript.enabled = true;
        referencePlayerGravityScript.enabled = true;

        pointsCanvas.SetActive(true);

        meteorSpawner.enabled = true;
    }

    //when the spawn point hits the meteor
    public void MeteorImpact()
    {
        gameSound.Play();
        // The SoundManager is looked up by the MenuManager tag on each call, and its fade runs as
        // a coroutine on this object, so destroying this object through SelfDestruct stops the
        // fade.
        StartCoroutine(GameObject.FindWithTag("MenuManager").GetComponent<SoundManager>().FadeIn(1, .1f, .6f));
        explosionFX1.SetActive(true);
        explosionFX2.SetActive(true);
        explosionFX3.SetActive(true);
    }

    public void SelfDestruct()
    {
        Destroy(gameObject);
    }

}
