/*
 * Plays each of the game's jobs from scene 0 and checks the outcome through the scene's objects,
 * saved prefs, the Social records and console output. Every test inherits the base constructor,
 * which clears prefs, resets timeScale and volume, and builds scene 0 before the test body runs.
 * Steps go through Run commands such as send, wait, swipe and click, or through direct Engine
 * frame and touch calls. Settings that only take effect when a scene loads are written to prefs
 * first and then applied with another GameScene.Start. Since state lives in statics and one prefs
 * file, the tests depend on running one at a time.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job of the game (shared/jobs.md), played from scene 0.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Job01_MenuHidesItsPanelsShowsTheSavedMoneyAndOpensAndClosesEachPanel()
    {
        PlayerPrefs.SetInt("Money", 35);
        // The constructor already built the scene from cleared prefs, so the scene is rebuilt to
        // load the 35 just saved.
        GameScene.Start();

        Assert.Equal("$35", TextOf("MoneyValue"));
        Assert.Equal("$35", TextOf("MoneyValueShop"));
        foreach (string panel in new[] { "Instructions", "Shop", "Settings", "Info" })
        {
            Assert.False(On(panel + "Menu"));
            Run("send MenuManager Show" + panel + "Menu");
            Assert.True(On(panel + "Menu"));
            Run("send MenuManager Hide" + panel + "Menu");
            Assert.False(On(panel + "Menu"));
        }
    }

    [Fact]
    public void Job02_SettingsTakeTheDeviceLanguageSwitchLanguageAndSoundAndApplyThemAtTheNextLoad()
    {
        // The device culture is kept so it can be restored right after the build; later tests then
        // see the process's own language again.
        CultureInfo device = CultureInfo.CurrentUICulture;
        // With no saved Language key, the build has to pick the language from
        // Application.systemLanguage, which reads the ru-RU culture set next.
        PlayerPrefs.DeleteAll();
        CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
        GameScene.Start();
        CultureInfo.CurrentUICulture = device;
        Assert.Equal("RU", PlayerPrefs.GetString("Language"));
        Assert.Equal("НАЖМИТЕ ЧТОБЫ НАЧАТЬ", TextOf("StartGameText"));

        Run("send MenuManager ChangeLanguage", "send MenuManager ToggleSound");
        Assert.Equal("EN", TextOf("LanguageText"));
        Assert.Equal("TAP TO START", TextOf("StartGameText"));
        Assert.Equal("CLOSE ONE", TextOf("FeedbackText"));
        Assert.Equal(0, AudioListener.volume);
        Assert.False(On("SoundOnImage"));
        Assert.True(On("SoundOffImage"));

        // Volume is set back to 1 before reloading, so the 0 read afterwards can only come from
        // the saved sound setting applied at load, not from the earlier toggle.
        AudioListener.volume = 1;
        GameScene.Start();
        Assert.Equal("Best score", TextOf("BestScoreText"));
        Assert.Equal(0, AudioListener.volume);
        Assert.True(On("SoundOffImage"));
    }

    [Fact]
    public void Job03_ShopBuysSelectsAndRestoresItemsAndTheFallingShipShowsTheChosenShip()
    {
        // Prefs start empty, so Money is 0: the purchase must show the panel and leave the balance
        // at 0 rather than making it negative.
        Run("send MenuManager BuyShip2");
        Assert.True(On("NotEnoughMoneyPanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));

        PlayerPrefs.SetInt("Money", 100);
        Run("send MenuManager BuyShip2", "send MenuManager BuyCharacter3", "send MenuManager BuyPortal2");
        // The prices are read off the balance: ship 2 costs 25, character 3 costs 40 and portal 2
        // costs 10, so 100 leaves 25, which the shop label must show as "$25".
        Assert.Equal(100 - 25 - 40 - 10, PlayerPrefs.GetInt("Money"));
        Assert.Equal("$25", TextOf("MoneyValueShop"));
        Assert.False(On("Ship2Price"));
        Assert.True(On("Ship2Checked") && On("Ship2") && On("Portal2Checked") && On("Portal2") && On("CharacterHair3"));
        Assert.False(On("Ship1Checked") || On("Ship1") || On("Portal1"));
        Assert.Equal("Character3Material", Named("CharacterModel").GetComponent<SkinnedMeshRenderer>().material.name);

        Run("send MenuManager SelectPortal1", "send MenuManager SelectRandomShip");
        Assert.True(On("Portal1Checked") && On("Portal1"));
        // After the random pick the random button is disabled and no ship shows as checked, while
        // the saved FallingShip value is one of the two owned ships.
        Assert.False(On("Portal2Checked") || On("Ship2Checked") || Named("RandomShipButton").GetComponent<Button>().enabled);
        Assert.Contains(PlayerPrefs.GetString("FallingShip"), new[] { "1", "2" });
        Run("send MenuManager SelectShip2");

        // Reloading checks that every bought and selected item comes back from prefs, with its
        // price tag hidden.
        GameScene.Start();
        Assert.True(On("Ship2Checked") && On("Ship2") && On("Portal1Checked") && On("CharacterHair3"));
        Assert.False(On("Ship2Price") || On("Character3Price") || On("Ship1"));

        StartGame();
        Run("wait 5.1");
        Transform fallingShip = GameObject.Find("FallingShip(Clone)").transform;
        // The spawned falling ship has one child per ship model; for ship 2 only the second child,
        // index 1, may be active.
        Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => fallingShip.GetChild(i).gameObject.activeSelf));
    }

    [Fact]
    public void Job04_TheIntroFadesTheMusicStartsTheFallAndStartGameTurnsTheGameOn()
    {
        AudioSource[] tracks = Named("MenuManager").GetComponents<AudioSource>();
        Run("wait 1");
        // One second into the menu the first music track is expected at half volume; the intro's
        // StartGameSequence then brings it to 0.
        Assert.Equal(0.5, tracks[0].volume, 2);
        Assert.False(On("StarsBG") || On("StarParticles") || Named("GameControls").GetComponent<ObjectSpawner>().enabled);

        Run("send GameControls StartGameSequence", "wait 0.6");
        Assert.Equal(0, tracks[0].volume, 2);
        Assert.False(Named("HyperspaceEffect1").GetComponent<ParticleSystem>().isEmitting);
        Assert.True(On("StarsBG") && On("StarParticles"));
        Assert.Contains("StartFall", Named("Ship").GetComponent<Animator>().Triggers);
        Assert.False(On("MenuCanvas"));

        // MeteorImpact and the wait stand in for the ship animation's events; after them the
        // second track is at 0.6 and the three explosion effects are on.
        Run("send Ship MeteorImpact", "wait 0.7");
        Assert.True(Named("Ship").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0.6, tracks[1].volume, 2);
        Assert.True(On("ExplosionFX1") && On("ExplosionFX2") && On("ExplosionFX3"));

        Run("send Ship StartGame", "send Ship SelfDestruct");
        // The portals are placed at a random height, so only the range from -13 to 7 is checked.
        Assert.InRange(Named("Portals").transform.localPosition.y, -13, 7);
        Assert.True(Named("Player").GetComponent<PlayerGravity>().enabled && Named("ReferencePlayer").GetComponent<PlayerGravity>().enabled);
        Assert.True(Player2DController.gameStarted && On("PointsCanvas") && Named("GameControls").GetComponent<ObjectSpawner>().enabled);
        Assert.Null(GameObject.Find("Ship"));
    }

    [Fact]
    public void Job05_TheFallingPlayerIsSteeredBySwipesKeptInsideTheViewAndFollowedByTheCamera()
    {
        StartGame();
        Run("wait 1");
        Transform player = Named("Player").transform, reference = Named("ReferencePlayer").transform;
        // One second after the start, both the player and the reference are near y = -20, so the
        // fall runs at roughly 20 units per second; the camera stays 0 to 1 unit above the
        // reference.
        Assert.InRange(reference.position.y, -21, -19);
        Assert.InRange(player.position.y, -21, -19);
        Assert.InRange(Camera.main.transform.position.y - reference.position.y, 0, 1);

        float x = player.position.x;
        Animator animator = Named("Player").GetComponent<Animator>();
        Engine.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(100, 0) });
        Engine.RunFrame();
        // One frame of a 100-pixel horizontal swipe is expected to move the player by 1 unit, so
        // 100 pixels map to 1 unit, and the raw delta 100 is passed to the animator as
        // TurningDirection.
        Assert.Equal(x + 1, player.position.x, 3);
        Assert.Equal(true, animator.Parameters["Turning"]);
        Assert.Equal(100f, animator.Parameters["TurningDirection"]);
        Engine.SetTouches(new Touch { phase = TouchPhase.Ended });
        Engine.RunFrame();
        // Touches are cleared, so the frames that follow see no swipe left over from this one.
        Engine.SetTouches();
        Assert.Equal(false, animator.Parameters["Turning"]);

        Run("swipe 10000 1000");
        // A swipe of 10000 pixels would carry the player far off screen; x must stop at the right
        // edge minus 0.25. With orthographicSize 5 and a 1080 by 1920 view, ViewX(1) is the
        // camera's x plus 5 × 0.5625 = 2.8125.
        Assert.Equal(ViewX(1) - 0.25f, player.position.x, 3);
        Assert.InRange(player.position.y, ViewY(0.55f), ViewY(0.6f) + 0.01f);
        Run("wait 1");
        // After a second the player is expected to settle back around mid-view, between 44% and
        // 56% of its height.
        Assert.InRange(player.position.y, ViewY(0.44f), ViewY(0.56f));
    }

    [Fact]
    public void Job06_PointsGrowWithTheDistanceScaledToTheTargetAndReportAnAchievementAt5000()
    {
        StartGame();
        Run("wait 2");
        Vector2 fallen = Named("Player").transform.position;
        // The score is the straight-line distance from the origin, divided by a target of 1000 and
        // scaled by 1000; a fall of 40 units therefore gives 40 points, which fits the 39 to 41
        // range.
        int points = (int)((double)Vector2.Distance(new Vector2(0, 0), fallen) / 1000 * 1000);
        Assert.InRange(points, 39, 41);
        Assert.Equal(points.ToString(), TextOf("PointsText"));
        Assert.Equal(points.ToString(), TextOf("GameOverScore"));
        Assert.False(Social.Achievements.ContainsKey("achievement4"));

        // At about 20 units a second, roughly 250 seconds of fall passes 5000 points, which is
        // what the achievement at full progress needs.
        Run("wait 249");
        Assert.True(PointsManager.points >= 5000);
        Assert.Equal(100, Social.Achievements["achievement4"]);
    }

    [Fact]
    public void Job07_MeteorsSpawnAroundTheViewMoveStraightOrDiagonallyAndReturnToThePool()
    {
        StartGame();
        var spawned = new Dictionary<EnemyMeteor, string>();
        var start = new Dictionary<EnemyMeteor, float>();
        // Frames run until four distinct meteors have appeared, up to 100 frames. Each meteor is
        // labelled by where it first shows up relative to the view edges, and its starting x is
        // recorded.
        for (int frame = 0; frame < 100 && spawned.Count < 4; frame++)
        {
            Engine.RunFrame();
            foreach (EnemyMeteor meteor in Active<EnemyMeteor>().Where(m => !spawned.ContainsKey(m)))
            {
                Vector3 at = meteor.transform.position;
                spawned[meteor] = at.x <= ViewX(0) ? "left" : at.x >= ViewX(1) ? "right" : at.y > ViewY(1) ? "above" : at.y < ViewY(0) ? "below" : "inside";
                start[meteor] = at.x;
            }
        }
        Assert.Equal(new[] { "above", "below", "left", "right" }, spawned.Values.OrderBy(side => side));

        Run("wait 0.5");
        foreach (var (meteor, side) in spawned)
        {
            // Meteors from above or below must keep their x; those from the left or right must
            // have moved sideways, i.e. diagonally.
            Assert.Equal(side == "above" || side == "below", meteor.transform.position.x == start[meteor]);
        }
        EnemyMeteor below = spawned.Single(pair => pair.Value == "below").Key;
        // The meteor from below rises and has to stay within 1 unit past the top edge until it is
        // deactivated, which is how it goes back to the pool.
        for (int frame = 0; frame < 1000 && below.gameObject.activeSelf; frame++)
        {
            Assert.True(below.transform.position.y < ViewY(1) + 1);
            Engine.RunFrame();
        }
        Assert.False(below.gameObject.activeSelf);
        Assert.True(below.transform.position.y > ViewY(1));

        // Reused from the pool at the left, it takes its side from the new spawn.
        for (int spawn = 0; spawn < 20 && !below.gameObject.activeSelf; spawn++)
        {
            // Spawns repeat up to 20 times until the pool hands this same meteor out again, now
            // starting from the left.
            Run("send GameControls SpawnMeteor1DiagonalLeft");
        }
        float left = below.transform.position.x;
        Run("wait 0.5");
        Assert.True(below.gameObject.activeSelf && below.transform.position.x > left);

        // A falling ship spawned now, past the left edge, drifts right as it falls.
        ObjectGravity[] before = Active<ObjectGravity>();
        Run("send GameControls SpawnFallingShip", "wait 0.02");
        // The new falling ship is picked out as the ObjectGravity that is active now but was not
        // before the spawn.
        Transform fallingShip = Active<ObjectGravity>().Except(before).First().transform;
        Vector3 from = fallingShip.position;
        Run("wait 0.5");
        Assert.True(fallingShip.position.x > from.x && fallingShip.position.y < from.y - 5);
    }

    [Fact]
    public void Job08_ClosePassesAddBonusRaiseTheMultiplierAndUnlockAnAchievementAtTen()
    {
        StartGame();
        Run("wait 0.6");
        Animator feedback = Named("FeedbackText").GetComponent<Animator>();
        for (int pass = 1; pass <= 10; pass++)
        {
            // A pass is the meteor leaving the player's area, seen from both sides of the trigger.
            // Each pass adds 10, so after pass n the bonus reads +10n and the feedback shows the
            // multiplier from the second pass on.
            Run("send Meteor1(Clone) OnTriggerExit2D PlayerMeteorArea", "send PlayerMeteorArea OnTriggerExit2D Meteor1(Clone)", "wait 0.02");
            Assert.Equal("+" + pass * 10, TextOf("BonusPointsText"));
            Assert.Equal(pass == 1 ? "CLOSE ONE" : "CLOSE ONE x" + pass, TextOf("FeedbackText"));
            Assert.Equal(pass == 10, Social.Achievements.ContainsKey("ACHIEVEMENT_ID_PLACEHOLDER"));
        }
        Assert.True(feedback.enabled);

        // DisableAnimator is the animation's closing event; it resets the text and the multiplier
        // and turns the animator off.
        Run("send FeedbackText DisableAnimator");
        Assert.Equal("CLOSE ONE", TextOf("FeedbackText"));
        Assert.Equal(0, FeedbackManager.multiplierValue);
        Assert.False(feedback.enabled);
    }

    [Fact]
    public void Job09_AMeteorHitEndsTheRunSavesAndReportsTheBestScoreAndRestartLoadsTheSceneAgain()
    {
        StartGame();
        Run("wait 1", "send Meteor1(Clone) OnTriggerExit2D PlayerMeteorArea", "send Player OnTriggerEnter2D Meteor1(Clone)");
        // The close pass just before the hit adds 10 to the points, so the saved and reported best
        // is points + 10.
        int best = PointsManager.points + 10;
        Assert.True(On("LosePanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(best, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal(best.ToString(), TextOf("BestScoreValue"));
        Assert.Contains(best, Social.Leaderboards["YOUR_LEADERBOARD_ID"]);

        GameObject player = Named("Player");
        // RestartLevel must restore timeScale, since it is 0 after the loss, and reload the scene;
        // the new Player object shows the reload happened.
        Run("send Player RestartLevel", "wait 0.02");
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(player, Named("Player"));
        Assert.True(On("MenuCanvas"));
        Assert.False(On("LosePanel"));
    }

    [Fact]
    public void Job10_PickupsFallAndGiveMoneyASecondLifeAShieldAndTheParachuteThatSlowsTheFall()
    {
        Run("wait 0.6");
        // Before any game starts, one pickup is already falling below the view's bottom edge; the
        // bonus trigger adds a second one, spawned below the view as well.
        Assert.True(Active<MonoBehaviour>().Single(m => m is BonusPickupGravity || m is MoneyPickupGravity).transform.position.y < ViewY(0));
        Run("send BonusTrigger OnTriggerEnter2D Player");
        Assert.Equal(2, Active<BonusPickupGravity>().Length + Active<MoneyPickupGravity>().Length);
        Assert.True(Active<BonusPickupGravity>().Last().transform.position.y < ViewY(0));

        StartGame();
        Run("wait 5.1");
        GameObject coin = GameObject.Find("MoneyPickup(Clone)");
        float coinY = coin.transform.position.y;
        // The coin is still falling when it is touched; picking it up adds 1 to the saved money
        // and deactivates it.
        Run("wait 0.02", "send Player OnTriggerEnter2D MoneyPickup(Clone)");
        Assert.True(coin.transform.position.y < coinY);
        Assert.Equal(1, PlayerPrefs.GetInt("Money"));
        Assert.False(coin.activeInHierarchy);

        PickUp("SecondLifePickup");
        PickUp("ShieldPickup");
        Assert.True(Player.hasSecondLife);
        Assert.True(On("Shield"));

        GameObject fallingShip = GameObject.Find("FallingShip(Clone)");
        Assert.True(fallingShip.transform.rotation.eulerAngles.y > 0);
        Run("send FallingShip(Clone) OnBecameInvisible");
        Assert.False(fallingShip.activeSelf);

        Run("send Player OnTriggerEnter2D ReleaseParachuteTrigger");
        Assert.False(On("ParachuteOpened"));
        Run("send Player OnTriggerEnter2D SpawnParachuteTrigger", "wait 0.2");
        GameObject bag = GameObject.Find("ParachuteBag(Clone)");
        Assert.True(bag.transform.position.y < ViewY(0));
        Run("send ParachuteBag(Clone) OnBecameInvisible");
        Assert.False(bag.activeSelf);
        Run("send Player OnTriggerEnter2D SpawnParachuteTrigger", "wait 0.2");
        // The bag that left the view was deactivated rather than destroyed, so the next spawn must
        // reuse the same object.
        Assert.Same(bag, GameObject.Find("ParachuteBag(Clone)"));
        Run("send Player OnTriggerEnter2D ParachuteBag(Clone)", "send Player OnTriggerEnter2D ReleaseParachuteTrigger");
        Assert.True(On("ParachuteOpened"));
        float y = Named("ReferencePlayer").transform.position.y;
        Run("wait 1");
        // With the parachute open, the reference is expected to fall exactly 2 units in one
        // second, much slower than the free fall.
        Assert.Equal(y - 2, Named("ReferencePlayer").transform.position.y, 2);
    }

    [Fact]
    public void Job11_TheAtmosphereEndsTheSpaceLevelAndThePortalLeadsThroughHyperspaceToTheNextLevel()
    {
        StartGame();
        Run("wait 1.5");
        Assert.NotEmpty(Active<EnemyMeteor>());
        // Entering the atmosphere removes the meteors at once, and four more seconds show that
        // neither meteors nor falling ships come back.
        Run("send Player OnTriggerEnter2D AtmosphereEntryTrigger", "wait 0.02");
        Assert.Equal("ATMOSPHERE ENTRY", TextOf("FeedbackText"));
        Assert.True(On("EntryBurnSprite"));
        Assert.Empty(Active<EnemyMeteor>());
        Run("wait 4");
        Assert.Empty(Active<EnemyMeteor>());
        Assert.Empty(Active<ObjectGravity>());

        Run("send Player OnTriggerEnter2D AtmosphereFullEntryTrigger", "wait 0.2");
        Assert.False(On("StarsBG") || On("StarsCrispy") || On("EntryBurnSprite"));
        Assert.True(On("RaindropsEffect"));
        Assert.NotNull(GameObject.Find("AirBaloon(Clone)"));

        Run("send AtmosphereTrigger OnTriggerEnter2D Player");
        // The atmosphere object is parked far below at y = -1000 and given one of five materials
        // at random.
        Assert.Equal(-1000, Named("Atmosphere").transform.position.y);
        Assert.Matches("AtmosphereMaterial[1-5]", Named("Atmosphere").GetComponent<Renderer>().material.name);

        Run("send HyperspaceEnterTrigger OnTriggerEnter2D Player", "wait 0.02");
        Assert.Equal("HYPERSPACE", TextOf("FeedbackText"));
        Assert.True(On("HyperspaceEffect1") && PointsManager.inHyperspace);
        Assert.False(On("HyperspaceEffect2") || On("StarsBG") || On("RaindropsEffect"));
        // Entering hyperspace puts the reference back at about y = -5; reaching it without a
        // parachute unlocks its own achievement.
        Assert.Equal(-5, Named("ReferencePlayer").transform.position.y, 0);
        Assert.True(Social.Achievements.ContainsKey("ACHIEVEMENT_ID_NO_PARACHUTE_PLACEHOLDER"));

        Run("send HyperspaceExitTrigger OnTriggerEnter2D Player", "wait 2.5");
        Assert.Equal("NEXT LEVEL", TextOf("FeedbackText"));
        Assert.False(On("HyperspaceEffect1") || PointsManager.inHyperspace);
        Assert.True(On("StarsBG") && On("StarParticles"));
        // Leaving hyperspace moves on to level 2, which spawns the second kind of meteor.
        Assert.Equal(2, ObjectSpawner.levelProgression);
        Assert.NotNull(GameObject.Find("Meteor2(Clone)"));
    }

    [Fact]
    public void Job12_PlayServicesSignInKeepWhatTheGameReportsAndTheButtonsShowIt()
    {
        Assert.True(Social.localUser.authenticated);
        StartGame();
        Run("wait 1", "send HyperspaceEnterTrigger OnTriggerEnter2D Player", "wait 0.02", "send Player OnTriggerEnter2D Ground");
        string shown = Printed("send MenuManager ShowAchievements", "send MenuManager ShowLeaderboard",
            "send MenuManager ShowAchievementsUI", "send MenuManager ShowLeaderboardUI");

        // The game's show buttons and the UI screens each print the kept achievements, so the
        // hyperspace achievement at 100% has to appear exactly twice in the captured output.
        Assert.Equal(2, shown.Split("ACHIEVEMENT_ID_HYPERSPACE_PLACEHOLDER 100%").Length - 1);
        Assert.Equal(2, shown.Split("YOUR_LEADERBOARD_ID").Length - 1);
        // The leaderboard line prints each score after a space, so the saved best score has to
        // appear with a leading space.
        Assert.Contains(" " + PlayerPrefs.GetInt("BestScore"), shown);
    }

    [Fact]
    public void Job13_SceneUtilitiesKeepTheServicesRegisterInstancesBuildIconsAndPlaceTheTarget()
    {
        DontDestroyOnLoad kept = Active<DontDestroyOnLoad>().Single();
        Run("send Player RestartLevel", "wait 0.02");
        // The object kept by DontDestroyOnLoad must survive the reload as the same single
        // instance, while the managers' static Instance must point to the components of the newly
        // built MenuManager.
        Assert.Same(kept, Active<DontDestroyOnLoad>().Single());
        Assert.Same(Named("MenuManager").GetComponent<ManagerScript>(), ManagerScript.Instance);
        Assert.Same(Named("MenuManager").GetComponent<GooglePlayUI>(), GooglePlayUI.Instance);

        Transform icons = Named("IconPreview").transform;
        Sprite[] sprites = icons.GetComponent<IconPreview>().icons;
        Assert.Equal(3, icons.childCount);
        Assert.Equal(sprites, Enumerable.Range(0, 3).Select(i => icons.GetChild(i).GetComponent<Image>().sprite));

        // Pixel (540, 960) is the middle of the 1080 by 1920 view. It maps to viewport (0.5, 0.5),
        // that is, the camera's own x and y, and the ray from there runs along +z.
        Run("click 540 960");
        Vector3 camera = Camera.main.transform.position;
        Assert.Equal(new Vector3(camera.x, camera.y, -2), Named("Target").transform.position);
    }
}
