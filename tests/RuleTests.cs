/*
 * Drives the game through scripted commands and checks the shop, settings, player, shield,
 * feedback, meteor, hyperspace and bonus behaviour. Each test may seed PlayerPrefs, start the
 * scene or a run, and then send named messages to scene objects or wait simulated seconds. It then
 * asserts on which objects are active, on displayed texts and on saved preferences. Preferences
 * are written before GameScene.Start so that the scene reads them when it loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The shop's rules for money, ownership and the random pick.</summary>
public class ShopManagerTests : GameTest
{
    [Fact]
    public void TooLittleMoneyOpensThePanelAndKeepsTheMoneyAndThePriceTag()
    {
        // With 24 money the second ship is refused, so the panel opens and neither the money nor
        // the Ship2Bought flag changes.
        PlayerPrefs.SetInt("Money", 24);
        GameScene.Start();
        Run("send MenuManager BuyShip2");
        Assert.True(On("NotEnoughMoneyPanel"));
        Assert.Equal(24, PlayerPrefs.GetInt("Money"));
        // The price tag staying visible and the first ship staying checked show that a refused
        // purchase leaves the shop display as it was.
        Assert.True(On("Ship2Price") && On("Ship1Checked"));
        Assert.Equal(0, PlayerPrefs.GetInt("Ship2Bought"));

        Run("send MenuManager CloseNotEnoughMoneyPanel");
        Assert.False(On("NotEnoughMoneyPanel"));
    }

    [Fact]
    public void BuyingAnOwnedItemChangesNothing()
    {
        PlayerPrefs.SetInt("Money", 20);
        // This runs buy, select the first item, then buy the already-owned item again; the second
        // buy must neither charge nor change the selection.
        Run("send MenuManager BuyHyperspace2", "send MenuManager SelectHyperspace1", "send MenuManager BuyHyperspace2");
        // 20 - 5 = 15, so only the first purchase was charged.
        Assert.Equal(5, PlayerPrefs.GetInt("Money"));
        Assert.True(On("Hyperspace1Checked") && On("HyperspaceEffect1"));
        Assert.Equal("1", PlayerPrefs.GetString("HyperspaceGame"));
    }

    [Fact]
    public void SelectingAnItemNotBoughtChangesNothing()
    {
        // Neither item is bought here, so both selections are ignored and the first character and
        // first portal stay active.
        Run("send MenuManager SelectCharacter2", "send MenuManager SelectPortal3");
        Assert.True(On("Character1Checked") && On("CharacterHair1") && On("Portal1Checked") && On("Portal1"));
        Assert.False(On("Character2Checked") || On("Portal3"));
        // The material name shows that the character mesh was not repainted.
        Assert.Equal("Character1Material", Named("CharacterModel").GetComponent<SkinnedMeshRenderer>().material.name);
        Assert.Equal("1", PlayerPrefs.GetString("CharacterSelected"));
    }

    [Fact]
    public void TheRandomPickWithNothingElseOwnedIsTheFirstItemAndStaysRandomAtTheNextLoad()
    {
        // Selecting the unbought second effect is ignored, which leaves the random pick only the
        // first effect to choose.
        Run("send MenuManager SelectHyperspace2", "send MenuManager SelectRandomHyperspace");
        Assert.True(On("HyperspaceEffect1"));
        // Once random is the active choice, no single item shows as checked and the random button
        // is disabled.
        Assert.False(On("Hyperspace1Checked") || Named("RandomHyperspaceButton").GetComponent<Button>().enabled);
        Assert.Equal("1", PlayerPrefs.GetString("HyperspaceGame"));

        // After the reload the selection is saved as "4" and the random state is shown again,
        // while HyperspaceGame keeps the concrete pick "1".
        GameScene.Start();
        Assert.Equal("4", PlayerPrefs.GetString("HyperspaceSelected"));
        Assert.False(On("Hyperspace1Checked") || Named("RandomHyperspaceButton").GetComponent<Button>().enabled);
    }
}

public class SettingsManagerTests : GameTest
{
    [Fact]
    public void ASavedLanguageOtherThanEnglishLoadsRussianAndIsNotSwitched()
    {
        // "DE" is neither English nor Russian, and the scene shows Russian texts for it.
        PlayerPrefs.SetString("Language", "DE");
        GameScene.Start();
        Assert.Equal("RU", TextOf("LanguageText"));
        Assert.Equal("Магазин", TextOf("ShopText"));

        // ChangeLanguage leaves the unrecognised saved value and the label as they were.
        Run("send MenuManager ChangeLanguage");
        Assert.Equal("DE", PlayerPrefs.GetString("Language"));
        Assert.Equal("RU", TextOf("LanguageText"));
    }

    [Fact]
    public void ToggleSoundBackOnRestoresTheVolumeAndTheIcons()
    {
        // Two toggles return sound to on, with full volume 1 and the on icon.
        Run("send MenuManager ToggleSound", "send MenuManager ToggleSound");
        Assert.Equal("ON", PlayerPrefs.GetString("Sound"));
        Assert.Equal(1, AudioListener.volume);
        Assert.True(On("SoundOnImage"));
        Assert.False(On("SoundOffImage"));
    }
}

public class PlayerTests : GameTest
{
    [Fact]
    public void ASecondLifeAbsorbsOneMeteorAndTheNextEndsTheRun()
    {
        StartGame();
        // The wait lets a Meteor1 clone exist before Find looks for it.
        Run("wait 1.5");
        PickUp("SecondLifePickup");
        GameObject meteor = GameObject.Find("Meteor1(Clone)");
        // While a second life is held, a meteor touching the player is deactivated instead of
        // ending the run.
        Run("send Meteor1(Clone) OnTriggerEnter2D Player");
        Assert.False(meteor.activeSelf);

        // The first player-side hit uses up the second life without the lose panel, and the
        // identical next hit ends the run.
        Run("send Player OnTriggerEnter2D Meteor1(Clone)");
        Assert.False(Player.hasSecondLife || On("LosePanel"));
        Run("send Player OnTriggerEnter2D Meteor1(Clone)");
        Assert.True(On("LosePanel"));
    }

    [Fact]
    public void ALowerScoreKeepsTheBestScore()
    {
        // 99999 is far above what a one-second run scores, so the saved best score and its label
        // must stay.
        PlayerPrefs.SetInt("BestScore", 99999);
        StartGame();
        Run("wait 1", "send Player OnTriggerEnter2D Ground");
        Assert.Equal(99999, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal("99999", TextOf("BestScoreValue"));
        Assert.True(On("LosePanel"));
    }

    [Fact]
    public void TheFallingShipAndTheBalloonEndTheRun()
    {
        StartGame();
        // The achievement is recorded through Social when the falling ship ends the run.
        Run("wait 5.1", "send Player OnTriggerEnter2D FallingShip(Clone)");
        Assert.True(On("LosePanel"));
        Assert.True(Social.Achievements.ContainsKey("YOUR_ACHIEVEMENT_ID"));

        // The short wait lets the restart finish before a new run starts.
        Run("send Player RestartLevel", "wait 0.02");
        StartGame();
        Run("send Player OnTriggerEnter2D AtmosphereFullEntryTrigger", "wait 0.2", "send Player OnTriggerEnter2D AirBaloon(Clone)");
        Assert.True(On("LosePanel"));
    }
}

public class ShieldTests : GameTest
{
    [Fact]
    public void TheShieldTakesMeteorsAndIsHiddenAtTheTenthNotBefore()
    {
        StartGame();
        Run("wait 1.5");
        // The pickup activates the Shield object that the following messages target.
        PickUp("ShieldPickup");
        GameObject meteor = GameObject.Find("Meteor1(Clone)");
        Run("send Meteor1(Clone) OnTriggerEnter2D Shield");
        Assert.False(meteor.activeSelf);
        // The first meteor-side hit only removes the meteor; shield-side hits 1 to 9 keep the
        // shield, and hit 10 hides it.
        for (int hit = 1; hit <= 9; hit++)
        {
            Run("send Shield OnTriggerEnter2D Meteor1(Clone)");
        }
        Assert.True(On("Shield"));
        Run("send Shield OnTriggerEnter2D Meteor1(Clone)");
        Assert.False(On("Shield"));
    }
}

public class FeedbackManagerTests : GameTest
{
    [Fact]
    public void TheFeedbackIsInRussianWhenTheLanguageIsRussian()
    {
        // One ChangeLanguage from the default switches the texts to Russian.
        Run("send MenuManager ChangeLanguage");
        StartGame();
        Run("wait 0.6");
        // Two near-miss exits in a row build the x2 multiplier, and the wait lets the text update.
        Run("send Meteor1(Clone) OnTriggerExit2D PlayerMeteorArea", "send Meteor1(Clone) OnTriggerExit2D PlayerMeteorArea", "wait 0.02");
        Assert.Equal("БЛИЗКИЙ ПРОЛЕТ x2", TextOf("FeedbackText"));
        // DisableAnimator leaves the base text without the multiplier suffix.
        Run("send FeedbackText DisableAnimator");
        Assert.Equal("БЛИЗКИЙ ПРОЛЕТ", TextOf("FeedbackText"));
        Run("send Player OnTriggerEnter2D AtmosphereEntryTrigger", "wait 0.02");
        Assert.Equal("ВХОД В АТМОСФЕРУ", TextOf("FeedbackText"));
    }
}

public class EnemyMeteorTests : GameTest
{
    [Fact]
    public void AMeteorFromAboveReturnsToThePoolOnceBelowTheView()
    {
        StartGame();
        EnemyMeteor above = null;
        // This scans up to 100 frames of 0.02 s for an active meteor above the top edge and inside
        // the horizontal bounds.
        for (int frame = 0; frame < 100 && above == null; frame++)
        {
            Run("wait 0.02");
            above = Active<EnemyMeteor>().FirstOrDefault(m => m.transform.position.y > ViewY(1) && m.transform.position.x > ViewX(0) && m.transform.position.x < ViewX(1));
        }
        // During up to 1000 frames the meteor must never get more than 1 unit below the line just
        // under the view.
        for (int frame = 0; frame < 1000 && above.gameObject.activeSelf; frame++)
        {
            Assert.True(above.transform.position.y > ViewY(-0.1f) - 1);
            Run("wait 0.02");
        }
        Assert.False(above.gameObject.activeSelf);
        // Deactivation happens within half a unit past that line.
        Assert.True(above.transform.position.y < ViewY(-0.1f) + 0.5f);
    }
}

public class HyperspaceTests : GameTest
{
    [Fact]
    public void TheThirdLevelSchedulesMeteorTypesOneToThree()
    {
        StartGame();
        Run("wait 0.02");
        // Each pass through atmosphere entry, full entry, hyperspace entry and exit advances one
        // level, so two passes go from level 1 to 3.
        for (int level = 2; level <= 3; level++)
        {
            Run("send Player OnTriggerEnter2D AtmosphereEntryTrigger", "send Player OnTriggerEnter2D AtmosphereFullEntryTrigger",
                "send HyperspaceEnterTrigger OnTriggerEnter2D Player", "send HyperspaceExitTrigger OnTriggerEnter2D Player", "wait 0.02");
        }
        // After 4.5 s level 3 has spawned a third meteor type but no fourth.
        Run("wait 4.5");
        Assert.Equal(3, ObjectSpawner.levelProgression);
        Assert.NotNull(GameObject.Find("Meteor3(Clone)"));
        Assert.Null(GameObject.Find("Meteor4(Clone)"));
    }

    [Fact]
    public void TheScoreHoldsInHyperspaceAndGoesOnFromThereInTheNextLevel()
    {
        StartGame();
        Run("wait 1", "send HyperspaceEnterTrigger OnTriggerEnter2D Player", "wait 0.02");
        // Points are read right after hyperspace entry, then must stay fixed for a second in both
        // the value and the label.
        int entry = PointsManager.points;
        Run("wait 1");
        Assert.Equal(entry, PointsManager.points);
        Assert.Equal(entry.ToString(), TextOf("PointsText"));

        Run("send HyperspaceExitTrigger OnTriggerEnter2D Player", "wait 1");
        // One second after exit adds 15 to 25 points, so scoring goes on from the held value.
        Assert.InRange(PointsManager.points, entry + 15, entry + 25);
    }
}

public class BonusSpawnerTests : GameTest
{
    [Fact]
    public void EachOfTheThreeBonusesSpawnsBelowTheView()
    {
        // Forty draws give each of the three bonuses a chance to appear.
        for (int i = 0; i < 40; i++)
        {
            Run("send GameControls SpawnBonusBelow");
        }
        foreach (string bonus in new[] { "ShieldPickup", "SecondLifePickup", "MoneyPickup" })
        {
            GameObject spawned = GameObject.Find(bonus + "(Clone)");
            Assert.NotNull(spawned);
            // ViewY(0) is the bottom edge of the view.
            Assert.True(spawned.transform.position.y <= ViewY(0));
        }
    }
}
