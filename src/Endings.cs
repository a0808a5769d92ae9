/*
 * Steps through an ending's dialogue one line per key press, choosing the speech array by endScene
 * (0, 1 or 2). After the last line it fades the screen through the shared Resources object and
 * shows the credits. Update moves runningNumber forward and writes each entry's text and
 * background colour, and End starts once the index passes the final entry.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Endings : MonoBehaviour
{
    [SerializeField] private EndingSpeech[] endDialogsFriend;
    [SerializeField] private EndingSpeech[] endDialogsNurse;
    [SerializeField] private EndingSpeech[] endDialogsCounselor;
    [SerializeField] private TMP_Text textField;
    [SerializeField] private Image textBgImg;
    [SerializeField] private GameObject credits;
    /// <summary>
    /// Index of the next entry to show; the key press that ends the dialogue also counts here.
    /// </summary>
    private int runningNumber;
    public int endScene;

    /// <summary>
    /// Cleared when End starts, so later key presses are ignored.
    /// </summary>
    private bool notFading;
    private Resources r;

    // Start is called before the first frame update
    void Start()
    {
        r = FindObjectOfType<Resources>();
        textField.text = "";
        notFading = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (notFading && Input.anyKeyDown)
        {
            textField.transform.parent.gameObject.SetActive(true);
            if (endScene == 0)
            {
               
                // With three entries, presses one to three show entries 0 to 2, and the fourth
                // press finds runningNumber equal to 3 and starts End instead.
                if (runningNumber == endDialogsFriend.Length)
                {
                    notFading = false;
                    StartCoroutine(End());
                }
                else
                {
                    textField.text = endDialogsFriend[runningNumber].text;
                    textBgImg.color = endDialogsFriend[runningNumber].backgroundColor;
                }
                runningNumber++;
            }
            if(endScene == 1)
            {
                if (runningNumber == endDialogsNurse.Length)
                {
                    notFading = false;
                    StartCoroutine(End());
                }
                else
                {
                    textField.text = endDialogsNurse[runningNumber].text;
                    textBgImg.color = endDialogsNurse[runningNumber].backgroundColor;
                }
                runningNumber++;
            }
            if (endScene == 2)
            {
                if (runningNumber == endDialogsCounselor.Length)
                {
                    notFading = false;
                    StartCoroutine(End());
                }
                else
                {
                    textField.text = endDialogsCounselor[runningNumber].text;
                    textBgImg.color = endDialogsCounselor[runningNumber].backgroundColor;
                }
                runningNumber++;
            }
           
           
            
        }
    }

    IEnumerator End()
    {
        
        r.FadeIn(2f);
        // Waits until the fade value has dropped to -20 or below before swapping the text box for
        // the credits.
        yield return new WaitUntil(() => r.fadeValue <= -20f);
        
        gameObject.SetActive(false);
        textField.transform.parent.gameObject.SetActive(false); 
        credits.SetActive(true); 
        r.FadeOut(5f);
        yield return new WaitUntil(() => r.fadeValue >= 0f);
    }

    public void ExitGame()
    {
        Application.Quit(); // quits game
    }
}
