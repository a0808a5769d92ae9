using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ComputerExitGame : MonoBehaviour
{
    AudioManager audioManager; 
    Resources r;
    private void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();

        r = FindObjectOfType<Resources>();
        r.FadeOut(8);
    }
    //Functions used by ui buttons to load the scene
    public void ExitMinigame()
    {
        FindObjectOfType<ComputerGame_Player>().enabled = false; // its Update would hold the time scale at 0
        // Time scale carries over between scenes, so it is restored before MainGame loads.
        Time.timeScale = 1;

        // AudioManager persists, so the looping minigame sound is stopped here.
        audioManager.StopSound("Fly");

        StartCoroutine(LoadMainGame());
    }

    public void StartGame()
    {
        Time.timeScale = 0;
    }

    IEnumerator LoadMainGame()
    {
        r.FadeIn(8);
        yield return new WaitUntil(() => r.fadeValue == -20);
        SceneManager.LoadScene("MainGame");
    }
}
