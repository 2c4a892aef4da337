/*
 * Moves a pooled meteor each physics step according to where it was spawned. OnEnable classifies
 * the spawn position against the main camera: above viewport y 0.4 and at or past a side edge, it
 * becomes a diagonal meteor with a random target in the opposite half, just below the screen. Any
 * other spawn falls straight down at a random speed, with a faster range from above than from
 * below. Update turns the stored viewport target into world space each frame, and FixedUpdate
 * either heads toward it while pushing down or only translates vertically.
 */
using UnityEngine;

public class MeteorGravity : MonoBehaviour
{
    private GameObject player;
    protected Rigidbody2D rb2d;

    protected Vector2 velocity;
    protected Vector2 diagonalVelocity;
    
    public float gravityModifyer = 1f;
    private float speedModifyer = 10f;

    private float randomSpeed;
    
    private float diagonalDirection;
    /// <summary>
    /// World units moved toward the target per physics step, not scaled by time: at a 0.02 s step
    /// that is 0.1 × 50 = 5 units per second.
    /// </summary>
    private float diagonalSpeed = 0.1f;

    /// <summary>
    /// Viewport ranges for diagonal targets: x picks one half of the screen width, and y lies 0.1
    /// to 0.2 screen heights below the bottom edge, past EnemyMeteor's despawn line at viewport
    /// −0.1. The left minimum keeps its default of 0.
    /// </summary>
    private float minLeftDiagonalTargetX;
    private float maxLeftDiagonalTargetX = 0.5f;
    private float minRightDiagonalTargetX = 0.5f;
    private float maxRightDiagonalTargetX = 1f;
    private float minDiagonalTargetY = -0.1f;
    private float maxDiagonalTargetY = -0.2f;

    /// <summary>
    /// Viewport coordinates of the target for a meteor that entered from the left. Update converts
    /// them to world space.
    /// </summary>
    private float randomX1;
    private float randomY1;

    private float randomX2;
    private float randomY2;

    private Vector2 leftDiagonalTarget;
    private Vector2 rightDiagonalTarget;

    private bool diagonalSpawn;
    private bool spawnedLeft;

    /// <summary>
    /// Runs each time the pool enables the meteor, so the flags, speed and target are chosen again
    /// from the new spawn position. A y exactly at viewport 0.4 matches neither branch and keeps
    /// the settings from the previous spawn.
    /// </summary>
    private void OnEnable()
    {
        player = GameObject.FindWithTag("Player");
        rb2d = GetComponent<Rigidbody2D>();

        // above screen
        if (gameObject.transform.position.y > Camera.main.ViewportToWorldPoint(new Vector3(0, 0.4f ,0)).y)
        {
            // for diagonals, spawn meteors from left or right
            if (gameObject.transform.position.x >= Camera.main.ViewportToWorldPoint(new Vector3(1f, 0 , 0)).x 
                || gameObject.transform.position.x <= Camera.main.ViewportToWorldPoint(new Vector3(0f, 0 , 0)).x)
            {
                // Being at or beyond a horizontal screen edge marks a spawn from one of the
                // diagonal bands.
                diagonalSpawn = true;

                // select diagonal direction based on where the meteor spawned
                if (gameObject.transform.position.x <= 
                    Camera.main.ViewportToWorldPoint(new Vector3(0f, 0 , 0)).x)
                {
                    spawnedLeft = true;

                    // A meteor from the left aims at the right half of the screen (viewport x 0.5
                    // to 1), so it crosses over.
                    randomX1 = Random.Range(minRightDiagonalTargetX, maxRightDiagonalTargetX);
                    randomY1 = Random.Range(minDiagonalTargetY, maxDiagonalTargetY);
                    leftDiagonalTarget = new Vector2(randomX1, randomY1);
                }
                
                else
                {
                    spawnedLeft = false;

                    // A meteor from the right aims at the left half (viewport x 0 to 0.5).
                    randomX2 = Random.Range(minLeftDiagonalTargetX, maxLeftDiagonalTargetX);
                    randomY2 = Random.Range(minDiagonalTargetY, maxDiagonalTargetY);
                    rightDiagonalTarget = new Vector2(randomX2, randomY2);
                }
            }
            
            else
            {
                diagonalSpawn = false;
                // Faster fall from above. For example, −2.5 at a 0.02 s step moves 2.5 × 0.02 × 10
                // = 0.5 units down per step.
                randomSpeed = Random.RandomRange(-2.2f, -2.8f);
            }
            
        }

        // below screen
        else if(gameObject.transform.position.y < Camera.main.ViewportToWorldPoint(new Vector3(0, 0.4f ,0)).y)
        {
            // From below, the slower range applies and no diagonal target is set.
            diagonalSpawn = false;
            randomSpeed = Random.RandomRange(-1.2f, -1.8f);
        }
    }

    /// <summary>
    /// Converting again every frame keeps the targets fixed relative to the moving camera rather
    /// than to the world. Only the target matching spawnedLeft is used.
    /// </summary>
    private void Update()
    {
        // diagonal target side A
        leftDiagonalTarget = Camera.main.ViewportToWorldPoint(new Vector2(randomX1, randomY1));

        // diagonal target side B
        rightDiagonalTarget = Camera.main.ViewportToWorldPoint(new Vector2(randomX2, randomY2));
    }

    private void FixedUpdate()
    {
        // apply gravity for diagonal spawned meteors
        if(diagonalSpawn)
        {
            if(spawnedLeft)
            {
                // Two motions add up in each step: a fixed 0.1-unit move toward the target, then a
                // downward push at speed −2, which is 0.4 units at a 0.02 s step.
                transform.position = Vector2.MoveTowards(transform.position, leftDiagonalTarget, diagonalSpeed);
                velocity = new Vector2(0, -2);

                Vector2 move = Vector2.up * velocity.y;
                transform.Translate(move * Time.deltaTime * speedModifyer);
            }
            
            else
            {
                transform.position = Vector2.MoveTowards(transform.position, rightDiagonalTarget, diagonalSpeed);
                velocity = new Vector2(0, -2);

                Vector2 move = Vector2.up * velocity.y;
                transform.Translate(move * Time.deltaTime * speedModifyer);
            }
        }

        // apply gravity for default vertical spawn meteors
        else
        {
            // randomSpeed is negative, so the move points down the screen.
            velocity = new Vector2(0, randomSpeed);

            Vector2 move = Vector2.up * velocity.y;
            Movement(move);
        }
    }

    private void Movement(Vector2 move)
    {
        transform.Translate(move * Time.deltaTime * speedModifyer);
    }
}
