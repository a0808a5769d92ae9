/*
 * Sets up the shop scene: it starts fully dark and fades back in, shows the current money each
 * frame, and reorders the cart panel as the player enters or leaves this trigger.
 */
using TMPro;
using UnityEngine;

public class ShopMinigame : MonoBehaviour
{
    public Transform panelHolder;
    public Transform ShoppingCartPanel;
    public TMP_Text money;
    private Resources r;

    void Start()
    {
        r = FindObjectOfType<Resources>();
        // Forcing -20 first makes FadeOut run from full dark, whatever value Resources held
        // before.
        r.fadeValue = -20;
        r.FadeOut(8);
    }

    void Update()
    {
        money.text = r.money.ToString("F2") + " €";
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            ShoppingCartPanel.SetSiblingIndex(0);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            ShoppingCartPanel.SetSiblingIndex(panelHolder.childCount - 1);
        }
    }
}
