using UnityEngine;

[System.Serializable]
public class Email // data for the mails
{
    public string sender;
    public string subject;
    [TextArea]
    public string body;
}

/// <summary>
/// Creates one Mail tab per Email entry under emailParent, in array order.
/// </summary>
public class MailScripts : MonoBehaviour
{
    [SerializeField]
    private Email[] emails; //data used to create emails
    [SerializeField]
    private GameObject emailPrefab; // prefab to instantiate
    [SerializeField]
    private Transform emailParent; 

    private void Start()
    {
        foreach (Email email in emails)
        {
            // create the email with the information wrote on mailChecker. Containder being the left bar
            GameObject newEmail = Instantiate(emailPrefab, emailParent);
            // The prefab must carry Mail. The values are set before its Start runs, so the tab
            // shows them.
            newEmail.GetComponent<Mail>().sender = email.sender;
            newEmail.GetComponent<Mail>().subject = email.subject;
            newEmail.GetComponent<Mail>().body = email.body;
        }
    }

}
