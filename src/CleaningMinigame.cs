using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CleaningMinigame : MonoBehaviour
{
    public RectTransform areaBounds; //Area within the game can be played - not used
    public int trashCount; //Amount of trash to clean
    public GameObject trash; //Trash obect
    public Collider2D trashArea; //Area to place trash objects

    public Transform trashHolder; //Holder for trash objects

    public Collider2D waterArea; //Area to place water particles 
    public Transform waterParticleHolder; //Holder for water effects

    public ParticleSystem dustParticles; //Dust effects
    public GameObject waterParticle; //Plain Water particles
    public int waterParticleCount; //Amount of water effects

    ScoreCounter scoreCounter; //Player money
    AudioManager audioManager; //Audio manager

    bool initParticles = true; 

    List<GameObject> waterParticles = new List<GameObject>(); //List of water effects
    int maxWaterParticles;
    int maxDustParticles;
    int maxTrash;

    int minWaterParticles;
    int minDustParticles;
    int minTrash;

    Resources r;

    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();

        scoreCounter = FindObjectOfType<ScoreCounter>();

        // Positions are random within the collider's bounding box, so with a non-rectangular
        // collider they can fall outside the shape.
        for (int i = 0; i < trashCount; i++)
        {
            //Multiply random float for playable areas for the trash objects to spawn
            float randomX = UnityEngine.Random.Range(trashArea.bounds.min.x, trashArea.bounds.max.x);
            float randomY = UnityEngine.Random.Range(trashArea.bounds.min.y, trashArea.bounds.max.y);

            // The Vector3 is converted to a Vector2, dropping z.
            Vector2 spawnPosition = new Vector3(randomX, randomY);

            Instantiate(trash, spawnPosition, Quaternion.identity, trashHolder);
        }

        for(int i = 0; i < waterParticleCount; i++)
        {
            //Multiply random float for playable areas for the water particles to spawn
            float randomX = UnityEngine.Random.Range(waterArea.bounds.min.x, waterArea.bounds.max.x);
            float randomY = UnityEngine.Random.Range(waterArea.bounds.min.y, waterArea.bounds.max.y);

            Vector2 spawnPosition = new Vector3(randomX, randomY);

            GameObject holder = Instantiate(waterParticle, spawnPosition, Quaternion.identity, waterParticleHolder);
            waterParticles.Add(holder);
        }
        
        // The counts wait briefly because newly instantiated particle systems report few or no
        // particles at first.
        StartCoroutine(WaitAndCount());
        r = FindObjectOfType<Resources>();
        // The fade starts at -20, the same value LoadMainGame waits for after FadeIn.
        r.fadeValue = -20;
        r.FadeOut(8);
    }

    IEnumerator WaitAndCount()
    {
        //Wait, otherwise the game will count number of effects incorrectly
        yield return new WaitForSeconds(.1f);

        //Check how many water particles there is at the beggining
        if (initParticles)
        {
            foreach (var wp in waterParticles)
            {
                maxWaterParticles += wp.GetComponent<ParticleSystem>().particleCount;
            }

            maxDustParticles = dustParticles.particleCount;
            maxTrash = trashCount;

            initParticles = false;
        }
    }

    public void QuitMinigame()
    {
        //Stop sounds and set cursor to visible
        audioManager.StopSound("Vacuum");
        audioManager.StopSound("Swab");
        // AudioManager persists across scenes, so looping tool sounds must be stopped before
        // leaving.
        audioManager.StopSound("Grab");

        Cursor.visible = true;

        //Count score
        minWaterParticles = 0;
        foreach(var wp in waterParticles)
        {
            minWaterParticles += wp.GetComponent<ParticleSystem>().particleCount;
        }  

        minDustParticles = dustParticles.particleCount;
        // Remaining trash is the holder's child count, so cleaned trash must leave trashHolder.
        minTrash = trashHolder.transform.childCount;

        // Integer division truncates before the float conversion, e.g. 37 of 120 gives 3700 / 120
        // = 30. Every max must be above zero, since integer division by zero throws.
        float waterCount = (minWaterParticles * 100) / maxWaterParticles;
        float dustCount = (minDustParticles * 100) / maxDustParticles;
        float trashCount = (minTrash * 100) / maxTrash;

        // This averages the three percentages left, e.g. (30 + 50 + 20) * 100 / 300 = 33.3, so the
        // result is 66.7 percent cleaned.
        float countResult = ((waterCount + dustCount + trashCount) * 100) / 300;

        float result = 100 - countResult;

        //Give player rewards
        scoreCounter.CountMiniGameScore(result);

        //Load main game when ready
        StartCoroutine(LoadMainGame());
    }

    IEnumerator LoadMainGame()
    {
        r.FadeIn(8);
        // The scene loads only once fadeValue equals -20 exactly.
        yield return new WaitUntil(() => r.fadeValue == -20);
        SceneManager.LoadScene("MainGame");
    }
}
