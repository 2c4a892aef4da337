/*
 * Every 10 s, starting 0.5 s in, creates a random entry of bonuses at a random x across the screen
 * width and a y between the bottom edge and one screen height below it. Update refreshes those
 * world-space bounds from the camera each frame.
 */
using UnityEngine;

public class BonusSpawner : MonoBehaviour
{
    public GameObject[] bonuses = new GameObject[3];

    private float minSpawnAreaX;
    private float maxSpawnAreaX;
    private float minSpawnAreaBelowY;
    private float maxSpawnAreaBelowY;

    private void Start()
    {
        InvokeRepeating("SpawnBonusBelow", 0.5f, 10f);
    }

    private void Update()
    {
        // boundaries (spawning inside screen space)
        minSpawnAreaX = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0)).x;
        maxSpawnAreaX =  Camera.main.ViewportToWorldPoint(new Vector3(1f, 0, 0)).x;
 
        minSpawnAreaBelowY = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0)).y;
        maxSpawnAreaBelowY = Camera.main.ViewportToWorldPoint(new Vector3(0, -1f, 0)).y;
    }

    // bonus points/money spawn from below
    public void SpawnBonusBelow()
    {
        // The int overload of Random.Range excludes its upper bound, so with three entries the
        // index is 0, 1 or 2. An empty array throws here.
        Instantiate(bonuses[Random.Range(0, bonuses.Length)], 
        new Vector2(Random.Range(minSpawnAreaX, maxSpawnAreaX), 
        Random.Range(minSpawnAreaBelowY, maxSpawnAreaBelowY)), Quaternion.identity);
    }
}
