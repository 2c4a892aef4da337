/*
 * Spawns one randomly chosen bonus prefab at a random spot below the camera view whenever an
 * object tagged Player enters this trigger.
 */
using UnityEngine;

public class SpawnBonusTrigger : MonoBehaviour {

    /*** VARIABLES ***/
    public GameObject[] bonuses = new GameObject[2];

    private float minSpawnAreaX;
    private float maxSpawnAreaX;
    private float minSpawnAreaBelowY;
    private float maxSpawnAreaBelowY;

    /*** COLLISION FUNCTIONS ***/
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            //Define spawn area so coins don't spawn off-screen
            minSpawnAreaX = Camera.main.ViewportToWorldPoint(new Vector3(.2f, 0f, 0f)).x;
            maxSpawnAreaX = Camera.main.ViewportToWorldPoint(new Vector3(.8f, 0f, 0f)).x;
            minSpawnAreaBelowY = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, 0f)).y;
            // The x range covers the middle 60 percent of the view width, and the y range runs
            // from the bottom edge down to half a screen height below it; Random.Range(0, 2) then
            // picks index 0 or 1 only.
            maxSpawnAreaBelowY = Camera.main.ViewportToWorldPoint(new Vector3(0f, -.5f, 0f)).y;

            //Spawn bonus
            Instantiate(bonuses[Random.Range(0, 2)], new Vector2(Random.Range(minSpawnAreaX, maxSpawnAreaX), Random.Range(minSpawnAreaBelowY, maxSpawnAreaBelowY)), Quaternion.identity);
        }
    }
}
