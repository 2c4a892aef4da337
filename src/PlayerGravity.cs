/*
 * Moves its object straight down on each physics step at a rate scaled by a static modifier that
 * other scripts change, so every object using this script falls at the same rate.
 */
using UnityEngine;

public class PlayerGravity : MonoBehaviour
{
    /*** OBJS && COMPONENTS ***/
    protected Rigidbody2D rb;

    /*** VARIABLES ***/
    protected Vector2 velocity;
    public float gravityModifyer = 1;

    public static float speedModifyer = 10;

    /*** START FUNCTION ***/
    void OnEnable()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Start ()
    {
        velocity = new Vector2(gameObject.transform.position.x, -2);
        speedModifyer = 10;
    }
	
    void FixedUpdate ()
    {
        Vector2 move = Vector2.up * velocity.y;

        Movement(move);
    }

    void Movement(Vector2 move)
    {
        // At the default 10 this is 2 × 10 = 20 world units per second; the parachute's 1 gives 2.
        transform.Translate(move * Time.deltaTime * speedModifyer);
    }
}
