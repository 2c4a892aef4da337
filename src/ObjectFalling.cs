/*
 * Classifies the spawn height at start, spins the object around its local Y axis at 100 degrees
 * per second, and returns it to the Pooly pool once no camera renders it.
 */
using UnityEngine;

public class ObjectFalling : MonoBehaviour
{
    private bool spawnedAboveScreen, diagonalSpawn;

    private void Start()
    {
        if (gameObject.transform.position.y > Camera.main.ViewportToWorldPoint(new Vector2(0, 1)).y)
        {
            spawnedAboveScreen = true;
        }
        else if (gameObject.transform.position.y < Camera.main.ViewportToWorldPoint(new Vector2(0, 0)).y)
        {
            spawnedAboveScreen = false;
        }
        else
        {
            diagonalSpawn = true;
        }
    }

    private void OnBecameInvisible()
    {
        // The object is despawned rather than destroyed, so pooled instances are reused and
        // Start-time state is not reset by this script.
        Ez.Pooly.Pooly.Despawn(gameObject.transform);
    }

    void Update()
    {
        gameObject.transform.Rotate(Vector3.up * 100 * Time.deltaTime, Space.Self);
    }
}
