/*
 * Moves a pooled money pickup down by 1.7 × 10 × deltaTime per physics step, for example 0.34
 * units at a 0.02 s step, and returns it to Pooly once it stops being rendered.
 */
using UnityEngine;

public class MoneyPickupGravity : MonoBehaviour
{
    protected Vector2 velocity;
    
    public float gravityModifyer = 1f;
    protected float speedModifyer = 10f;
    
    private float speed = -1.7f;

    // despawn when money goes below
    private void OnBecameInvisible()
    {
        Ez.Pooly.Pooly.Despawn(gameObject.transform);
    }

    private void FixedUpdate()
    {
        velocity = new Vector2(0, speed);

        Vector2 move = Vector2.up * velocity.y;
        Movement(move);
    }

    private void Movement(Vector2 move)
    {
        transform.Translate(move * Time.deltaTime * speedModifyer);
    }
}
