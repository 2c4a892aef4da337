/*
 * Switches the game out of hyperspace and into the next level when an object tagged Player enters
 * this 2D trigger. Start caches the player, the reference player and the ObjectSpawner on
 * gameControls, and ExitHyperspace relies on all three, so the trigger must not fire before Start
 * has run. ExitHyperspace turns the hyperspace effects off and the regular starfield on. It also
 * writes static state in PointsManager, FeedbackManager, ObjectSpawner and Player, and schedules
 * spawner methods by name, adding more meteor tiers as ObjectSpawner.levelProgression rises.
 */
using UnityEngine;

public class HyperspaceExit : MonoBehaviour {

	//references to other game objects
	public GameObject gameControls;
	public GameObject hyperspaceEffect1;
	public GameObject hyperspaceEffect2;
	public GameObject hyperspaceEffect3;
	public GameObject starsBG;
	public GameObject starParticles;
	public GameObject portals;
	public Animator feedbackTextAnimator;

	//references the player
	GameObject player;
	GameObject referencePlayer;
	ObjectSpawner objectSpawner;

	public GameObject StarsBG;
	public GameObject StarsCrispy;

	void Start () {
		player = GameObject.FindWithTag("Player");
		referencePlayer = GameObject.FindWithTag("ReferencePlayer");
		// GetComponent returns null if gameControls has no ObjectSpawner, and ExitHyperspace would
		// then throw when it enables the spawner.
		objectSpawner = gameControls.GetComponent<ObjectSpawner>();
	}

	//function occurs when the player hits the exit hyperspace mark
	void OnTriggerEnter2D(Collider2D collision) {
		// The tag must match exactly, so any other object passing through the trigger is ignored.
		if (collision.gameObject.tag == "Player") {
			ExitHyperspace();
		}
	}

	/// <summary>
	/// Each call adds a new set of InvokeRepeating schedules on top of any that are already
	/// running, because nothing here cancels earlier ones. The level counter is incremented before
	/// the branches below read it.
	/// </summary>
	void ExitHyperspace(){
		//randomize portal spawn positions
		float portalPosY = Random.Range(-13, 8);
		// Random.Range with two int arguments returns a whole number from -13 to 7, because the
		// upper bound is exclusive. For example, a roll of -4 puts the portals at local y -4 and
		// keeps their x and z.
		portals.transform.localPosition = new Vector3(portals.transform.localPosition.x, portalPosY, portals.transform.localPosition.z);

		//disabling hyperspace particle effects
		hyperspaceEffect1.SetActive(false);
		hyperspaceEffect2.SetActive(false);
		hyperspaceEffect3.SetActive(false);

		//starting regular gameplay background and particle effects
		starsBG.SetActive(true);
		starParticles.SetActive(true);

		//set PointsManager states - stop hyperspace and set score to zero
		PointsManager.inHyperspace = false;
		PointsManager.points = 0;

		//display feedback text and toggle bool in feedback manager that transitions to a new level
		feedbackTextAnimator.enabled = true;
		FeedbackManager.nextLevel = true;

		//position player and reference player for proper level transitions
		player.transform.position = new Vector3(0, 0, -1);
		referencePlayer.transform.position = new Vector3(0, 0, 0);

		//start object spawner
		objectSpawner.enabled = true;

		//increment level progression
		ObjectSpawner.levelProgression++;

		//start spawning money pickups
		objectSpawner.InvokeRepeating ("SpawnMoneyPickup", 5.0f, 5.0f);

		//progression in complexity of objects flying towards player
		if(ObjectSpawner.levelProgression == 2){
			// A level value of 2 after the increment lands here, and values below 2 match no
			// branch, so they get only money pickups. Meteor tier n first fires after n seconds,
			// with each further direction 0.25 s later. Above and Below repeat every n+1 s,
			// DiagonalLeft every 2n+1 s and DiagonalRight every 2n+2 s. For tier 2, Above first
			// spawns at 2.0 s and then every 3 s. The method names are looked up as strings at run
			// time, so they must match ObjectSpawner exactly.
			objectSpawner.InvokeRepeating ("SpawnMeteor1Above", 1.0f, 2.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor1Below", 1.25f, 2.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor1DiagonalLeft", 1.5f, 3.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor1DiagonalRight", 1.75f, 4.0f);

			objectSpawner.InvokeRepeating ("SpawnMeteor2Above", 2.0f, 3.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor2Below", 2.25f, 3.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor2DiagonalLeft", 2.5f, 5.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor2DiagonalRight", 2.75f, 6.0f);

		}else if(ObjectSpawner.levelProgression == 3){
			// Level 3 repeats tiers 1 and 2 and adds tier 3, which makes 12 meteor schedules plus
			// the money pickups.
			objectSpawner.InvokeRepeating ("SpawnMeteor1Above", 1.0f, 2.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor1Below", 1.25f, 2.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor1DiagonalLeft", 1.5f, 3.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor1DiagonalRight", 1.75f, 4.0f);

			objectSpawner.InvokeRepeating ("SpawnMeteor2Above", 2.0f, 3.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor2Below", 2.25f, 3.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor2DiagonalLeft", 2.5f, 5.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor2DiagonalRight", 2.75f, 6.0f);

			objectSpawner.InvokeRepeating ("SpawnMeteor3Above", 3.0f, 4.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor3Below", 3.25f, 4.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor3DiagonalLeft", 3.5f, 7.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor3DiagonalRight", 3.75f, 8.0f);

		}else if(ObjectSpawner.levelProgression == 4){
			// Level 4 adds tier 4, with first spawns at 4.0 to 4.75 s, for 16 meteor schedules.
			objectSpawner.InvokeRepeating ("SpawnMeteor1Above", 1.0f, 2.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor1Below", 1.25f, 2.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor1DiagonalLeft", 1.5f, 3.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor1DiagonalRight", 1.75f, 4.0f);

			objectSpawner.InvokeRepeating ("SpawnMeteor2Above", 2.0f, 3.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor2Below", 2.25f, 3.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor2DiagonalLeft", 2.5f, 5.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor2DiagonalRight", 2.75f, 6.0f);

			objectSpawner.InvokeRepeating ("SpawnMeteor3Above", 3.0f, 4.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor3Below", 3.25f, 4.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor3DiagonalLeft", 3.5f, 7.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor3DiagonalRight", 3.75f, 8.0f);

			objectSpawner.InvokeRepeating ("SpawnMeteor4Above", 4.0f, 5.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor4Below", 4.25f, 5.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor4DiagonalLeft", 4.5f, 9.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor4DiagonalRight", 4.75f, 10.0f);
		}else if(ObjectSpawner.levelProgression == 5 || ObjectSpawner.levelProgression > 5){
			// Every level of 5 or more gets the same five tiers and 20 meteor schedules, so
			// difficulty stops growing after level 5.
			objectSpawner.InvokeRepeating ("SpawnMeteor1Above", 1.0f, 2.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor1Below", 1.25f, 2.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor1DiagonalLeft", 1.5f, 3.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor1DiagonalRight", 1.75f, 4.0f);

			objectSpawner.InvokeRepeating ("SpawnMeteor2Above", 2.0f, 3.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor2Below", 2.25f, 3.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor2DiagonalLeft", 2.5f, 5.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor2DiagonalRight", 2.75f, 6.0f);

			objectSpawner.InvokeRepeating ("SpawnMeteor3Above", 3.0f, 4.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor3Below", 3.25f, 4.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor3DiagonalLeft", 3.5f, 7.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor3DiagonalRight", 3.75f, 8.0f);

			objectSpawner.InvokeRepeating ("SpawnMeteor4Above", 4.0f, 5.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor4Below", 4.25f, 5.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor4DiagonalLeft", 4.5f, 9.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor4DiagonalRight", 4.75f, 10.0f);

			objectSpawner.InvokeRepeating ("SpawnMeteor5Above", 5.0f, 6.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor5Below", 5.25f, 6.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor5DiagonalLeft", 5.5f, 11.0f);
			objectSpawner.InvokeRepeating ("SpawnMeteor5DiagonalRight", 5.75f, 12.0f);

		}
			

		//take off parachute state
		Player.hasParachute = false;
	}
}
