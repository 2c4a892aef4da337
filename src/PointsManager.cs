using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

/// <summary>
/// Turns fall distance into points, scaled so the distance to the PointsTarget object is worth
/// 1000.
/// </summary>
public class PointsManager : MonoBehaviour
{
    /*** VARIABLES ***/
    public static bool inHyperspace;
    public Text gameOverScore;

    //REF
    private GameObject pointsTarget;

    //OBJ
    public Text pointsText;

    //POINTS AND HIGHSCORE       
    private Vector2 startingPoint;
    private double initialDistanceToGround;
    private double currentDistanceCompleted;
    private double distanceForOnePoint;
    private double percentageCompleted;

    public static int points;

    public static int nextLevelPoints;

    private static System.Action<bool> adw;

    private float bonusTimeLeft = 10;


    /*** START FUNCTION ***/
    void Start ()
    {
        //initialize variables
        inHyperspace = false;

        //Interface text
        points = 0;

        //from previous trip
        nextLevelPoints = 0;

        percentageCompleted = 0;

        //Finds object with PointsTarget tag
        pointsTarget = GameObject.FindWithTag("PointsTarget");

        //Shows the points
        pointsText.text = points.ToString();

        // Distance is measured from this fixed start position, so anything that moves this object
        // before Start shifts the score.
        startingPoint = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);

        //Vector 2 establishes a point on the self assinged start position of each level in the 2D space and the position of the end level declared on the editor. From that it calculates the distance. 
        initialDistanceToGround = Vector2.Distance(new Vector2(gameObject.transform.position.x, gameObject.transform.position.y), new Vector2(pointsTarget.transform.position.x, pointsTarget.transform.position.y));

        //When the character falls, the game counts the distance between the start and end of the level, and calculates the percentage of it that has already been covered. This percentage is then converted into a number between 0 and 1000, where 1000 is the complete distance. 
        distanceForOnePoint = initialDistanceToGround / 1000;
    }

    /*** UPDATE FUNCTION ***/
    void Update ()
    {
        // While inHyperspace is true, the score and both labels stay frozen.
        if (!inHyperspace)
        {
            //After a vector has been established between the current position of the character and the target position, this distance must be counted every frame by the game. 
            currentDistanceCompleted = Vector2.Distance(startingPoint, new Vector2(gameObject.transform.position.x, gameObject.transform.position.y));

            //Here, the distance the player has already fallen is converted into a percentage, and then we use this percentage to generate points in this scale:
            percentageCompleted = (currentDistanceCompleted / initialDistanceToGround) * 1000;

            // Example: target 200 units away and 50 fallen gives 250, plus nextLevelPoints. This
            // is straight-line distance, truncated, so sideways moves count too.
            points = (int)percentageCompleted + nextLevelPoints;

            pointsText.text = points.ToString();

            // Updated every frame, so the game-over label already holds points plus
            // FeedbackManager bonus when the panel shows.
            gameOverScore.text = (points + FeedbackManager.bonusPoints).ToString();

            // Reported on every frame that the score stays at or above 5000.
            if (points >= 5000)
            {
                Social.ReportProgress("achievement4", 100.0, (bool success) => { });
            }
        }
    }

}
