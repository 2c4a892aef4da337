/*
 * Builds the game's scene from code and wires its scripts together. Start registers Build as scene
 * 0, loads it and runs one frame. Build empties and refills the made list through Make, adds
 * components with the chaining helper With, sets some fields by hand, and ends with Join, which
 * fills every still-empty public object field by reflection from an alias table or from the object
 * of the field's own name. Named and Join search only the made list, so they see the objects of
 * the latest Build, inactive ones included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.SceneUtils;

/// <summary>
/// Scene 0 of the game, built in code where Unity would load it from the scene file. Art is blank:
/// empty sprites and materials. Prefabs sit under the inactive "Prefabs" holder, so only their
/// spawned copies run.
/// </summary>
public static class GameScene
{
    /// <summary>Registers scene 0, loads it and runs its first frame, as the phone does at launch.</summary>
    public static void Start()
    {
        // The builder has to be registered before LoadScene, since loading looks it up by index;
        // the frame that follows is where the new scripts get Start.
        Engine.RegisterScene(0, Build);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Engine.RunFrame();
    }

    /// <summary>
    /// Every object Build makes, in the order made; that order decides which object Join picks when
    /// several have a matching name, the first one wins.
    /// </summary>
    private static readonly List<GameObject> made = new List<GameObject>();

    /// <summary>
    /// Without a parent the coordinates are world ones; with one they are relative to it, and a
    /// null tag keeps the default.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0, float z = 0)
    {
        var gameObject = new GameObject(name);
        if (parent != null)
        {
            gameObject.transform.SetParent(parent.transform);
        }
        // The position is set after SetParent, which keeps the world position, so writing
        // localPosition afterwards makes x, y and z relative to the parent: Portal1 under Portals
        // under Ground sits at the ground's y of -1000.
        gameObject.transform.localPosition = new Vector3(x, y, z);
        gameObject.tag = tag ?? gameObject.tag;
        made.Add(gameObject);
        return gameObject;
    }

    /// <summary>The object of the current scene with that name, active or not.</summary>
    public static GameObject Named(string name)
    {
        // The match is exact and case-sensitive, unlike Join, and First throws
        // InvalidOperationException when no built object has the name.
        return made.First(o => o.name == name);
    }

    /// <summary>
    /// Returns the object, not the component, so calls chain; where a field of the new component
    /// must be set, callers use AddComponent or GetComponent instead.
    /// </summary>
    private static GameObject With<T>(this GameObject gameObject) where T : Component, new()
    {
        gameObject.AddComponent<T>();
        return gameObject;
    }

    private static GameObject Text(string name, GameObject parent)
    {
        return Make(name, parent).With<Text>();
    }

    private static void Build()
    {
        // Emptied first so a reload of the scene does not keep pointing at objects of the previous
        // build.
        made.Clear();

        // The camera follows ReferencePlayer rather than Player.
        GameObject camera = Make("Main Camera", tag: "MainCamera", z: -10).With<Camera>();
        GameObject referencePlayer = Make("ReferencePlayer", tag: "ReferencePlayer").With<PlayerGravity>();
        camera.AddComponent<CameraFollow>().player = referencePlayer.transform;
        camera.GetComponent<CameraFollow>().smoothSpeed = 0.02f;

        GameObject player = Make("Player", tag: "Player", z: -1).With<Player>().With<Player2DController>()
            .With<PlayerGravity>().With<PointsManager>().With<Animator>().With<Rigidbody2D>().With<Collider2D>();
        Make("Shield", player).With<Shield>().With<Collider2D>();
        Make("PlayerMeteorArea", player).With<MeteorClosePass>().With<Collider2D>();
        GameObject playerSprite = Make("PlayerSprite", player);
        Make("ParachuteOpened", player);
        Make("EntryBurnSprite", player);
        Make("PointsTarget", tag: "PointsTarget", y: -1000);

        GameObject gameControls = Make("GameControls").With<StartGameManager>().With<ObjectSpawner>().With<BonusSpawner>();
        // The spawner is built disabled, so its script gets no OnEnable, Start or Update until
        // something enables it.
        gameControls.GetComponent<ObjectSpawner>().enabled = false;

        GameObject menuManager = Make("MenuManager", tag: "MenuManager").With<MenuManager>().With<SettingsManager>()
            .With<ShopManager>().With<SoundManager>().With<AudioSource>().With<AudioSource>().With<GooglePlayUI>().With<ManagerScript>();
        // Both AudioSources of the manager go into the track list, in the order they were added.
        menuManager.GetComponent<SoundManager>().trackList = menuManager.GetComponents<AudioSource>();

        Make("PlayServices").With<PlayGamesScript>().With<DontDestroyOnLoad>();

        GameObject pointsCanvas = Make("PointsCanvas").With<FeedbackManager>();
        Text("PointsText", pointsCanvas);
        GameObject feedbackText = Text("FeedbackText", pointsCanvas).With<Animator>().With<DisableObject>();
        GameObject bonusPointsText = Text("BonusPointsText", pointsCanvas);

        GameObject ship = Make("Ship", y: 1).With<ShipGameStarterTrigger>().With<Animator>().With<AudioSource>();
        foreach (string name in new[] { "Ship1", "Ship2", "Ship3", "ExplosionFX1", "ExplosionFX2", "ExplosionFX3" })
        {
            Make(name, ship);
        }

        GameObject ground = Make("Ground", y: -1000).With<Collider2D>();
        GameObject portals = Make("Portals", ground);
        foreach (string name in new[] { "Portal1", "Portal2", "Portal3" })
        {
            Make(name, portals);
        }
        Make("HyperspaceEnterTrigger", portals).With<HyperspaceEnter>().With<Collider2D>();
        // Unlike the enter trigger, the exit trigger has no parent, so (50, -200) is a world
        // position.
        Make("HyperspaceExitTrigger", x: 50, y: -200).With<HyperspaceExit>().With<Collider2D>();

        GameObject atmosphere = Make("Atmosphere", y: -900).With<Renderer>();
        atmosphere.GetComponent<Renderer>().material = new Material("AtmosphereMaterial0");
        // The atmosphere starts with material 0, and the trigger gets the five materials numbered
        // 1 to 5.
        Make("AtmosphereTrigger", y: -860).With<LevelTransitionManager>().With<Collider2D>()
            .GetComponent<LevelTransitionManager>().atmMaterials = Enumerable.Range(1, 5).Select(i => new Material("AtmosphereMaterial" + i)).ToArray();
        Make("AtmosphereEntryTrigger", y: -800).With<Collider2D>();
        Make("AtmosphereFullEntryTrigger", y: -850).With<Collider2D>();
        Make("SpawnParachuteTrigger", y: -870).With<Collider2D>();
        Make("ReleaseParachuteTrigger", y: -950).With<Collider2D>();
        GameObject bonusTrigger = Make("BonusTrigger", tag: "SpawnBonusTrigger", y: -400).With<SpawnBonusTrigger>().With<Collider2D>();

        // The three effects are kept in an array so the alias table below can name them by index,
        // 0 to 2 for HyperspaceEffect1 to 3.
        GameObject[] hyperspaceEffects = Enumerable.Range(1, 3).Select(i => Make("HyperspaceEffect" + i).With<ParticleSystem>()).ToArray();
        foreach (string name in new[] { "StarsBG", "StarParticles", "StarsCrispy", "RaindropsEffect" })
        {
            Make(name);
        }

        GameObject menuCanvas = Make("MenuCanvas");
        foreach (string name in new[] { "TitleText", "StartGameText", "MoneyValue", "ScoreText", "BestScoreText" })
        {
            Text(name, menuCanvas);
        }
        GameObject instructions = Make("InstructionsMenu", menuCanvas);
        foreach (string name in new[] { "InstructionsTitleText", "GoalText", "Instructions1Text", "Instructions2Text", "Instructions3Text", "Instructions4Text" })
        {
            Text(name, instructions);
        }
        GameObject settings = Make("SettingsMenu", menuCanvas);
        Text("SettingsText", settings);
        Text("LanguageText", settings);
        Make("SoundOnImage", settings);
        // The "off" image starts inactive, so only the "on" image is visible at first.
        Make("SoundOffImage", settings).SetActive(false);
        Make("InfoMenu", menuCanvas);
        GameObject shop = Make("ShopMenu", menuCanvas);
        foreach (string name in new[] { "ShopText", "CharacterShopText", "ShipShopText", "PortalShopText", "HyperspaceShopText", "MoneyValueShop" })
        {
            Text(name, shop);
        }
        // Each shop item gets three check marks, prices only for its second and third choice, and
        // a random button: "Ship" gives Ship1Checked to Ship3Checked, Ship2Price, Ship3Price and
        // RandomShipButton.
        foreach (string item in new[] { "Character", "Ship", "Portal", "Hyperspace" })
        {
            Make(item + "1Checked", shop);
            Make(item + "2Checked", shop);
            Make(item + "3Checked", shop);
            Make(item + "2Price", shop);
            Make(item + "3Price", shop);
            Make("Random" + item + "Button", shop).With<Button>();
        }
        Text("NotEnoughMoneyText", Make("NotEnoughMoneyPanel", shop));

        GameObject characterModel = Make("CharacterModel").With<SkinnedMeshRenderer>();
        foreach (string name in new[] { "CharacterMask", "CharacterHair1", "CharacterHair2", "CharacterHair3" })
        {
            Make(name, characterModel);
        }
        ShopManager shopManager = menuManager.GetComponent<ShopManager>();
        shopManager.character1Material = new Material("Character1Material");
        shopManager.character2Material = new Material("Character2Material");
        shopManager.character3Material = new Material("Character3Material");

        GameObject losePanel = Make("LosePanel");
        foreach (string name in new[] { "GameOverText", "GameOverScoreText", "GameOverScore", "GameOverBestScore", "BestScoreValue" })
        {
            Text(name, losePanel);
        }
        // Set by hand because the field name does not match the object's name.
        player.GetComponent<Player>().bestScoreText = Named("BestScoreValue").GetComponent<Text>();

        Make("IconPreview").AddComponent<IconPreview>().icons = new[] { new Sprite("Icon0"), new Sprite("Icon1"), new Sprite("Icon2") };
        Make("Target").With<PlaceTargetWithMouse>();
        Make("Floor").AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);

        GameObject prefabs = Make("Prefabs");
        // The holder goes inactive before its children are made, so every prefab below it is
        // inactive in the hierarchy and its scripts get no Awake, Start or Update.
        prefabs.SetActive(false);
        GameObject[] meteors = Enumerable.Range(1, 5).Select(i => Make("Meteor" + i, prefabs, "EnemyMeteor")
            .With<MeteorGravity>().With<EnemyMeteor>().With<Rigidbody2D>().With<Collider2D>()).ToArray();
        GameObject fallingShip = Make("FallingShip", prefabs, "FallingShip").With<ObjectGravity>().With<ObjectFalling>()
            .With<DetermineFallingShip>().With<Collider2D>();
        DetermineFallingShip fallingShips = fallingShip.GetComponent<DetermineFallingShip>();
        // The three ship variants are set by hand because FallingShip1 to 3 do not match the field
        // names.
        fallingShips.ship1 = Make("FallingShip1", fallingShip);
        fallingShips.ship2 = Make("FallingShip2", fallingShip);
        fallingShips.ship3 = Make("FallingShip3", fallingShip);
        Make("AirBaloon", prefabs, "Baloon").With<ObjectGravity>().With<Collider2D>();
        GameObject moneyPickup = Make("MoneyPickup", prefabs, "MoneyPickup").With<MoneyPickupGravity>().With<Collider2D>();
        Make("ParachuteBag", prefabs, "Parachute").With<ParachuteGravity>().With<Collider2D>();
        GameObject shieldPickup = Make("ShieldPickup", prefabs, "ShieldPickup").With<BonusPickupGravity>().With<Collider2D>();
        GameObject secondLifePickup = Make("SecondLifePickup", prefabs, "SecondLifePickup").With<BonusPickupGravity>().With<Collider2D>();
        // Array fields are set here because Join only fills fields whose type is a single object;
        // the bonus spawner gets all three pickups, the trigger only the shield and second life.
        gameControls.GetComponent<ObjectSpawner>().meteors = meteors;
        gameControls.GetComponent<BonusSpawner>().bonuses = new[] { shieldPickup, secondLifePickup, moneyPickup };
        bonusTrigger.GetComponent<SpawnBonusTrigger>().bonuses = new[] { shieldPickup, secondLifePickup };

        // Fields named otherwise than the object they are joined to; every other unset field takes
        // the object of its own name.
        Join(new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase)
        {
            ["playerAnimator"] = player,
            ["feedbackTextAnimator"] = feedbackText,
            ["ShipAnimator"] = ship,
            ["gameSound"] = ship,
            ["playerModel"] = playerSprite,
            ["meteorSpawner"] = gameControls,
            ["moneyText"] = Named("MoneyValue"),
            ["shopMoneyText"] = Named("MoneyValueShop"),
            ["hyperspace1"] = hyperspaceEffects[0],
            ["hyperspace2"] = hyperspaceEffects[1],
            ["hyperspace3"] = hyperspaceEffects[2],
        });
    }

    /// <summary>Fills each unset public object field of the scene's scripts with the object named as
    /// the alias or the field, case aside, or with that object's component of the field's type.</summary>
    private static void Join(Dictionary<string, GameObject> aliases)
    {
        // Every script of every built object is visited, the inactive prefabs too, so their fields
        // are filled before any copy of them is made.
        foreach (MonoBehaviour script in made.SelectMany(o => o.GetComponents<MonoBehaviour>()))
        {
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Fields already set, by hand above or by the script itself, are kept, and fields
                // that cannot hold a single engine object, such as numbers, strings and arrays,
                // are skipped.
                if (field.GetValue(script) != null || !typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType))
                {
                    continue;
                }
                // An alias comes first; otherwise the first built object whose name equals the
                // field name ignoring case, so a field named pointsText gets the object
                // PointsText.
                GameObject target = aliases.GetValueOrDefault(field.Name)
                    ?? made.FirstOrDefault(o => string.Equals(o.name, field.Name, StringComparison.OrdinalIgnoreCase));
                if (target != null)
                {
                    // A GameObject field gets the object itself; any other field gets the object's
                    // first component of the field's type, or null if it has none, so the field
                    // stays empty.
                    field.SetValue(script, field.FieldType == typeof(GameObject) ? target : target.GetComponent(field.FieldType));
                }
            }
        }
    }
}
