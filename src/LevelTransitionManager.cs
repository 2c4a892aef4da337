using UnityEngine;

/// <summary>
/// Handles the player meeting the atmosphere: gives it a new random color and moves it out of the
/// way for the next level.
/// </summary>
public class LevelTransitionManager : MonoBehaviour {

    //graphic 
    public GameObject atmosphere;

    //for atmosphere colors
    public Material[] atmMaterials = new Material[5];

    //perform action when atmosphere hits the player who has arrived from the space
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //check if atmosphere hits the player
        if (collision.gameObject.tag == "Player")
        {
            //call function to perform action
            LoadNextLevel();
        }
    }

    //recolor the atmosphere and move it away for the next level
    private void LoadNextLevel()
    {
        //randomly pick atmosphere color
        int x = Random.Range(0, 5);
        // Random.Range with ints excludes 5, so x is 0 to 4 and atmMaterials needs at least five
        // entries.
        atmosphere.GetComponent<Renderer>().material = atmMaterials[x];

        //move atmosphere away
        atmosphere.transform.position = new Vector3(atmosphere.transform.position.x, atmosphere.transform.position.y - 100, atmosphere.transform.position.z);

    }
}
