using UnityEngine;
using Ez.Pooly;

/// <summary>
/// Despawns a pooled meteor once it leaves the screen on the side opposite its spawn, and awards
/// multiplier points when the player clears it.
/// </summary>
public class EnemyMeteor : MonoBehaviour
{
    private bool spawnedAboveScreen;
    private bool diagonalSpawn;

    /// <summary>
    /// Spawn side is read from the position each time the pool spawns the meteor, so a reused
    /// meteor takes the flags of its new spawn.
    /// </summary>
    private void OnEnable()
    {
        diagonalSpawn = false;

        // spawn above screen
        if(gameObject.transform.position.y > 
            Camera.main.ViewportToWorldPoint(new Vector3(0, 1f ,0)).y)
        {
            spawnedAboveScreen = true;
        }

        // spawn below screen
        else if (gameObject.transform.position.y < 
            Camera.main.ViewportToWorldPoint(new Vector3(0, 0f ,0)).y)
        {
            spawnedAboveScreen = false;
        }

        else
        {
            // spawn diagonal
            diagonalSpawn = true;
        }
    }

    private void Update()
    {
        // despawn condition for above meteor
        if(spawnedAboveScreen || diagonalSpawn)
        {
            if(gameObject.transform.position.y < 
            Camera.main.ViewportToWorldPoint(new Vector3(0, -0.1f ,0)).y)
            {
                Pooly.Despawn(gameObject.transform);
            }
        }

        // despawn condition for below meteor
        else if (!spawnedAboveScreen)
        {
            if(gameObject.transform.position.y > 
            Camera.main.ViewportToWorldPoint(new Vector3(0, 1f ,0)).y)
            {
                Pooly.Despawn(gameObject.transform);
            }
        }

        else
        { 
            Pooly.Despawn(gameObject.transform);
        }

        // Every meteor is cleared while the player is entering the atmosphere.
        if(Player.atmosphereBeginEntry)
        {
            Pooly.Despawn(gameObject.transform);       
        }
    }

    // despawn by colliding with basket or shield
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A player hit only removes the meteor while a second life is held.
        if(collision.gameObject.tag == "Player" && Player.hasSecondLife)
        {
            Pooly.Despawn(gameObject.transform);
        }

        if(collision.gameObject.name == "Shield")
        {
            Pooly.Despawn(gameObject.transform);
        }
    }
    
    // despawn by avoiding meteor and give points
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving the area around the player counts as a dodge.
        if(collision.gameObject.name == "PlayerMeteorArea")
        {
            // quick points for multiplyer
            FeedbackManager.multiplierTrigger = true;
            FeedbackManager.multiplierValue++;
            FeedbackManager.AddBonusPoints();

            // achievment for max points
            if (PlayerPrefs.HasKey("Achievment3"))
            {
                PlayerPrefs.SetInt("Achievment3", (PlayerPrefs.GetInt("Achievment3") + 1));
            } 
            
            else
            {
                PlayerPrefs.SetInt("Achievment3", 1);
            }

            // The window of 10 to 11 keeps the unlock call from repeating on every later dodge.
            if(PlayerPrefs.GetInt("Achievment3") >= 10 && PlayerPrefs.GetInt("Achievment3") < 12)
            {
                PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
            }
        }
    }
}
