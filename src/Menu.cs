using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement; // needed for scene changes
using TMPro;

/// <summary>
/// One pause menu kept across scenes. It also sets the instruction text for the current scene every
/// frame.
/// </summary>
public class Menu : MonoBehaviour
{
    public GameObject pauseMenu; // pause menu in scene
    public static bool paused; // true when game paused
    public TMP_Text instructionText; // field that shows instructions
    private Resources r;
    private AudioManager audioManager;

    private void Awake()
    {
        pauseMenu.SetActive(false);
        // If more than one object has this tag, one from an earlier scene already persists, so
        // this one is destroyed.
        if (GameObject.FindGameObjectsWithTag("PauseMenu").Length > 1) // if menu is in more than one scene
        {
            Destroy(gameObject); // other version of it is always destroyed
        }
        DontDestroyOnLoad(gameObject); // menu script dont destroy
    }

    private void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();
        r = FindObjectOfType<Resources>();
    }

    public void Return() // resume game
    {
        // This toggles the menu. Called from the open menu, it closes it.
        pauseMenu.SetActive(!pauseMenu.activeSelf);
        Time.timeScale = 1; // resume time
        paused = false;
    }

    void Update()
    {
        if (pauseMenu != null) // to avoid main menu error
        {
            if (SceneManager.GetActiveScene().name != "MainMenu") // in main menu you cannot pause game
            {
                if (Input.GetKeyDown(KeyCode.Escape)) // button to show pause menu is Esc
                {
                    pauseMenu.SetActive(!pauseMenu.activeSelf);
                }
                if (pauseMenu.activeSelf == false) // time to normal when you cannot see pause menu
                {
                    // Because timeScale is reset only on the frame the menu closes, a speed set
                    // elsewhere, such as Speedster's 100, stays in effect until then.
                    if (paused) Time.timeScale = 1; // only as the pause menu closes, so the phone's Speed lasts
                    paused = false;
                }
                else
                {
                    // At timeScale 0, scaled time, WaitForSeconds and FixedUpdate stop, but key
                    // input is still read, so Esc can reopen the game.
                    Time.timeScale = 0; // pause time when pause menu is open
                    paused = true;
                }
            }
        }
        // The text is chosen by exact scene name. A renamed scene keeps the last text set.
        if (SceneManager.GetActiveScene().name == "MainGame") // when on any scene different can be seen the instruction text change
        {
            instructionText.text =
                "Liiku huoneistossa WASD näppäimillä, voit katsoa puhelinta viemällä hiiren sen päällePuhelimen kontaktit tulevat valittavaksi, kun pelissä on edetty riittävän pitkälle. Pelin tarkoitus on saada elämän hallinta kuntoon. Mitä paremmin pelissä menee, sen kirkkaamalta näyttävät värit ja toisinpäin";
        }

        if (SceneManager.GetActiveScene().name == "CleaningMiniGame")
        {
            instructionText.text =
                "Valitse hiirellä vasemmalta ylhäältä työkalu, Eri työkaluilla siivotaan eri asioita. Laita roskat roskiin kädellä. Imuroi pölyt imurilla ja pese lattia tahroista luutulla. Voit vaihtaa työkalua milloin haluat. Poistu minipelistä \"lopeta\" napista. Siivouksen laatu vaikuttaa pisteisiin.";
        }

        if (SceneManager.GetActiveScene().name == "ShopMinigame")
        {
            instructionText.text =
                "Liiku WASD tai nuolinäppäimillä, kosketa hyllyä, jonka tuotteita haluat ostaa. Jos sinulla ei ole rahaa ostaa kaikkia tuotteita, palautuvat kaikki ostokset takaisin hyllyihin, poistu kaupasta ulko-oven kautta (aloituspisteen yläpuolella)";
        }
        if (SceneManager.GetActiveScene().name == "FoodMiniGame")
        {
            instructionText.text =
                "Kaupasta ostetut tavarat näkyvät jääkaapissa sekä keittiön pöydällä. Siirrä haluamasi ainekset kattilaan vetämällä ne hiirellä. Huonosta ruoasta saa miinuspisteitä. Myös limonadit yms. valmistuotteet nautitaan laittamalla ne ensin kattilaan. Näet valmiit reseptit reseptivihkosta. Poistu keittiöstä painamalla \"Lopeta\" näppäintä";
        }

        if (SceneManager.GetActiveScene().name == "ComputerMiniGame")
        {
            instructionText.text =
                "Tietokoneella voit lukea saapuneet sähköpostit sekä pelata tietokonepeliä. Käytä tietokonetta hiirellä. Sähköpostin voi sulkea rukseista. Poistu tietokoneelta painamalla oikealla alhaalla olevaa \"poistu tietokoneelta\" näppäintä";
        }

    }

    public void StartMainMenu() // bottons to main menu
    {
        pauseMenu.SetActive(false);
        audioManager.FadeBetweenMusics("sadday", "piano", 1f);
        StartCoroutine(StartMainMenuNow());
    }

    IEnumerator StartMainMenuNow()
    {
        // Menu survives scene loads, so this coroutine keeps running across LoadScene.
        r.FadeIn(8f);
        yield return new WaitUntil(() => r.fadeValue <= -20f);
        SceneManager.LoadScene("MainMenu", LoadSceneMode.Single); // changes main menu to menu. single means basic scene
        r.FadeOut(10f);
    }

    public void ExitGame() // quits game
    {
        Application.Quit();
    }
}
