using UnityEngine;
using UnityEngine.UI;

public class CallBtn : MonoBehaviour
{
    //Call button behaviour
    [SerializeField] private int targetScore;
    /// <summary>
    /// Found in Start, so a ScoreCounter must exist in the scene by then.
    /// </summary>
    ScoreCounter scoreCounter;

    /// <summary>
    /// 0 enables the button at or below targetScore, and 1 or 2 at or above it. Any other value
    /// never changes the button.
    /// </summary>
    [SerializeField] private int endScene; //Depending where the button is located
    [SerializeField] private Button btn;

    void Start()
    {
        scoreCounter = FindObjectOfType<ScoreCounter>();
    }

    /// <summary>
    /// Checked every frame so the button follows score changes at once.
    /// </summary>
    void Update()
    {
        //Ending scene -> make the button unclickable before end of the game like if score is not maximum
        if (endScene == 0)
        {
            if (scoreCounter.score <= targetScore)
            {
                btn.interactable = true;
            }
            else
            {
                btn.interactable = false;
            }
        }
        //Start scene -> mile the button unclickable until player gets enough score
        if(endScene == 1)
        {
            if (scoreCounter.score >= targetScore)
            {
                btn.interactable = true;
            }
            else
            {
                btn.interactable = false;
            }
        }

        //Kitchen menu -> make the button unclickable until player has enough money, this script in not yet used
        if(endScene == 2)
        {
            if (scoreCounter.score >= targetScore)
            {
                btn.interactable = true;
            }
            else
            {
                btn.interactable = false;
            }
        }
    }
}
