using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Mail : MonoBehaviour //this script is for closed mails
{
    /// <summary>
    /// MailScripts fills these right after Instantiate, before Start copies them to the tab fields.
    /// </summary>
    [HideInInspector]
    public string sender;
    [HideInInspector]
    public string subject;
    [HideInInspector]
    public string body;

    [SerializeField]
    private TMP_Text senderField;
    [SerializeField]
    private TMP_Text subjectField;

    //from bottom of the mail
    private TMP_Text openSenderField; 
    private TMP_Text openSubjectField;
    private TMP_Text openBodyField;

    [SerializeField]
    private Color color; //this color is used for button rgb color. This way the mail read is grey



    private void Start()
    {
        senderField.text = sender;
        subjectField.text = subject;

    }

    public void OpenMail() // this mehthod is triggered when mail tab is clicked
    {
        // ColorBlock is a struct, so it is copied, changed and assigned back for the grey tab to
        // show.
        ColorBlock cb = gameObject.GetComponent<Button>().colors;
        cb.normalColor = color; //make the tab grey
        gameObject.GetComponent<Button>().colors = cb; 

        // containers for opened mail
        openSenderField = GameObject.FindGameObjectWithTag("sender").GetComponent<TMP_Text>();
        // These are looked up by tag on every open, so objects tagged sender, subject and body
        // must exist. The body must sit under a ScrollRect, where 1 is the top.
        openSubjectField = GameObject.FindGameObjectWithTag("subject").GetComponent<TMP_Text>();
        openBodyField = GameObject.FindGameObjectWithTag("body").GetComponent<TMP_Text>();

        // reset scrollbar position on open, so user does not need to scroll down to read the mail
        openBodyField.GetComponentInParent<ScrollRect>().verticalNormalizedPosition = 1;

        // write the text from the clicked mail, to container
        openSenderField.text = sender;
        openSubjectField.text = subject;
        openBodyField.text = body;
    }

}
