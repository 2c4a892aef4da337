using UnityEngine;
using Ez.Pooly;

/// <summary>
/// Holds the menu state until start: hides gameplay stars, disables the spawner and the player
/// model.
/// </summary>
public class StartGameManager : MonoBehaviour
{
    public Animator ShipAnimator;
    public GameObject playerModel;
    public GameObject MenuCanvas;

    // background effect and stars
    public GameObject hyperspaceEffect1;
    public GameObject hyperspaceEffect2;
    public GameObject hyperspaceEffect3;
    public GameObject starsBG;
    public GameObject starParticles;

    private ParticleSystem _hyperspace1;
    private ParticleSystem _hyperspace2;
    private ParticleSystem _hyperspace3;

    private ObjectSpawner meteorSpawner;
   
    private void Start()
    {
        // Movement scripts scale by deltaTime, so the 60 frame cap sets smoothness, not speed.
        Application.targetFrameRate = 60;

        // getting particle systems
        _hyperspace1 = hyperspaceEffect1.GetComponent<ParticleSystem>();
        _hyperspace2 = hyperspaceEffect2.GetComponent<ParticleSystem>();
        _hyperspace3 = hyperspaceEffect3.GetComponent<ParticleSystem>();
        
        // deactivation space effects, they will get back but with different color
        starsBG.SetActive(false);
        starParticles.SetActive(false);

        // get meteor spawner
        meteorSpawner = GetComponent<ObjectSpawner>();
        // The spawner sits on this object and stays off so no meteors appear during the menu.
        meteorSpawner.enabled = false;

        playerModel.SetActive(false);
    }

    // after trigger start the game officially
    public void StartGameSequence()
    {
        // Looks up the music manager by tag, so an object tagged MenuManager with a SoundManager
        // must exist.
        StartCoroutine(GameObject.FindWithTag("MenuManager").GetComponent<SoundManager>().FadeOut(0, 0.1f));

        // stop first background effects
        _hyperspace1.Stop(true, ParticleSystemStopBehavior.StopEmitting);
        _hyperspace2.Stop(true, ParticleSystemStopBehavior.StopEmitting);
        _hyperspace3.Stop(true, ParticleSystemStopBehavior.StopEmitting);

        // start stars effects
        starsBG.SetActive(true);
        starParticles.SetActive(true);

        // start element fall animation (kind of transformation shot)
        ShipAnimator.SetTrigger("StartFall");

        MenuCanvas.SetActive(false);
    }
    
    
}
