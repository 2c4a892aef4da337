/*
 * Schedules timed spawns of pooled meteors and pickups through Pooly. Update recomputes every
 * spawn band in world space from the main camera each frame, and the scheduled methods read the
 * latest bands when they fire. Every first call is delayed by at least 0.5 s, so the bands are
 * filled before any spawn. All bands lie outside the visible screen (above, below, and just past
 * the left and right edges), so objects enter from off-screen. Start schedules only meteor type 1,
 * money pickups and one falling ship; the other spawn methods run only when something else calls
 * them.
 */
using UnityEngine;
using Ez.Pooly;

public class ObjectSpawner : MonoBehaviour
{
    /// <summary>
    /// The SpawnMeteorN methods index this array from 0 to 4, so the inspector array needs five
    /// assigned entries.
    /// </summary>
    public GameObject[] meteors = new GameObject[5];
    public GameObject moneyPickup;
    public GameObject fallingShip;
    public GameObject parachuteBag;
    public GameObject airBaloon;
    public GameObject shieldPickup;
    public GameObject secondLifePickup;

    /// <summary>
    /// Each pair holds the two ends of one world-space band passed to Random.Range. Update rewrites
    /// them every frame.
    /// </summary>
    private float minSpawnAreaX;
    private float maxSpawnAreaX;
    private float minSpawnAreaY;
    private float maxSpawnAreaY;
    private float minSpawnAreaBelowY;
    private float maxSpawnAreaBelowY;

    private float minRightAreaX;
    private float maxRightAreaX;
    private float minDiagonalAreaY;
    private float maxDiagonalAreaY;

    private float minLeftAreaX;
    private float maxLeftAreaX;

    /// <summary>
    /// A static keeps its value across scene loads, so Start resets it to 1 each time this spawner
    /// starts.
    /// </summary>
    public static int levelProgression;

    private void Start()
    {
        levelProgression = 1;

        // Methods are scheduled by name, so renaming a spawn method silently stops its schedule.
        Invoke("SpawnFallingShip", 5f);

        InvokeRepeating("SpawnMoneyPickup", 5f, 5f);

        // Meteors spawn above every 2 s and below every 2.5 s starting at 1 s. Diagonals start
        // earliest, at 0.5 s, every 4 s from the left and every 5 s from the right.
        InvokeRepeating("SpawnMeteor1Above", 1f, 2f);
        InvokeRepeating("SpawnMeteor1Below", 1f, 2.5f);
        InvokeRepeating("SpawnMeteor1DiagonalLeft", 0.5f, 4f);
        InvokeRepeating("SpawnMeteor1DiagonalRight", 0.5f, 5f);
    }

    /// <summary>
    /// Recomputed every frame because the camera moves. A spawn uses the bands from the last Update
    /// before it fires.
    /// </summary>
    private void Update()
    {
        // boundaries
        minSpawnAreaX = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0)).x;
        maxSpawnAreaX =  Camera.main.ViewportToWorldPoint(new Vector3(1f, 0, 0)).x;
 
        // Above band: from the top edge up one more screen height (viewport y 1 to 2).
        minSpawnAreaY = Camera.main.ViewportToWorldPoint(new Vector3(0, 1f, 0)).y;
        maxSpawnAreaY = Camera.main.ViewportToWorldPoint(new Vector3(0, 2f, 0)).y;

        // Below band: half a screen to one full screen below the bottom edge (viewport y −0.5 to
        // −1).
        minSpawnAreaBelowY = Camera.main.ViewportToWorldPoint(new Vector3(0, -0.5f, 0)).y;
        maxSpawnAreaBelowY = Camera.main.ViewportToWorldPoint(new Vector3(0, -1f, 0)).y;

        // Right band: from the right edge out half a screen (viewport x 1 to 1.5), with the
        // diagonal y band just above the top edge (1 to 1.2). MeteorGravity treats any x at or
        // beyond a side edge as a diagonal spawn.
        minRightAreaX = Camera.main.ViewportToWorldPoint(new Vector3(1f, 0, 0)).x;
        maxRightAreaX = Camera.main.ViewportToWorldPoint(new Vector3(1.5f, 0, 0)).x;
        minDiagonalAreaY = Camera.main.ViewportToWorldPoint(new Vector3(0, 1f, 0)).y;
        maxDiagonalAreaY = Camera.main.ViewportToWorldPoint(new Vector3(0, 1.2f, 0)).y;

        // The left band mirrors the right one: viewport x 0 to −0.5.
        minLeftAreaX = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0)).x;
        maxLeftAreaX = Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, 0, 0)).x;
    }

    // SPAWNS

    // falling ship bonus (diagonal)
    public void SpawnFallingShip()
    {
        // The ship starts in the left band above the screen, so it enters from the upper left.
        Pooly.Spawn(fallingShip.transform, 
            new Vector2(Random.Range(minLeftAreaX, maxLeftAreaX), 
            Random.Range(minDiagonalAreaY, maxDiagonalAreaY)), Quaternion.identity);
    }

    // bonus parachute bag
    public void SpawnParachuteBag()
    {
        // The parachute bag, shield, second life, balloon and money pickups all use the full
        // screen width with the below band.
        Pooly.Spawn(parachuteBag.transform, 
            new Vector2(Random.Range(minSpawnAreaX, maxSpawnAreaX), 
            Random.Range(minSpawnAreaBelowY, maxSpawnAreaBelowY)), Quaternion.identity);
    }

    public void SpawnShieldPickup()
    {
        Pooly.Spawn(shieldPickup.transform, 
            new Vector2(Random.Range(minSpawnAreaX, maxSpawnAreaX), 
            Random.Range(minSpawnAreaBelowY, maxSpawnAreaBelowY)), Quaternion.identity);
    }

    public void SpawnSecondLifePickup()
    {
        Pooly.Spawn(secondLifePickup.transform, 
            new Vector2(Random.Range(minSpawnAreaX, maxSpawnAreaX), 
            Random.Range(minSpawnAreaBelowY, maxSpawnAreaBelowY)), Quaternion.identity);
    }

    // bonus air baloon
    public void SpawnAirBaloon()
    {
        Pooly.Spawn(airBaloon.transform, 
            new Vector2(Random.Range(minSpawnAreaX, maxSpawnAreaX), 
            Random.Range(minSpawnAreaBelowY, maxSpawnAreaBelowY)), Quaternion.identity);
    }

    // points (coins) pickup
    public void SpawnMoneyPickup()
    {
        // The Vector2 converts to a Vector3 with z set to 0, so every spawn sits on the z = 0
        // plane.
        Pooly.Spawn(moneyPickup.transform, 
            new Vector2(Random.Range(minSpawnAreaX, maxSpawnAreaX), 
            Random.Range(minSpawnAreaBelowY, maxSpawnAreaBelowY)), Quaternion.identity);
    }

    // DIFFERENT METEORS SPAWN STARTS

    // meteor 1
    public void SpawnMeteor1Above()
    {
        // An above-band y is at least viewport 1, above MeteorGravity's 0.4 line, so this meteor
        // gets the faster vertical speed.
        Pooly.Spawn(meteors[0].transform, 
            new Vector2(Random.Range(minSpawnAreaX, maxSpawnAreaX), 
            Random.Range(minSpawnAreaY, maxSpawnAreaY)), Quaternion.identity);
    }

    public void SpawnMeteor1Below()
    {
        // The below band lies under viewport 0.4, so MeteorGravity gives this meteor the slower
        // vertical speed.
        Pooly.Spawn(meteors[0].transform, 
            new Vector2(Random.Range(minSpawnAreaX, maxSpawnAreaX), 
            Random.Range(minSpawnAreaBelowY, maxSpawnAreaBelowY)), Quaternion.identity);
    }
    
    public void SpawnMeteor1DiagonalLeft()
    {
        // An x at or below viewport 0 makes MeteorGravity treat it as a left diagonal that heads
        // for the right half of the screen.
        Pooly.Spawn(meteors[0].transform, 
            new Vector2(Random.Range(minLeftAreaX, maxLeftAreaX), 
            Random.Range(minDiagonalAreaY, maxDiagonalAreaY)), Quaternion.identity);
    }

    public void SpawnMeteor1DiagonalRight()
    {
        // An x at or above viewport 1 makes it a right diagonal that heads for the left half.
        Pooly.Spawn(meteors[0].transform, 
            new Vector2(Random.Range(minRightAreaX, maxRightAreaX), 
            Random.Range(minDiagonalAreaY, maxDiagonalAreaY)), Quaternion.identity);
    }

    // meteor 2
    public void SpawnMeteor2Above()
    {
        // Types 2 to 5 repeat the same four bands with meteors[1] to meteors[4]. Start schedules
        // none of them.
        Pooly.Spawn(meteors[1].transform, 
            new Vector2(Random.Range(minSpawnAreaX, maxSpawnAreaX), 
            Random.Range(minSpawnAreaY, maxSpawnAreaY)), Quaternion.identity);
    }

    public void SpawnMeteor2Below()
    {
        Pooly.Spawn(meteors[1].transform, 
            new Vector2(Random.Range(minSpawnAreaX, maxSpawnAreaX), 
            Random.Range(minSpawnAreaBelowY, maxSpawnAreaBelowY)), Quaternion.identity);
    }

    public void SpawnMeteor2DiagonalLeft()
    {
        Pooly.Spawn(meteors[1].transform, 
            new Vector2(Random.Range(minLeftAreaX, maxLeftAreaX), 
            Random.Range(minDiagonalAreaY, maxDiagonalAreaY)), Quaternion.identity);
    }

    public void SpawnMeteor2DiagonalRight()
    {
        Pooly.Spawn(meteors[1].transform, 
            new Vector2(Random.Range(minRightAreaX, maxRightAreaX), 
            Random.Range(minDiagonalAreaY, maxDiagonalAreaY)), Quaternion.identity);
    }

    // meteor 3
    public void SpawnMeteor3Above()
    {
        Pooly.Spawn(meteors[2].transform, 
            new Vector2(Random.Range(minSpawnAreaX, maxSpawnAreaX), 
            Random.Range(minSpawnAreaY, maxSpawnAreaY)), Quaternion.identity);
    }

    public void SpawnMeteor3Below()
    {
        Pooly.Spawn(meteors[2].transform, 
            new Vector2(Random.Range(minSpawnAreaX, maxSpawnAreaX), 
            Random.Range(minSpawnAreaBelowY, maxSpawnAreaBelowY)), Quaternion.identity);
    }

    public void SpawnMeteor3DiagonalLeft()
    {
        Pooly.Spawn(meteors[2].transform, 
            new Vector2(Random.Range(minLeftAreaX, maxLeftAreaX), 
            Random.Range(minDiagonalAreaY, maxDiagonalAreaY)), Quaternion.identity);
    }

    public void SpawnMeteor3DiagonalRight()
    {
        Pooly.Spawn(meteors[2].transform, 
            new Vector2(Random.Range(minRightAreaX, maxRightAreaX), 
            Random.Range(minDiagonalAreaY, maxDiagonalAreaY)), Quaternion.identity);
    }

    // meteor 4
    public void SpawnMeteor4Above()
    {
        Pooly.Spawn(meteors[3].transform, 
            new Vector2(Random.Range(minSpawnAreaX, maxSpawnAreaX), 
            Random.Range(minSpawnAreaY, maxSpawnAreaY)), Quaternion.identity);
    }

    public void SpawnMeteor4Below()
    {
        Pooly.Spawn(meteors[3].transform, 
            new Vector2(Random.Range(minSpawnAreaX, maxSpawnAreaX), 
            Random.Range(minSpawnAreaBelowY, maxSpawnAreaBelowY)), Quaternion.identity);
    }

    public void SpawnMeteor4DiagonalLeft()
    {
        Pooly.Spawn(meteors[3].transform, 
            new Vector2(Random.Range(minLeftAreaX, maxLeftAreaX), 
            Random.Range(minDiagonalAreaY, maxDiagonalAreaY)), Quaternion.identity);
    }

    public void SpawnMeteor4DiagonalRight()
    {
        Pooly.Spawn(meteors[3].transform, 
            new Vector2(Random.Range(minRightAreaX, maxRightAreaX), 
            Random.Range(minDiagonalAreaY, maxDiagonalAreaY)), Quaternion.identity);
    }

    // meteor 5
    public void SpawnMeteor5Above()
    {
        Pooly.Spawn(meteors[4].transform, 
            new Vector2(Random.Range(minSpawnAreaX, maxSpawnAreaX), 
            Random.Range(minSpawnAreaY, maxSpawnAreaY)), Quaternion.identity);
    }

    public void SpawnMeteor5Below()
    {
        Pooly.Spawn(meteors[4].transform, 
            new Vector2(Random.Range(minSpawnAreaX, maxSpawnAreaX), 
            Random.Range(minSpawnAreaBelowY, maxSpawnAreaBelowY)), Quaternion.identity);
    }

    public void SpawnMeteor5DiagonalLeft()
    {
        Pooly.Spawn(meteors[4].transform, 
            new Vector2(Random.Range(minLeftAreaX, maxLeftAreaX), 
            Random.Range(minDiagonalAreaY, maxDiagonalAreaY)), Quaternion.identity);
    }

    /// <summary>
    /// Uses the fifth slot. With fewer array entries, this call throws IndexOutOfRangeException.
    /// </summary>
    public void SpawnMeteor5DiagonalRight()
    {
        Pooly.Spawn(meteors[4].transform, 
            new Vector2(Random.Range(minRightAreaX, maxRightAreaX), 
            Random.Range(minDiagonalAreaY, maxDiagonalAreaY)), Quaternion.identity);
    }
}
