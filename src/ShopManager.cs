/*
 * Runs a shop menu where the player buys and picks a character, ship, portal and hyperspace look,
 * keeping every choice, purchase flag and the money balance in PlayerPrefs. Awake restores the
 * saved choices and hides the price tags of owned items, writing 0 for any purchase flag that is
 * missing. A Buy method checks the stored balance, sets the purchase flag and then calls the
 * matching Select method, which itself ignores unbought items. Each category has three checkmarks,
 * three scene objects and a random option stored as "4". Ships and hyperspace also write the
 * concrete pick to a second key.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Awake and CloseNotEnoughMoneyPanel hide this panel; a Buy method shows it when the item is
    /// unbought and the stored balance is below its price.
    /// </summary>
    public GameObject notEnoughMoneyPanel;

    /// <summary>
    /// ChangeMoneyAmount rewrites both texts from the "Money" key, and nothing in this class sets
    /// them before the first purchase.
    /// </summary>
    public Text shopMoneyText;
    public Text moneyText;

    /// <summary>
    /// The character select and random methods put one of these onto the model's
    /// SkinnedMeshRenderer; material N goes with the stored selection "N" for N from 1 to 3.
    /// </summary>
    public Material character1Material;
    public Material character2Material;
    public Material character3Material;
    /// <summary>
    /// The mask is on for characters 1 and 3 and off for character 2, and only the hair object of
    /// the chosen character is left active.
    /// </summary>
    public GameObject characterMask;
    public GameObject characterModel;
    public GameObject characterHair1;
    public GameObject characterHair2;
    public GameObject characterHair3;
    /// <summary>
    /// Each select method, and each branch of each random method, activates one object of its
    /// triple and deactivates the other two.
    /// </summary>
    public GameObject ship1;
    public GameObject ship2;
    public GameObject ship3;
    public GameObject portal1;
    public GameObject portal2;
    public GameObject portal3;
    public GameObject hyperspace1;
    public GameObject hyperspace2;
    public GameObject hyperspace3;

    /// <summary>
    /// Direct selects show one checkmark per category, while the random choice hides all three so
    /// no single item looks chosen.
    /// </summary>
    public GameObject character1Checked;
    public GameObject character2Checked;
    public GameObject character3Checked;
    public GameObject ship1Checked;
    public GameObject ship2Checked;
    public GameObject ship3Checked;
    public GameObject portal1Checked;
    public GameObject portal2Checked;
    public GameObject portal3Checked;
    public GameObject hyperspace1Checked;
    public GameObject hyperspace2Checked;
    public GameObject hyperspace3Checked;

    /// <summary>
    /// Price tags exist only for items 2 and 3 of each category; item 1 has no tag or purchase flag
    /// here. A tag is hidden once its purchase flag reads 1, by Awake or by the Buy method.
    /// </summary>
    public GameObject character2Price;
    public GameObject character3Price;
    public GameObject ship2Price;
    public GameObject ship3Price;
    public GameObject portal2Price;
    public GameObject portal3Price;
    public GameObject hyperspace2Price;
    public GameObject hyperspace3Price;

    /// <summary>
    /// A random method disables its category's Button component, and any direct select in that
    /// category enables it again, so the button state follows whether random is the current choice.
    /// </summary>
    public Button randomCharacterButton;
    public Button randomShipButton;
    public Button randomPortalButton;
    public Button randomHyperspaceButton;

    /// <summary>
    /// Saved choices are applied first, then the purchase flags are read or created. The Select
    /// methods read the flags from PlayerPrefs themselves rather than from anything set here. A
    /// saved "4" makes a fresh random pick on each load, so a random choice can show a different
    /// look every time the scene starts.
    /// </summary>
    void Awake()
    {
        // The panel starts hidden whatever state it was saved with in the scene.
        notEnoughMoneyPanel.SetActive(false);

        //Character Selected
        if(PlayerPrefs.HasKey("CharacterSelected"))
        {
            // Saved values "1" to "3" select that character directly. "2" and "3" take effect only
            // if the matching purchase flag is 1. Any other string matches no branch and leaves
            // the objects as they are in the scene.
            if(PlayerPrefs.GetString("CharacterSelected") == "1")
            {
                SelectCharacter1();
            }
            else if(PlayerPrefs.GetString("CharacterSelected") == "2")
            {
                SelectCharacter2();
            }
            else if(PlayerPrefs.GetString("CharacterSelected") == "3")
            {
                SelectCharacter3();
            }
            else if(PlayerPrefs.GetString("CharacterSelected") == "4")
            {
                // "4" rerolls among the owned characters and stores "4" again, so the random
                // choice persists across loads.
                SelectRandomCharacter();
            }
        }
        else
        {
            // With no saved key, character 1 is selected, and that call writes "1" so the next
            // load takes the first branch.
            SelectCharacter1();
        }

        //Ship Selected
        if(PlayerPrefs.HasKey("ShipSelected"))
        {
            // Ships use the same "1" to "4" scheme; the ship select and random methods also write
            // the concrete ship to "FallingShip".
            if(PlayerPrefs.GetString("ShipSelected") == "1")
            {
                SelectShip1();
            }
            else if(PlayerPrefs.GetString("ShipSelected") == "2")
            {
                SelectShip2();
            }
            else if(PlayerPrefs.GetString("ShipSelected") == "3")
            {
                SelectShip3();
            }
            else if(PlayerPrefs.GetString("ShipSelected") == "4")
            {
                SelectRandomShip();
            }
        }
        else
        {
            // No saved ship means ship 1, which also stores "1" under both ship keys.
            SelectShip1();
        }

        //Portal Selected
        if(PlayerPrefs.HasKey("PortalSelected"))
        {
            // Portals use the same scheme, but no second key records which portal is actually
            // shown.
            if(PlayerPrefs.GetString("PortalSelected") == "1")
            {
                SelectPortal1();
            }
            else if(PlayerPrefs.GetString("PortalSelected") == "2")
            {
                SelectPortal2();
            }
            else if(PlayerPrefs.GetString("PortalSelected") == "3")
            {
                SelectPortal3();
            }
            else if(PlayerPrefs.GetString("PortalSelected") == "4")
            {
                SelectRandomPortal();
            }
        }
        else
        {
            SelectPortal1();
        }

        //Hyperspace Selected
        if(PlayerPrefs.HasKey("HyperspaceSelected"))
        {
            // Hyperspace uses the same scheme; its select and random methods also write the
            // concrete pick to "HyperspaceGame".
            if(PlayerPrefs.GetString("HyperspaceSelected") == "1")
            {
                SelectHyperspace1();
            }
            else if(PlayerPrefs.GetString("HyperspaceSelected") == "2")
            {
                SelectHyperspace2();
            }
            else if(PlayerPrefs.GetString("HyperspaceSelected") == "3")
            {
                SelectHyperspace3();
            }
            else if(PlayerPrefs.GetString("HyperspaceSelected") == "4")
            {
                SelectRandomHyperspace();
            }
        }
        else
        {
            // No saved key means hyperspace 1, stored as "1" under both hyperspace keys.
            SelectHyperspace1();
        }

        // A flag of 1 hides the price tag and 0 keeps it, and a missing key is written as 0. Any
        // other value leaves the tag shown, and the Buy and Select methods then do nothing for
        // that item, because Buy acts only on 0 and Select only on 1.
        if(PlayerPrefs.HasKey("Character2Bought"))
        {
            if(PlayerPrefs.GetInt("Character2Bought") == 0)
            {
                //No hacer nada
            }
            else if(PlayerPrefs.GetInt("Character2Bought") == 1)
            {
                character2Price.SetActive(false);
            }
        }
        else
        {
            PlayerPrefs.SetInt("Character2Bought", 0);
        }

        if(PlayerPrefs.HasKey("Character3Bought"))
        {
            if(PlayerPrefs.GetInt("Character3Bought") == 0)
            {
                //No hacer nada
            }
            else if(PlayerPrefs.GetInt("Character3Bought") == 1)
            {
                character3Price.SetActive(false);
            }
        }
        else
        {
            PlayerPrefs.SetInt("Character3Bought", 0);
        }
        //Ships
        if(PlayerPrefs.HasKey("Ship2Bought"))
        {
            // Ship, portal and hyperspace flags follow the same rule as the character flags: only
            // 1 hides a tag, and a missing key becomes 0.
            if(PlayerPrefs.GetInt("Ship2Bought") == 0)
            {
                //No hacer nada
            }
            else if(PlayerPrefs.GetInt("Ship2Bought") == 1)
            {
                ship2Price.SetActive(false);
            }
        }
        else
        {
            PlayerPrefs.SetInt("Ship2Bought", 0);
        }

        if(PlayerPrefs.HasKey("Ship3Bought"))
        {
            if(PlayerPrefs.GetInt("Ship3Bought") == 0)
            {
                //No hacer nada
            }
            else if(PlayerPrefs.GetInt("Ship3Bought") == 1)
            {
                ship3Price.SetActive(false);
            }
        }
        else
        {
            PlayerPrefs.SetInt("Ship3Bought", 0);
        }
        //Portals
        if(PlayerPrefs.HasKey("Portal2Bought"))
        {
            if(PlayerPrefs.GetInt("Portal2Bought") == 0)
            {
                //No hacer nada
            }
            else if(PlayerPrefs.GetInt("Portal2Bought") == 1)
            {
                portal2Price.SetActive(false);
            }
        }
        else
        {
            PlayerPrefs.SetInt("Portal2Bought", 0);
        }

        if(PlayerPrefs.HasKey("Portal3Bought"))
        {
            if(PlayerPrefs.GetInt("Portal3Bought") == 0)
            {
                //No hacer nada
            }
            else if(PlayerPrefs.GetInt("Portal3Bought") == 1)
            {
                portal3Price.SetActive(false);
            }
        }
        else
        {
            PlayerPrefs.SetInt("Portal3Bought", 0);
        }
        //Hyperspace
        if(PlayerPrefs.HasKey("Hyperspace2Bought"))
        {
            if(PlayerPrefs.GetInt("Hyperspace2Bought") == 0)
            {
                //No hacer nada
            }
            else if(PlayerPrefs.GetInt("Hyperspace2Bought") == 1)
            {
                hyperspace2Price.SetActive(false);
            }
        }
        else
        {
            PlayerPrefs.SetInt("Hyperspace2Bought", 0);
        }

        if(PlayerPrefs.HasKey("Hyperspace3Bought"))
        {
            if(PlayerPrefs.GetInt("Hyperspace3Bought") == 0)
            {
                //No hacer nada
            }
            else if(PlayerPrefs.GetInt("Hyperspace3Bought") == 1)
            {
                hyperspace3Price.SetActive(false);
            }
        }
        else
        {
            PlayerPrefs.SetInt("Hyperspace3Bought", 0);
        }
    }

    /// <summary>
    /// This is the only method that closes the panel after a failed purchase.
    /// </summary>
    public void CloseNotEnoughMoneyPanel()
    {
        notEnoughMoneyPanel.SetActive(false);
    }

    /// <summary>
    /// Each text reads "Money" separately, and a missing key reads as 0 and shows "$0". With a
    /// balance of 35, both texts become "$35". Every successful Buy calls this, so the texts follow
    /// the stored balance.
    /// </summary>
    public void ChangeMoneyAmount()
    {
        shopMoneyText.text = "$" + PlayerPrefs.GetInt("Money").ToString();
        moneyText.text = "$" + PlayerPrefs.GetInt("Money").ToString();
    }

    /// <summary>
    /// Character 2 costs 20. With 30 stored, the flag becomes 1, the tag is hidden, the character
    /// is selected and 10 remains. With 15, the panel opens. If the character is already owned,
    /// neither branch matches and nothing happens.
    /// </summary>
    public void BuyCharacter2()
    {
        if(PlayerPrefs.GetInt("Character2Bought") == 0 && PlayerPrefs.GetInt("Money") >= 20)
        {
            // The flag has to be written before SelectCharacter2, because that method does nothing
            // unless the flag already reads 1.
            PlayerPrefs.SetInt("Character2Bought", 1);
            character2Price.SetActive(false);
            SelectCharacter2();
            // The balance is read again and written back less the price; for example, 30 becomes
            // 30 - 20 = 10.
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 20);
            ChangeMoneyAmount();
        }
        else if(PlayerPrefs.GetInt("Character2Bought") == 0 && PlayerPrefs.GetInt("Money") < 20)
        {
            notEnoughMoneyPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Character 3 costs 40 and follows the same order. With exactly 40 stored, the &gt;= check
    /// passes and the balance drops to 0.
    /// </summary>
    public void BuyCharacter3()
    {
        if(PlayerPrefs.GetInt("Character3Bought") == 0 && PlayerPrefs.GetInt("Money") >= 40)
        {
            // As with character 2, the flag must be set before SelectCharacter3 checks it.
            PlayerPrefs.SetInt("Character3Bought", 1);
            character3Price.SetActive(false);
            SelectCharacter3();
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 40);
            ChangeMoneyAmount();
        }
        else if(PlayerPrefs.GetInt("Character3Bought") == 0 && PlayerPrefs.GetInt("Money") < 40)
        {
            notEnoughMoneyPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Ship 2 costs 25; for example, a balance of 60 leaves 35.
    /// </summary>
    public void BuyShip2()
    {
        if(PlayerPrefs.GetInt("Ship2Bought") == 0 && PlayerPrefs.GetInt("Money") >= 25)
        {
            // Setting the flag first lets SelectShip2 pass its ownership check.
            PlayerPrefs.SetInt("Ship2Bought", 1);
            ship2Price.SetActive(false);
            SelectShip2();
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 25);
            ChangeMoneyAmount();
        }
        else if(PlayerPrefs.GetInt("Ship2Bought") == 0 && PlayerPrefs.GetInt("Money") < 25)
        {
            notEnoughMoneyPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Ship 3 costs 50. A balance of 45 fails both the purchase and the &gt;= check, so only the
    /// panel opens.
    /// </summary>
    public void BuyShip3()
    {
        if(PlayerPrefs.GetInt("Ship3Bought") == 0 && PlayerPrefs.GetInt("Money") >= 50)
        {
            PlayerPrefs.SetInt("Ship3Bought", 1);
            ship3Price.SetActive(false);
            SelectShip3();
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 50);
            ChangeMoneyAmount();
        }
        else if(PlayerPrefs.GetInt("Ship3Bought") == 0 && PlayerPrefs.GetInt("Money") < 50)
        {
            notEnoughMoneyPanel.SetActive(true);            
        }
    }

    /// <summary>
    /// Portal 2 costs 10; a balance of 10 buys it and leaves 0.
    /// </summary>
    public void BuyPortal2()
    {
        if(PlayerPrefs.GetInt("Portal2Bought") == 0 && PlayerPrefs.GetInt("Money") >= 10)
        {
            PlayerPrefs.SetInt("Portal2Bought", 1);
            portal2Price.SetActive(false);
            SelectPortal2();
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 10);
            ChangeMoneyAmount();
        }
        else if(PlayerPrefs.GetInt("Portal2Bought") == 0 && PlayerPrefs.GetInt("Money") < 10)
        {
            notEnoughMoneyPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Portal 3 also costs 10, so owning portal 2 has no effect on this price.
    /// </summary>
    public void BuyPortal3()
    {
        if(PlayerPrefs.GetInt("Portal3Bought") == 0 && PlayerPrefs.GetInt("Money") >= 10)
        {
            PlayerPrefs.SetInt("Portal3Bought", 1);
            portal3Price.SetActive(false);
            SelectPortal3();
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 10);
            ChangeMoneyAmount();
        }
        else if(PlayerPrefs.GetInt("Portal3Bought") == 0 && PlayerPrefs.GetInt("Money") < 10)
        {
            notEnoughMoneyPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Hyperspace 2 costs 15; for example, 20 stored leaves 5 after the purchase.
    /// </summary>
    public void BuyHyperspace2()
    {
        if(PlayerPrefs.GetInt("Hyperspace2Bought") == 0 && PlayerPrefs.GetInt("Money") >= 15)
        {
            PlayerPrefs.SetInt("Hyperspace2Bought", 1);
            hyperspace2Price.SetActive(false);
            SelectHyperspace2();
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 15);
            ChangeMoneyAmount();
        }
        else if(PlayerPrefs.GetInt("Hyperspace2Bought") == 0 && PlayerPrefs.GetInt("Money") < 15)
        {
            notEnoughMoneyPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Hyperspace 3 costs 30; with 29 stored, only the panel opens.
    /// </summary>
    public void BuyHyperspace3()
    {
        if(PlayerPrefs.GetInt("Hyperspace3Bought") == 0 && PlayerPrefs.GetInt("Money") >= 30)
        {
            PlayerPrefs.SetInt("Hyperspace3Bought", 1);
            hyperspace3Price.SetActive(false);
            SelectHyperspace3();
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - 30);
            ChangeMoneyAmount();
        }
        else if(PlayerPrefs.GetInt("Hyperspace3Bought") == 0 && PlayerPrefs.GetInt("Money") < 30)
        {
            notEnoughMoneyPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Character 1 has no ownership check. It shows its checkmark, enables the random button and
    /// stores "1". Then it applies the mask, material 1 and hair 1, the same look the random method
    /// gives for a roll of 1.
    /// </summary>
    public void SelectCharacter1()
    {
        character1Checked.SetActive(true);
        character2Checked.SetActive(false);
        character3Checked.SetActive(false);
        randomCharacterButton.enabled = true;
        PlayerPrefs.SetString("CharacterSelected", "1");
        //Cambiar materiales del escenario acordemente
        characterMask.SetActive(true);
        characterModel.GetComponent<SkinnedMeshRenderer>().material = character1Material;
        characterHair1.SetActive(true);
        characterHair2.SetActive(false);
        characterHair3.SetActive(false);
    }

    /// <summary>
    /// This method does nothing unless Character2Bought reads 1, so an unowned item or a stale
    /// saved "2" leaves the current look and checkmarks as they are.
    /// </summary>
    public void SelectCharacter2()
    {
        if(PlayerPrefs.GetInt("Character2Bought") == 1)
        {
            character1Checked.SetActive(false);
            character2Checked.SetActive(true);
            character3Checked.SetActive(false);
            randomCharacterButton.enabled = true;
            PlayerPrefs.SetString("CharacterSelected", "2");
            //Cambiar materiales del escenario acordemente
            characterMask.SetActive(false);
            characterModel.GetComponent<SkinnedMeshRenderer>().material = character2Material;
            characterHair1.SetActive(false);
            characterHair2.SetActive(true);
            characterHair3.SetActive(false);
        }
    }

    /// <summary>
    /// Like character 2, this applies only when Character3Bought reads 1. When it applies, the mask
    /// is on and hair 3 is shown.
    /// </summary>
    public void SelectCharacter3()
    {
        if(PlayerPrefs.GetInt("Character3Bought") == 1)
        {
            character1Checked.SetActive(false);
            character2Checked.SetActive(false);
            character3Checked.SetActive(true);
            randomCharacterButton.enabled = true;
            PlayerPrefs.SetString("CharacterSelected", "3");
            //Cambiar materiales del escenario acordemente
            characterMask.SetActive(true);
            characterModel.GetComponent<SkinnedMeshRenderer>().material = character3Material;
            characterHair1.SetActive(false);
            characterHair2.SetActive(false);
            characterHair3.SetActive(true);
        }
    }

    /// <summary>
    /// "ShipSelected" keeps the menu choice, which can be "4" for random. "FallingShip" always gets
    /// a concrete ship from 1 to 3, written by every ship select and random branch.
    /// </summary>
    public void SelectShip1()
    {
        ship1Checked.SetActive(true);
        ship2Checked.SetActive(false);
        ship3Checked.SetActive(false);
        randomShipButton.enabled = true;
        PlayerPrefs.SetString("ShipSelected", "1");
        //Cambiar materiales del escenario acordemente
        ship1.SetActive(true);
        ship2.SetActive(false);
        ship3.SetActive(false);
        PlayerPrefs.SetString("FallingShip", "1");
    }

    /// <summary>
    /// This applies only when Ship2Bought is 1, and then "FallingShip" becomes "2".
    /// </summary>
    public void SelectShip2()
    {
        if(PlayerPrefs.GetInt("Ship2Bought") == 1)
        {
            ship1Checked.SetActive(false);
            ship2Checked.SetActive(true);
            ship3Checked.SetActive(false);
            randomShipButton.enabled = true;
            PlayerPrefs.SetString("ShipSelected", "2");
            //Cambiar materiales del escenario acordemente
            ship1.SetActive(false);
            ship2.SetActive(true);
            ship3.SetActive(false);
            PlayerPrefs.SetString("FallingShip", "2");
        }
    }

    /// <summary>
    /// This applies only when Ship3Bought is 1, and then "FallingShip" becomes "3".
    /// </summary>
    public void SelectShip3()
    {
        if(PlayerPrefs.GetInt("Ship3Bought") == 1)
        {
            ship1Checked.SetActive(false);
            ship2Checked.SetActive(false);
            ship3Checked.SetActive(true);
            randomShipButton.enabled = true;
            PlayerPrefs.SetString("ShipSelected", "3");
            //Cambiar materiales del escenario acordemente
            ship1.SetActive(false);
            ship2.SetActive(false);
            ship3.SetActive(true);
            PlayerPrefs.SetString("FallingShip", "3");
        }
    }

    /// <summary>
    /// Portal 1 needs no purchase. Unlike ships and hyperspace, only the menu key is written, so
    /// the shown portal is known only from which object is active.
    /// </summary>
    public void SelectPortal1()
    {
        portal1Checked.SetActive(true);
        portal2Checked.SetActive(false);
        portal3Checked.SetActive(false);
        randomPortalButton.enabled = true;
        PlayerPrefs.SetString("PortalSelected", "1");
        //Cambiar materiales del escenario acordemente
        portal1.SetActive(true);
        portal2.SetActive(false);
        portal3.SetActive(false);
    }

    /// <summary>
    /// This applies only when Portal2Bought is 1; otherwise the current portal and checkmarks stay
    /// as they are.
    /// </summary>
    public void SelectPortal2()
    {
        if(PlayerPrefs.GetInt("Portal2Bought") == 1)
        {
            portal1Checked.SetActive(false);
            portal2Checked.SetActive(true);
            portal3Checked.SetActive(false);
            randomPortalButton.enabled = true;
            PlayerPrefs.SetString("PortalSelected", "2");
            //Cambiar materiales del escenario acordemente
            portal1.SetActive(false);
            portal2.SetActive(true);
            portal3.SetActive(false);
        }
    }

    /// <summary>
    /// This applies only when Portal3Bought is 1.
    /// </summary>
    public void SelectPortal3()
    {
        if(PlayerPrefs.GetInt("Portal3Bought") == 1)
        {
            portal1Checked.SetActive(false);
            portal2Checked.SetActive(false);
            portal3Checked.SetActive(true);
            randomPortalButton.enabled = true;
            PlayerPrefs.SetString("PortalSelected", "3");
            //Cambiar materiales del escenario acordemente
            portal1.SetActive(false);
            portal2.SetActive(false);
            portal3.SetActive(true);
        }
    }

    /// <summary>
    /// "HyperspaceSelected" keeps the menu choice, while "HyperspaceGame" gets the concrete
    /// hyperspace number 1 to 3.
    /// </summary>
    public void SelectHyperspace1()
    {
        hyperspace1Checked.SetActive(true);
        hyperspace2Checked.SetActive(false);
        hyperspace3Checked.SetActive(false);
        randomHyperspaceButton.enabled = true;
        PlayerPrefs.SetString("HyperspaceSelected", "1");
        //Cambiar materiales del escenario acordemente
        hyperspace1.SetActive(true);
        hyperspace2.SetActive(false);
        hyperspace3.SetActive(false);
        PlayerPrefs.SetString("HyperspaceGame", "1");
    }

    /// <summary>
    /// This applies only when Hyperspace2Bought is 1, and then "HyperspaceGame" becomes "2".
    /// </summary>
    public void SelectHyperspace2()
    {
        if(PlayerPrefs.GetInt("Hyperspace2Bought") == 1)
        {
            hyperspace1Checked.SetActive(false);
            hyperspace2Checked.SetActive(true);
            hyperspace3Checked.SetActive(false);
            randomHyperspaceButton.enabled = true;
            PlayerPrefs.SetString("HyperspaceSelected", "2");
            //Cambiar materiales del escenario acordemente
            hyperspace1.SetActive(false);
            hyperspace2.SetActive(true);
            hyperspace3.SetActive(false);
            PlayerPrefs.SetString("HyperspaceGame", "2");
        }
    }

    /// <summary>
    /// This applies only when Hyperspace3Bought is 1, and then "HyperspaceGame" becomes "3".
    /// </summary>
    public void SelectHyperspace3()
    {
        if(PlayerPrefs.GetInt("Hyperspace3Bought") == 1)
        {
            hyperspace1Checked.SetActive(false);
            hyperspace2Checked.SetActive(false);
            hyperspace3Checked.SetActive(true);
            randomHyperspaceButton.enabled = true;
            PlayerPrefs.SetString("HyperspaceSelected", "3");
            //Cambiar materiales del escenario acordemente
            hyperspace1.SetActive(false);
            hyperspace2.SetActive(false);
            hyperspace3.SetActive(true);
            PlayerPrefs.SetString("HyperspaceGame", "3");
        }
    }

    /// <summary>
    /// Hides all three checkmarks, disables the random button and stores "4" so Awake rerolls on
    /// the next load. It then picks only among owned characters, using the two purchase flags to
    /// choose a branch. If a flag is neither 0 nor 1, no branch matches and the model keeps its
    /// current look.
    /// </summary>
    public void SelectRandomCharacter()
    {
        character1Checked.SetActive(false);
        character2Checked.SetActive(false);
        character3Checked.SetActive(false);
        randomCharacterButton.enabled = false;
        PlayerPrefs.SetString("CharacterSelected", "4");

        if(PlayerPrefs.GetInt("Character2Bought") == 1 && PlayerPrefs.GetInt("Character3Bought") == 1)
        {
            // The int overload of Random.Range excludes the maximum, so r is 1, 2 or 3, each about
            // one third of the time.
            int r = Random.Range(1,4);
            if(r == 1)
            {
                characterMask.SetActive(true);
                characterModel.GetComponent<SkinnedMeshRenderer>().material = character1Material;
                characterHair1.SetActive(true);
                characterHair2.SetActive(false);
                characterHair3.SetActive(false);
            }
            else if(r == 2)
            {
                characterMask.SetActive(false);
                characterModel.GetComponent<SkinnedMeshRenderer>().material = character2Material;
                characterHair1.SetActive(false);
                characterHair2.SetActive(true);
                characterHair3.SetActive(false);
            }
            else if(r == 3)
            {
                characterMask.SetActive(true);
                characterModel.GetComponent<SkinnedMeshRenderer>().material = character3Material;
                characterHair1.SetActive(false);
                characterHair2.SetActive(false);
                characterHair3.SetActive(true);
            }
        }
        else if(PlayerPrefs.GetInt("Character2Bought") == 1 && PlayerPrefs.GetInt("Character3Bought") == 0)
        {
            // Here Random.Range(1,3) yields 1 or 2, and 2 maps to character 2.
            int r = Random.Range(1,3);
            if(r == 1)
            {
                characterMask.SetActive(true);
                characterModel.GetComponent<SkinnedMeshRenderer>().material = character1Material;
                characterHair1.SetActive(true);
                characterHair2.SetActive(false);
                characterHair3.SetActive(false);
            }
            else if(r == 2)
            {
                characterMask.SetActive(false);
                characterModel.GetComponent<SkinnedMeshRenderer>().material = character2Material;
                characterHair1.SetActive(false);
                characterHair2.SetActive(true);
                characterHair3.SetActive(false);
            }
        }
        else if(PlayerPrefs.GetInt("Character2Bought") == 0 && PlayerPrefs.GetInt("Character3Bought") == 1)
        {
            // Only character 3 is owned here, so r == 2 maps to character 3 rather than character
            // 2.
            int r = Random.Range(1,3);
            if(r == 1)
            {
                characterMask.SetActive(true);
                characterModel.GetComponent<SkinnedMeshRenderer>().material = character1Material;
                characterHair1.SetActive(true);
                characterHair2.SetActive(false);
                characterHair3.SetActive(false);
            }
            else if(r == 2)
            {
                characterMask.SetActive(true);
                characterModel.GetComponent<SkinnedMeshRenderer>().material = character3Material;
                characterHair1.SetActive(false);
                characterHair2.SetActive(false);
                characterHair3.SetActive(true);
            }
        }
        else if(PlayerPrefs.GetInt("Character2Bought") == 0 && PlayerPrefs.GetInt("Character3Bought") == 0)
        {
            // With nothing bought, the result is always character 1, with no random roll.
            characterMask.SetActive(true);
            characterModel.GetComponent<SkinnedMeshRenderer>().material = character1Material;
            characterHair1.SetActive(true);
            characterHair2.SetActive(false);
            characterHair3.SetActive(false);
        }
    }

    /// <summary>
    /// This works like the character version, but each branch also writes the concrete ship to
    /// "FallingShip" while "ShipSelected" stays "4".
    /// </summary>
    public void SelectRandomShip()
    {
        ship1Checked.SetActive(false);
        ship2Checked.SetActive(false);
        ship3Checked.SetActive(false);
        randomShipButton.enabled = false;
        PlayerPrefs.SetString("ShipSelected", "4");

        if(PlayerPrefs.GetInt("Ship2Bought") == 1 && PlayerPrefs.GetInt("Ship3Bought") == 1)
        {
            // r is 1 to 3, so any of the three ships can appear, and "FallingShip" gets the same
            // number.
            int r = Random.Range(1,4);
            if(r == 1)
            {
                ship1.SetActive(true);
                ship2.SetActive(false);
                ship3.SetActive(false);
                PlayerPrefs.SetString("FallingShip", "1");
            }
            else if(r == 2)
            {
                ship1.SetActive(false);
                ship2.SetActive(true);
                ship3.SetActive(false);
                PlayerPrefs.SetString("FallingShip", "2");
            }
            else if(r == 3)
            {
                ship1.SetActive(false);
                ship2.SetActive(false);
                ship3.SetActive(true);
                PlayerPrefs.SetString("FallingShip", "3");
            }
        }
        else if(PlayerPrefs.GetInt("Ship2Bought") == 1 && PlayerPrefs.GetInt("Ship3Bought") == 0)
        {
            // With only ship 2 owned, r of 1 or 2 maps directly to ships 1 and 2.
            int r = Random.Range(1,3);
            if(r == 1)
            {
                ship1.SetActive(true);
                ship2.SetActive(false);
                ship3.SetActive(false);
                PlayerPrefs.SetString("FallingShip", "1");
            }
            else if(r == 2)
            {
                ship1.SetActive(false);
                ship2.SetActive(true);
                ship3.SetActive(false);
                PlayerPrefs.SetString("FallingShip", "2");
            }
        }
        else if(PlayerPrefs.GetInt("Ship2Bought") == 0 && PlayerPrefs.GetInt("Ship3Bought") == 1)
        {
            // With only ship 3 owned, r == 2 activates ship 3 and stores "FallingShip" as "3", so
            // the stored value follows the ship rather than r.
            int r = Random.Range(1,3);
            if(r == 1)
            {
                ship1.SetActive(true);
                ship2.SetActive(false);
                ship3.SetActive(false);
                PlayerPrefs.SetString("FallingShip", "1");
            }
            else if(r == 2)
            {
                ship1.SetActive(false);
                ship2.SetActive(false);
                ship3.SetActive(true);
                PlayerPrefs.SetString("FallingShip", "3");
            }
        }
        else if(PlayerPrefs.GetInt("Ship2Bought") == 0 && PlayerPrefs.GetInt("Ship3Bought") == 0)
        {
            // With no extra ship owned, the result is always ship 1 and "FallingShip" "1".
            ship1.SetActive(true);
            ship2.SetActive(false);
            ship3.SetActive(false);
            PlayerPrefs.SetString("FallingShip", "1");
        }
    }

    /// <summary>
    /// This follows the same owned-only pick as the other random methods, but it only switches the
    /// portal objects and writes no concrete portal key.
    /// </summary>
    public void SelectRandomPortal()
    {
        portal1Checked.SetActive(false);
        portal2Checked.SetActive(false);
        portal3Checked.SetActive(false);
        randomPortalButton.enabled = false;
        PlayerPrefs.SetString("PortalSelected", "4");

        if(PlayerPrefs.GetInt("Portal2Bought") == 1 && PlayerPrefs.GetInt("Portal3Bought") == 1)
        {
            // The roll is 1 to 3 because both extra portals are owned.
            int r = Random.Range(1,4);
            if(r == 1)
            {
                portal1.SetActive(true);
                portal2.SetActive(false);
                portal3.SetActive(false);
            }
            else if(r == 2)
            {
                portal1.SetActive(false);
                portal2.SetActive(true);
                portal3.SetActive(false);
            }
            else if(r == 3)
            {
                portal1.SetActive(false);
                portal2.SetActive(false);
                portal3.SetActive(true);
            }
        }
        else if(PlayerPrefs.GetInt("Portal2Bought") == 1 && PlayerPrefs.GetInt("Portal3Bought") == 0)
        {
            int r = Random.Range(1,3);
            if(r == 1)
            {
                portal1.SetActive(true);
                portal2.SetActive(false);
                portal3.SetActive(false);
            }
            else if(r == 2)
            {
                portal1.SetActive(false);
                portal2.SetActive(true);
                portal3.SetActive(false);
            }
        }
        else if(PlayerPrefs.GetInt("Portal2Bought") == 0 && PlayerPrefs.GetInt("Portal3Bought") == 1)
        {
            // r == 2 maps to portal 3 here, since portal 2 isn't owned.
            int r = Random.Range(1,3);
            if(r == 1)
            {
                portal1.SetActive(true);
                portal2.SetActive(false);
                portal3.SetActive(false);
            }
            else if(r == 2)
            {
                portal1.SetActive(false);
                portal2.SetActive(false);
                portal3.SetActive(true);
            }
        }
        else if(PlayerPrefs.GetInt("Portal2Bought") == 0 && PlayerPrefs.GetInt("Portal3Bought") == 0)
        {
            // With no extra portal owned, the result is always portal 1.
            portal1.SetActive(true);
            portal2.SetActive(false);
            portal3.SetActive(false);
        }
    }

    /// <summary>
    /// This works like the ship version: "HyperspaceSelected" stays "4" while each branch writes
    /// its concrete pick to "HyperspaceGame".
    /// </summary>
    public void SelectRandomHyperspace()
    {
        hyperspace1Checked.SetActive(false);
        hyperspace2Checked.SetActive(false);
        hyperspace3Checked.SetActive(false);
        randomHyperspaceButton.enabled = false;
        PlayerPrefs.SetString("HyperspaceSelected", "4");

        if(PlayerPrefs.GetInt("Hyperspace2Bought") == 1 && PlayerPrefs.GetInt("Hyperspace3Bought") == 1)
        {
            // Both extras are owned, so r from 1 to 3 picks any of the three, and the same number
            // is stored.
            int r = Random.Range(1,4);
            if(r == 1)
            {
                hyperspace1.SetActive(true);
                hyperspace2.SetActive(false);
                hyperspace3.SetActive(false);
                PlayerPrefs.SetString("HyperspaceGame", "1");
            }
            else if(r == 2)
            {
                hyperspace1.SetActive(false);
                hyperspace2.SetActive(true);
                hyperspace3.SetActive(false);
                PlayerPrefs.SetString("HyperspaceGame", "2");
            }
            else if(r == 3)
            {
                hyperspace1.SetActive(false);
                hyperspace2.SetActive(false);
                hyperspace3.SetActive(true);
                PlayerPrefs.SetString("HyperspaceGame", "3");
            }            
        }
        else if(PlayerPrefs.GetInt("Hyperspace2Bought") == 1 && PlayerPrefs.GetInt("Hyperspace3Bought") == 0)
        {
            // With only hyperspace 2 owned, the two-way roll maps to 1 or 2.
            int r = Random.Range(1,3);
            if(r == 1)
            {
                hyperspace1.SetActive(true);
                hyperspace2.SetActive(false);
                hyperspace3.SetActive(false);
                PlayerPrefs.SetString("HyperspaceGame", "1");
            }
            else if(r == 2)
            {
                hyperspace1.SetActive(false);
                hyperspace2.SetActive(true);
                hyperspace3.SetActive(false);
                PlayerPrefs.SetString("HyperspaceGame", "2");
            }
        }
        else if(PlayerPrefs.GetInt("Hyperspace2Bought") == 0 && PlayerPrefs.GetInt("Hyperspace3Bought") == 1)
        {
            // r == 2 maps to hyperspace 3 and stores "3", because hyperspace 2 isn't owned.
            int r = Random.Range(1,3);
            if(r == 1)
            {
                hyperspace1.SetActive(true);
                hyperspace2.SetActive(false);
                hyperspace3.SetActive(false);
                PlayerPrefs.SetString("HyperspaceGame", "1");
            }
            else if(r == 2)
            {
                hyperspace1.SetActive(false);
                hyperspace2.SetActive(false);
                hyperspace3.SetActive(true);
                PlayerPrefs.SetString("HyperspaceGame", "3");
            }
        }
        else if(PlayerPrefs.GetInt("Hyperspace2Bought") == 0 && PlayerPrefs.GetInt("Hyperspace3Bought") == 0)
        {
            // With no extra hyperspace owned, the result is always hyperspace 1 and
            // "HyperspaceGame" "1".
            hyperspace1.SetActive(true);
            hyperspace2.SetActive(false);
            hyperspace3.SetActive(false);
            PlayerPrefs.SetString("HyperspaceGame", "1");
        }
    }
}
