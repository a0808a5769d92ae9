/*
 * Fades a black overlay out when the menu opens and back in when the start button is pressed. It
 * then loads MainGame once the overlay is fully opaque.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuHandler : MonoBehaviour
{
    /// <summary>
    /// Only timer2 starts at 1 and timer starts at 0, so the opening fade runs the alpha from 1 to
    /// 0 and the start fade runs it from 0 to 1.
    /// </summary>
    private float timer, timer2 = 1f;
    private bool startingGame, startedGame;
    [SerializeField]
    private Image blackScreen;
    private AudioManager audioManager;

    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();
        startedGame = true;
    }

    private void FixedUpdate()
    {
        if (startedGame && timer2 >= 0f)
        {
            timer2 -= Time.fixedDeltaTime;
            blackScreen.color = new Color(0, 0, 0, timer2);
        }

        if (startingGame && timer <= 1f)
        {
            timer += Time.fixedDeltaTime;
            blackScreen.color = new Color(0, 0, 0, timer);
        }
    }

    public void StartGame() // start game button
    {
        startingGame = true;
        audioManager.FadeBetweenMusics("piano", "sadday", 1f);
        StartCoroutine(StartNow());
    }
    IEnumerator StartNow()
    {
        // The scene loads only after FixedUpdate has pushed timer up to 1.
        yield return new WaitUntil(() => timer >= 1f);
        SceneManager.LoadScene("MainGame", LoadSceneMode.Single); // changes maingame. single means baic scene
    }

    public void ExitGame()
    {
        Application.Quit(); // quits game
    }
}
