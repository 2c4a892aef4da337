/*
 * Moves a spawned object down the screen, falling either straight or diagonally depending on where
 * it appeared. Start sorts the spawn by position. Objects above 40% of the viewport height and
 * inside the screen horizontally fall straight at a random speed. Those outside the screen edges
 * head for a random viewport point below the bottom on the opposite side. Objects lower than that
 * fall straight but more slowly. Update turns the viewport target into world space each frame, and
 * FixedUpdate applies the motion.
 */
using UnityEngine;
using System;

public class ObjectGravity : MonoBehaviour
{
    GameObject player;
    private float speedModifyer = 10;
    public float gravityModifyer = 1;

    protected Rigidbody2D rb2d;
    protected Vector2 velocity;

    protected Vector2 diagonalVelocity;
    private float diagonalSpeed = 0.1f;
    private float randomSpeed;
    private float diagonalDirection;

    private float maxLeftDiagonalTargetX = 0.5f;
    private float minLeftDiagonalTargetX;

    private float minRightDiagonalTargetX = 1.2f;
    private float maxRightDiagonalTargetX = 2f;

    private float minDiagonalTargetY = -0.5f;
    private float maxDiagonalTargetY = -0.8f;

    private float randomX1, randomY1, randomX2, randomY2;

    private Vector2 leftDiagonalTarget;
    private Vector2 rightDiagonalTarget;

    private bool diagonalSpawn, spawnedLeft;

    void Start()
    {
        player = GameObject.FindWithTag("Player");
        rb2d = GetComponent<Rigidbody2D>();

        // An object spawned exactly at the 40% line matches neither branch. Its randomSpeed stays
        // 0, so it does not fall.
        if (gameObject.transform.position.y > Camera.main.ViewportToWorldPoint(new Vector2(0, 0.4f)).y)
        {
            if (gameObject.transform.position.x < Camera.main.ViewportToWorldPoint(new Vector2(1, 0)).x && gameObject.transform.position.x > Camera.main.ViewportToWorldPoint(new Vector2(0, 0)).x)
            {
                randomSpeed = UnityEngine.Random.RandomRange(-2.2f, -2.8f);
            }
            else
            {
                diagonalSpawn = true;

                // Here the spawn is off-screen. At or left of the left edge counts as left, and
                // everything else, meaning right of the right edge, counts as right.
                if (gameObject.transform.position.x <= Camera.main.ViewportToWorldPoint(new Vector2(0, 0)).x)
                {
                    spawnedLeft = true;

                    // The targets are viewport coordinates, not world ones. A left spawn aims at x
                    // between 1.2 and 2, past the right edge, and y between -0.5 and -0.8, below
                    // the bottom.
                    randomX1 = UnityEngine.Random.Range(minRightDiagonalTargetX, maxRightDiagonalTargetX);
                    randomY1 = UnityEngine.Random.Range(minDiagonalTargetY, maxDiagonalTargetY);

                    leftDiagonalTarget = new Vector2(randomX1, randomY1);
                }
                else
                {
                    spawnedLeft = false;

                    // A right spawn aims at x between 0 (the field's default) and 0.5, the left
                    // half of the view.
                    randomX2 = UnityEngine.Random.Range(minLeftDiagonalTargetX, maxLeftDiagonalTargetX);
                    randomY2 = UnityEngine.Random.Range(minDiagonalTargetY, maxDiagonalTargetY);

                    rightDiagonalTarget = new Vector2(randomX2, randomY2);
                }
            }
        }
        else if (gameObject.transform.position.y < Camera.main.ViewportToWorldPoint(new Vector2(0, 0.4f)).y)
        {
            diagonalSpawn = false;

            randomSpeed = UnityEngine.Random.RandomRange(-1.2f, -1.8f);
        }
    }

    private void Update()
    {
        // Converting every frame keeps the target fixed relative to the camera, so it follows the
        // view if the camera moves.
        leftDiagonalTarget = Camera.main.ViewportToWorldPoint(new Vector2(randomX1, randomY1));
        rightDiagonalTarget = Camera.main.ViewportToWorldPoint(new Vector2(randomX2, randomY2));
    }

    void FixedUpdate()
    {
        if (diagonalSpawn == true)
        {
            if (spawnedLeft == true)
            {
                // MoveTowards moves at most 0.1 world units per physics step toward the target,
                // and the downward translate below adds to that.
                transform.position = Vector2.MoveTowards(transform.position, leftDiagonalTarget, diagonalSpeed);

                velocity = new Vector2(0, -2);
                Vector2 move = Vector2.up * velocity.y;
                // In FixedUpdate, Time.deltaTime is the fixed step. With a 0.02 s step, -2 × 0.02
                // × 10 moves the object 0.4 units down its local up axis each step.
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
        else
        {
            // For a straight fall of, say, randomSpeed -2.5 with a 0.02 s step, Movement shifts
            // the object 0.5 units per step.
            velocity = new Vector2(0, randomSpeed);
            Vector2 move = Vector2.up * velocity.y;
            Movement(move);
        }
    }

    void Movement(Vector2 move)
    {
        transform.Translate(move * Time.deltaTime * speedModifyer);
    }
}
