/*
 * Keeps a feedback text animator disabled until an object tagged EnemyMeteor leaves this trigger,
 * then enables it.
 */
using UnityEngine;

public class MeteorClosePass : MonoBehaviour {

    public Animator feedbackTextAnimator;

    // Use this for initialization
    void Start ()
    {
        feedbackTextAnimator.enabled = false;
	}
	
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Exit rather than enter, so the feedback starts only after the meteor has passed through.
        if (collision.gameObject.tag == "EnemyMeteor")
        {
            feedbackTextAnimator.enabled = true;
        }
    }


}
