using UnityEngine;

/// <summary>
/// Counts meteor hits in a static field shared by all shields and hides the shield after the tenth.
/// </summary>
public class Shield : MonoBehaviour
{
    public static int shieldHitCount;

    private void Start()
    {
        // Reset at Start only, so re-enabling the same shield does not clear its count.
        shieldHitCount = 0;
    }

    // destroy shield after certain amount of meteor have been deflected
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "EnemyMeteor")
        {
            shieldHitCount++;
            
            if(shieldHitCount >= 10)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
