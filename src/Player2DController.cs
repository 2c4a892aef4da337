/*
 * Moves the player by finger drag once ShipGameStarterTrigger.StartGame has set gameStarted. On
 * every physics step it first clamps the player inside a band of the camera view, which it
 * recomputes from the camera each time. It then applies the first touch's drag and drives the
 * turning animation from the drag's horizontal delta. With no finger down, the player drifts back
 * toward the middle of the screen, and PlayerGravity's shared fall speed is set back to 10 unless
 * a parachute is carried.
 */
using UnityEngine;

public class Player2DController : MonoBehaviour
{
    /*** VARIABLES ***/
    public GameObject referencePlayer;
    public Animator playerAnimator;

    /// <summary>
    /// World units kept between the player and each side edge of the view.
    /// </summary>
    private float borderOffset = .25f;
    /// <summary>
    /// Scales a touch delta in screen pixels to world units, so a 40 pixel drag moves the player
    /// 0.4 units.
    /// </summary>
    private float speedModifyer = .01f;

    private Camera mainCamera;

    private Vector3 leftBorder;
    private Vector3 rightBorder;
    private Vector3 topBorder;
    private Vector3 bottomBorder;
    private Vector2 velocityUpDown;
    private bool facingRight;

    private bool _moved;

    /// <summary>
    /// Static so the start trigger can open input; Start resets it because statics survive scene
    /// reloads.
    /// </summary>
    public static bool gameStarted = false;


    /*** START FUNCTION ***/
    void Start()
    {
        mainCamera = Camera.main;

        //Don't move until tap
        gameStarted = false;

        //Defines maximum and minimum bounds the player can reach
        leftBorder = mainCamera.ViewportToWorldPoint(new Vector3(0, .5f, 0));
        rightBorder = mainCamera.ViewportToWorldPoint(new Vector3(1, .5f, 0));
        topBorder = mainCamera.ViewportToWorldPoint(new Vector3(0, .6f, 0));
        bottomBorder = mainCamera.ViewportToWorldPoint(new Vector3(0, .4f, 0));

        //player's movement constraint
        velocityUpDown = new Vector2(0, 1);
    }

    /*** UPDATE FUNCTION ***/
    void FixedUpdate()
    {
        //keep player inbounds
        DefineVerticalBorders();
        // Clamping runs before touch input, so a drag in this step can carry the player past a
        // border until the next step clamps it.
        DefineSideBorders();

        // With no finger down the player is pulled toward the center band; before StartGame
        // nothing moves.
        if (Input.touchCount < 1 && gameStarted == true)
        {
            MovePlayerBackInCenter();
        }

        //Check if touch is held. Then move. 
        if (Input.touchCount > 0) //more than 0 finger touch
            if (Input.GetTouch(0).phase == TouchPhase.Moved && gameStarted == true)
            {
                //finger touch movement
                Vector2 _movement = new Vector2(Input.GetTouch(0).deltaPosition.x, Input.GetTouch(0).deltaPosition.y);

                // Translate works in the object's own space by default, so the drag follows the
                // player's local axes.
                transform.Translate(_movement.x * speedModifyer, _movement.y * speedModifyer, 0f);

                //player turning animation
                TurnPlayer(_movement);

                _moved = true;
            }

        // Ended, Stationary and Canceled each stop the turning animation, so it plays only while
        // the finger is actually moving.
        if (Input.touchCount > 0) //more than 0 finger touch
            if (Input.GetTouch(0).phase == TouchPhase.Ended && gameStarted == true)
            {
                //Stop animation
                StopTurning();
            }

        if (Input.touchCount > 0) //more than 0 finger touch
            if (Input.GetTouch(0).phase == TouchPhase.Stationary && gameStarted == true)
            {
                //Stop animation
                StopTurning();
            }

        if (Input.touchCount > 0) //more than 0 finger touch
            if (Input.GetTouch(0).phase == TouchPhase.Canceled && gameStarted == true)
            {
                //Stop animation
                StopTurning();
            }

        // Having no touches at all also resets the animation.
        if (Input.touchCount < 1 && gameStarted == true)
        {
            //Stop animation
            StopTurning();
        }

    }

    /*** PLAYER ANIMATIONS ***/
    void StopTurning()
    {
        playerAnimator.SetBool("Turning", false);
        playerAnimator.SetFloat("TurningDirection", 0f);
    }

    /// <summary>
    /// The horizontal delta becomes the animator's turn direction: negative for a drag to the left,
    /// positive for a drag to the right.
    /// </summary>
    void TurnPlayer(Vector2 _movement)
    {
        //player turning animation
        playerAnimator.SetFloat("TurningDirection", _movement.x);
        playerAnimator.SetBool("Turning", true);
    }


    /*** PLAYER METHODS ***/
    void MovePlayerBackInCenter()
    {
        // A carried parachute keeps the slow speed set when it opened; otherwise the fall speed
        // goes back to 10.
        if (!Player.hasParachute)
        {
            PlayerGravity.speedModifyer = 10f;
        }

        //move player up towards the center
        if (transform.position.y < mainCamera.ViewportToWorldPoint(new Vector3(0, .45f, 0)).y)
        {
            // Steps 0.1 world units per physics step toward the band from 0.45 to 0.55 of viewport
            // height; inside that band neither branch runs, so the player settles there.
            transform.position = new Vector3(transform.position.x, transform.position.y + .1f, transform.position.z);
        }
        //move player down towards the center
        if (transform.position.y > mainCamera.ViewportToWorldPoint(new Vector3(0, .55f, 0)).y)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y - .1f, transform.position.z);
        }
    }


    /// <summary>
    /// Recomputed on every step from the camera, so the band from 0.4 to 0.6 of viewport height
    /// follows the camera as it moves.
    /// </summary>
    void DefineVerticalBorders()
    {
        topBorder = mainCamera.ViewportToWorldPoint(new Vector3(0, .6f, 0));
        bottomBorder = mainCamera.ViewportToWorldPoint(new Vector3(0, .4f, 0));

        //limit player to maximum
        if (transform.position.y >= topBorder.y)
        {
            // A position at or past a border is snapped onto it, keeping y inside the band.
            transform.position = new Vector3(transform.position.x, topBorder.y, transform.position.z);
        }
        //limit player to minimum
        else if (transform.position.y <= bottomBorder.y)
        {
            transform.position = new Vector3(transform.position.x, bottomBorder.y, transform.position.z);
        }


        // Strictly between 0.45 and 0.55 of the view, the fall speed is set to 10 again unless a
        // parachute is carried.
        if (transform.position.y > mainCamera.ViewportToWorldPoint(new Vector3(0, .45f, 0)).y)
        {
            if (transform.position.y < mainCamera.ViewportToWorldPoint(new Vector3(0, .55f, 0)).y)
            {
                {
                    //reset movement
                    if (!Player.hasParachute)
                    {
                        PlayerGravity.speedModifyer = 10f;
                    }
                }
            }
        }
    }

    void DefineSideBorders()
    {
        // Left and right come from viewport x 0 and 1; with an offset of 0.25, a view from -3 to 3
        // keeps x between -2.75 and 2.75.
        leftBorder = mainCamera.ViewportToWorldPoint(new Vector3(0, .5f, 0));
        rightBorder = mainCamera.ViewportToWorldPoint(new Vector3(1, .5f, 0));

        if (transform.position.x <= leftBorder.x + borderOffset)
        {
            transform.position = new Vector3(leftBorder.x + borderOffset, transform.position.y, transform.position.z);
        }
        else if (transform.position.x >= rightBorder.x - borderOffset)
        {
            transform.position = new Vector3(rightBorder.x - borderOffset, transform.position.y, transform.position.z);
        }
    }
}
