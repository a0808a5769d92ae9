using UnityEngine;
using UnityEngine.Rendering.Universal;
using System.Collections;

public class Flicker : MonoBehaviour
{
    public bool isFlickering;
    public float timeDelay;
    private ScoreCounter scoreCounter;

    private void Start()
    {
        scoreCounter = FindObjectOfType<ScoreCounter>();
    }

    private void Update()
    {
        if (scoreCounter.score < -750f) // if score is too low, lights will start to flicker
        {
            // isFlickering stays true while a flicker is waiting, so only one flicker runs at a
            // time.
            if (!isFlickering)
            {
                StartCoroutine(FlickeringLight());
            }
        }
        else
        {
            // if score is higher, lights will stay full
            gameObject.GetComponent<Light2D>().intensity = 1f;
        }
    }

    // flicker coroutine
    IEnumerator FlickeringLight()
    {
        isFlickering = true;
        // One flicker sets a random intensity of 0–1, waits 0.01–0.5 s, then sets 0.5–2. The next
        // frame starts another while the score stays below -750.
        gameObject.GetComponent<Light2D>().intensity = Random.Range(0f, 1f);
        timeDelay = Random.Range(0.01f, .5f);
        yield return new WaitForSeconds(timeDelay); // pauses coroutine
        gameObject.GetComponent<Light2D>().intensity = Random.Range(0.5f, 2f);
        isFlickering = false;
    }
}
