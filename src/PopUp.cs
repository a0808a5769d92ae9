/*
 * Interaction point that the player walks into. While the player stands in its trigger, a floating
 * text follows them. Pressing E either sends them to sleep (beds), shows a second message (closed
 * points), or fades out, saves the position and loads the minigame scene. Opening hours come from
 * the Resources clock: at miniGameClosingHour the point closes for miniGameClosedTime further hour
 * changes. isOnPause blocks repeated presses until the player leaves the trigger.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering.Universal;

public class PopUp : MonoBehaviour
{
    public string miniGameName;

    public Transform player;
    public TMP_Text text;
    public string textString;
    public string secondText;
    public string miniGame;
    public GameObject checkCornersPanel;
    public GameObject textObject;

    public Vector3 offset;

    private SavePosition savePos;

    private bool isActive;
    public bool isOnPause;

    private Resources r;

    public float miniGameClosingHour;
    public float miniGameClosedTime;
    private float miniGameClosingTimePassed;
    public bool isDisabled;
    private bool isClosed;
    private int oldHour;

    public bool isBed;
    public bool isBathroomdoor;
    public bool noClosingTime;

    private Light2D myLight;

    void Start()
    {
        myLight = GetComponent<Light2D>();
        r = FindObjectOfType<Resources>();
        savePos = GameObject.FindGameObjectWithTag("SavePosition").GetComponent<SavePosition>();
        text.text = textString;
        oldHour = (int)r.GetHour();
        miniGameClosingTimePassed = 0;
    }

    private void Update()
    {
        // The light pulses between 0 and 2 intensity, one full cycle every 2 seconds.
        myLight.intensity = Mathf.PingPong(Time.time * 2, 2);

        // Only whole-number closing hours can match. With closing hour 20 and miniGameClosedTime
        // 2, the point is disabled at hours 20, 21 and 22 (0, 1 and 2 hour changes counted) and
        // reopens at 23. Beds are never disabled.
        if (miniGameClosingHour == (int)r.GetHour() && !noClosingTime)
        {
            isClosed = true;
        }
        if (isClosed)
        {
            if (oldHour != (int)r.GetHour())
            {
                miniGameClosingTimePassed++;
                oldHour = (int)r.GetHour();
            }
            if (miniGameClosedTime >= miniGameClosingTimePassed && !isBed)
            {
                isDisabled = true;
            }
            else
            {
                isClosed = false;
                isDisabled = false;
                miniGameClosingTimePassed = 0;
            }
        }

        if (player == null)
        {
            player = FindObjectOfType<Player>().transform;
        }

        // Sleeping shifts the clock eight hours behind a fade and takes eight hours off the dirt
        // and hunger countdowns. The sleeping flag then makes Player reset tiredness. A bed still
        // needs a non-empty miniGame to react.
        if (isActive && !isOnPause && !isDisabled && isBed && Input.GetKeyDown(KeyCode.E) && !string.IsNullOrEmpty(miniGame))
        {
            //Assume sleeping is 8h
            r.TimeShift(8, true, 10, true, true);
            player.GetComponent<Player>().sleeping = true;
            isOnPause = true;
        }

        if (isActive && !isOnPause && isDisabled && !isBed && !isBathroomdoor && Input.GetKeyDown(KeyCode.E))
        {
            text.text = secondText;
        }

        if (isActive && !isOnPause && !isDisabled && !isBed && !isBathroomdoor && Input.GetKeyDown(KeyCode.E) && !string.IsNullOrEmpty(miniGame))
        {
            StartCoroutine(ChangeToMinigame());
        }
    }

    /// <summary>
    /// FadeIn clamps fadeValue to exactly -20, which is the value the wait matches. The position is
    /// saved only once the screen is dark and before the scene changes, so Player can restore it on
    /// return.
    /// </summary>
    IEnumerator ChangeToMinigame()
    {
        r.FadeIn(8);

        yield return new WaitUntil(() => r.fadeValue == -20f);
        
        savePos.SavePlayerPosition(player.GetComponent<Rigidbody2D>(), Camera.main.transform);

        SceneManager.LoadScene(miniGame);
    }

    void FixedUpdate()
    {
        textObject.transform.position = player.position + offset;
    }

    /// <summary>
    /// Using Stay re-shows the prompt on every physics step while the player is inside, and hides
    /// it while paused.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" && isOnPause == false)
        {
            textObject.SetActive(true);
            isActive = true;
        }

        if (isOnPause == true)
        {
            textObject.SetActive(false);
            isActive = false;
        }
    }

    /// <summary>
    /// Resets the text to textString, because a closed point may have swapped in secondText. It
    /// also clears the pause so the next visit can interact again.
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            text.text = textString;
            textObject.SetActive(false);
            isActive = false;
            if (isOnPause == true)
            {
                isOnPause = false;
            }
        }
    }
}
