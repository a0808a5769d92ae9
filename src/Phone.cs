using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;
using System.Collections;

public class Phone : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private RectTransform rectTransform;
    private Resources r;
    [SerializeField]
    private TMP_Text timeOfDay;
    public Vector3 startPos;
    public Vector3 endPos;

    [SerializeField]
    [TextArea]
    private string[] callingText;
    [SerializeField]
    private GameObject callingBox;
    [SerializeField]
    private TMP_Text callingBoxText;
    [SerializeField]
    private GameObject endScene;
    [SerializeField]
    private Sprite[] endScenes;
    private AudioManager audioManager;

    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();
        rectTransform = GetComponent<RectTransform>();
        r = FindObjectOfType<Resources>();
        // These replace any Inspector values. The hidden phone sits 432 units below its shown
        // position.
        startPos = new Vector3(0f, -432f, 0f);
        endPos = new Vector3(0f, 0f, 0f);
    }

    void Update()
    {
        timeOfDay.text = r.TimeOfDay(); 
    }

    public void OnPointerEnter(PointerEventData eventData) // on phone enter
    {
        rectTransform.anchoredPosition = endPos;  
    }

    public void OnPointerExit(PointerEventData eventData) // on phone exit
    {
        rectTransform.anchoredPosition = startPos;
    }

    public void OpenScreen(GameObject screen) // open chosen puchable screen on (chat, calendar) Push button
    {
        screen.SetActive(true);
    }

    public void StartScreen(GameObject screen) // close chosen pushable screen (chat, calendar) Push button
    {
        screen.SetActive(false);
    }

    public void SkipTime(float skipTime) // skip time button
    {
        Resources r = FindObjectOfType<Resources>();
        r.TimeShift(skipTime, false, 0f, true, true, true); 
        Debug.Log((int)r.GetHour() + skipTime);
    }
    public void Speedster() // faster time 
    {
        // Menu resets timeScale only when the pause menu closes, so this speed lasts until then.
        Time.timeScale = 100;
    }

    /// <summary>
    /// Turns off the player, pause menu, popups and scoring so nothing reacts during the ending. A
    /// name other than kaveri, hoitsu or opo still opens the box and changes the music.
    /// </summary>
    public void CallPerson(string personToCall) // call buttons in chat
    {
        // turn off player and all popups that could cast to back of the screen
        FindObjectOfType<Player>().enabled = false;
        callingBox.SetActive(true); // open calling box
        PopUp[] popups = FindObjectsOfType<PopUp>();
        FindObjectOfType<Menu>().enabled = false;
        foreach (PopUp popup in popups)
        {
            popup.enabled = false; // toggle off on every popup that exists
        }
        FindObjectOfType<ScoreCounter>().enabled = false; 

        // setup calling box and start the chosen ending
        if (personToCall == "kaveri")
        {
            // callingText is read at indices 1–3 and endScenes at 0–2, so they need at least 4 and
            // 3 entries. The number passed matches Endings.endScene.
            callingBoxText.text = callingText[1];
            StartCoroutine(TriggerEndScene(endScenes[0], 0));
        }

        if (personToCall == "hoitsu")
        {
            callingBoxText.text = callingText[2];
            StartCoroutine(TriggerEndScene(endScenes[1], 1));
        }

        if (personToCall == "opo")
        {
            callingBoxText.text = callingText[3];
            StartCoroutine(TriggerEndScene(endScenes[2], 2));
        }
        audioManager.FadeBetweenMusics("sadday", "happy", 4f);
    }

    /// <summary>
    /// Timeline: 5 s with the calling box, fade to black, switch to the ending image, fade back,
    /// then hide the phone.
    /// </summary>
    IEnumerator TriggerEndScene(Sprite endSprite, int endSceneNmb)
    {
       
        // calling box is on, wait a few seconds, then fade to black
        yield return new WaitForSeconds(5f);
        r.FadeIn(10f);

        // open the ending screen when screen turns black
        yield return new WaitUntil(() => r.fadeValue <= -20f);
        endScene.SetActive(true);
        callingBoxText.transform.parent.gameObject.SetActive(false);
        endScene.GetComponent<Image>().sprite = endSprite;
        // Sets which dialogue set Endings plays on the key presses that follow.
        FindObjectOfType<Endings>().endScene = endSceneNmb;
        // show the end scene
        r.FadeOut(10f);
        // Deactivating the phone also stops this coroutine, which is its last step.
        yield return new WaitUntil(() => r.fadeValue >= 0);
        // remove the phone from being over the end scene
        gameObject.SetActive(false);
    }

}
