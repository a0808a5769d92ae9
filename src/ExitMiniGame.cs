/*
 * When the player's collider touches this object, starts a fade through Resources and loads the
 * MainGame scene once the fade value reaches -20.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitMiniGame : MonoBehaviour
{
    private ScoreCounter scoreCounter;
    public string miniGameName;
    private Resources r;

    void Start()
    {
        r = FindObjectOfType<Resources>();
        scoreCounter = FindObjectOfType<ScoreCounter>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Player")
        {
            StartCoroutine(LoadMainGame());
        }
    }

    IEnumerator LoadMainGame()
    {
        r.FadeIn(8f);
        // This is an exact match on -20, not a threshold.
        yield return new WaitUntil(() => r.fadeValue == -20f);
        SceneManager.LoadScene("MainGame");
    }

}
