/*
 * Chooses and saves the UI language and sound setting in PlayerPrefs, under "Language" as "EN" or
 * "RU" and under "Sound" as "ON" or "OFF". It applies them by rewriting every linked Text label
 * and by setting AudioListener.volume. Start reads the saved values. On a first run it takes the
 * language from the system language, turns sound on and saves both. ChangeLanguage and ToggleSound
 * first write the new stored value and then apply it, which keeps the saved setting and the
 * visible state in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour {

    public Text LanguageText;

    public GameObject SoundOnImage;
    public GameObject SoundOffImage;

    public Text settingsText;
    public Text startGameText;
    public Text instructionsTitleText;
    public Text goalText;
    public Text instructions1Text;
    public Text instructions2Text;
    public Text instructions3Text;
    public Text instructions4Text;
    public Text gameOverText;
    public Text gameOverScoreText;
    public Text gameOverBestScore;
    public Text feedbackText;
    public Text shopText;
    public Text characterShopText;
    public Text shipShopText;
    public Text portalShopText;
    public Text hyperspaceShopText;
    public Text notEnoughMoneyText;
    public Text scoreText;
    public Text bestScoreText;

    // Use this for initialization
    void Start () {
        //check if player pref has language key
        if (PlayerPrefs.HasKey("Language"))
        {
            //if the language is english then fetch english text assignments
            if (PlayerPrefs.GetString("Language") == "EN")
            {
                SetEnglishLanguage();
            }
            else {
                // Any stored language other than "EN" falls through to Russian here.
                SetRussianLanguage();
            }
        }
        else {
            //check current language upon game entry
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                //save russian version
                PlayerPrefs.SetString("Language", "RU");

                // Only SystemLanguage.Russian maps to "RU", and every other system language gets
                // English.
                SetRussianLanguage();
            }
            else {
                //save english version
                PlayerPrefs.SetString("Language", "EN");

                SetEnglishLanguage();
            }
        }

        //check if player pref has sound key
        if (PlayerPrefs.HasKey("Sound"))
        {
            //check if sound is off
            if (PlayerPrefs.GetString("Sound") == "OFF")
            {
                // A saved "ON" calls nothing, so the volume and both images stay as they were.
                // Only "OFF" is applied at start.
                TurnSoundOff();
            }
        }
        else {
            //save sound ON into player pref
            PlayerPrefs.SetString("Sound", "ON");

            //sound is on
            SoundOffImage.SetActive(false);
        }
    }

    public void ChangeLanguage() {
        // Only the two known codes are flipped, so any other stored value leaves both the language
        // and the labels unchanged.
        if (PlayerPrefs.GetString("Language") == "EN")
        {
            //save russian version
            PlayerPrefs.SetString("Language", "RU");

            SetRussianLanguage();
        }
        else if (PlayerPrefs.GetString("Language") == "RU") {
            //save english version
            PlayerPrefs.SetString("Language", "EN");

            SetEnglishLanguage();
        }
    }

    public void SetRussianLanguage() {
        // Both language methods must assign the same set of labels. A label set in only one of
        // them would keep the old language after a switch. LanguageText shows the code that was
        // just applied.
        LanguageText.text = "RU";

        //sets text
        settingsText.text = "Настройки";
        startGameText.text = "НАЖМИТЕ ЧТОБЫ НАЧАТЬ";
        instructionsTitleText.text = "КАК ИГРАТЬ";
        goalText.text = "Цель: пережить крушение корабля в гиперпространстве";
        instructions1Text.text = "1) Управляйте персонажем с помощью свайпов";
        instructions2Text.text = "2) Ловите бонусы и валюту";
        instructions3Text.text = "3) При приземлении попадите в портал";
        instructions4Text.text = "4) Поймайте парашют чтобы увеличить шансы успешно приземлиться!";
        gameOverText.text = "ИГРА ОКОНЧЕНА";
        gameOverScoreText.text = "Счет:";
        gameOverBestScore.text = "Лучший счет:";
        feedbackText.text = "БЛИЗКИЙ ПРОЛЕТ";
        shopText.text = "Магазин";
        characterShopText.text = "Персонаж";
        shipShopText.text = "Космический корабль";
        portalShopText.text = "Портал";
        hyperspaceShopText.text = "Гиперпространство";
        notEnoughMoneyText.text = "Недостаточно денег";
        scoreText.text = "Счет";
        bestScoreText.text = "Лучший счет";
    }

    public void SetEnglishLanguage() {
        LanguageText.text = "EN";

        //sets text
        settingsText.text = "Settings";
        startGameText.text = "TAP TO START";
        instructionsTitleText.text = "HOW TO PLAY";
        goalText.text = "Goal: survive spaceship crash in hyperspace";
        instructions1Text.text = "1) Control the player with swipes";
        instructions2Text.text = "2) Catch bonuses and currency";
        instructions3Text.text = "3) Land in the portal on descend";
        instructions4Text.text = "4) Catch parachute to increase chances of safe landing!";
        gameOverText.text = "GAME OVER";
        gameOverScoreText.text = "Score:";
        gameOverBestScore.text = "Best score:";
        feedbackText.text = "CLOSE ONE";
        shopText.text = "Shop";
        characterShopText.text = "Character";
        shipShopText.text = "Spaceship";
        portalShopText.text = "Portal";
        hyperspaceShopText.text = "Hyperspace";
        notEnoughMoneyText.text = "Not enough money";
        scoreText.text = "Score";
        bestScoreText.text = "Best score";
    }

    public void ToggleSound() {
        // Like ChangeLanguage, a stored value that is neither "ON" nor "OFF" changes nothing.
        // Start makes sure the key exists first.
        if (PlayerPrefs.GetString("Sound") == "ON")
        {
            //save sound OFF into player pref
            PlayerPrefs.SetString("Sound", "OFF");

            TurnSoundOff();
        }
        else if (PlayerPrefs.GetString("Sound") == "OFF")
        {
            //save sound ON into player pref
            PlayerPrefs.SetString("Sound", "ON");

            TurnSoundOn();
        }
    }

    /// <summary>
    /// AudioListener.volume is global, so this unmutes all game audio. It writes nothing to
    /// PlayerPrefs, so calling it directly does not persist the setting.
    /// </summary>
    public void TurnSoundOn() {
        //set sound
        AudioListener.volume = 1.0f;

        //show/hide images
        SoundOnImage.SetActive(true);
        SoundOffImage.SetActive(false);
    }

    /// <summary>
    /// Setting the volume to 0 silences every audio source through the listener without stopping
    /// them, and like TurnSoundOn it saves nothing.
    /// </summary>
    public void TurnSoundOff()
    {
        //set sound
        AudioListener.volume = 0.0f;

        //show/hide images
        SoundOnImage.SetActive(false);
        SoundOffImage.SetActive(true);
    }
}
