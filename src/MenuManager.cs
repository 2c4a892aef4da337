/*
 * Runs the main menu. Start hides the four submenu panels and shows the money saved under the
 * PlayerPrefs key "Money" on both the menu and shop labels. The public Show and Hide methods each
 * toggle one panel, and two of them pass straight through to Unity's Social API for the
 * leaderboard and achievements screens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class MenuManager : MonoBehaviour {

    //references to other game objects
    public Text moneyValue;
    public Text moneyValueShop;
    public GameObject titleText;
    public GameObject instructionsMenu;
    public GameObject shopMenu;
    public GameObject settingsMenu;
    public GameObject infoMenu;

	void Start () {
        //toggle menus
        instructionsMenu.SetActive(false);
        shopMenu.SetActive(false);
        settingsMenu.SetActive(false);
        infoMenu.SetActive(false);

        //display money value
        moneyValue.text = "$" + PlayerPrefs.GetInt("Money").ToString();
        moneyValueShop.text = "$" + PlayerPrefs.GetInt("Money").ToString();
    }

    public void ShowInstructionsMenu () {
        instructionsMenu.SetActive(true);
    }

    public void ShowShopMenu()
    {
        shopMenu.SetActive(true);
    }

    public void ShowSettingsMenu()
    {
        settingsMenu.SetActive(true);
    }

    public void ShowInfoMenu()
    {
        infoMenu.SetActive(true);
    }

    /// <summary>
    /// The Social calls only display something if a social platform is active on the device.
    /// </summary>
    public void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }

    public void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }

    public void HideInstructionsMenu()
    {
        instructionsMenu.SetActive(false);
    }

    public void HideShopMenu()
    {
        shopMenu.SetActive(false);
    }

    public void HideSettingsMenu()
    {
        settingsMenu.SetActive(false);
    }

    public void HideInfoMenu()
    {
        infoMenu.SetActive(false);
    }
}
