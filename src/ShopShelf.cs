/*
 * Runs one shop shelf slot. It fills the name, price and image UI from inspector values, shows its
 * panel while the player touches it, and raises the price once per in-game year. AddToShoppingCart
 * needs Start to have found the ShopPlayer and the object tagged ShoppingCart.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ShopShelf : MonoBehaviour
{
    Transform shoppingCart;

    public GameObject item;
    public GameObject mainCanvas;
    public TMP_Text text_ItemName;
    public TMP_Text text_ItemPrice;
    public Image item_Image;
    public Sprite item_Sprite;
    public Color item_Color;
    public string itemName;
    public float itemPrice;
    public float totalPrice;
    public bool rawEatable;
    public bool junkFood;

    public ShopPlayer shopPlayer;
    Resources r;

    /// <summary>
    /// The day count that triggers the next price rise; it moves forward 365 days each time a rise
    /// is applied.
    /// </summary>
    int year = 365;

    void Start()
    {
        r = FindObjectOfType<Resources>();
        shopPlayer = FindObjectOfType<ShopPlayer>();

        text_ItemName.text = itemName;
        text_ItemPrice.text = itemPrice.ToString("F2") + " €";
        item_Image.sprite = item_Sprite;
        item_Image.color = item_Color;

        shoppingCart = GameObject.FindGameObjectWithTag("ShoppingCart").transform;
    }

    void Update()
    {
        // At most one 6% rise happens per frame, so a large jump in days is caught up over later
        // frames. Example: 10.00 at day 366 becomes 10.60, and the next rise waits for day 731.
        if (r.GetDay() > year)
        {
            itemPrice *= 1.06f;
            text_ItemPrice.text = itemPrice.ToString("F2") + " €";
            year += 365;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Player")
        {
            mainCanvas.SetActive(true);
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.tag == "Player")
        {
            mainCanvas.SetActive(false);
        }

    }

    public void AddToShoppingCart()
    {
        // Passing false for worldPositionStays keeps the prefab's local layout inside the cart.
        GameObject tmp = Instantiate(item, shoppingCart.transform, false);
        tmp.GetComponent<ShopCartItem>().itemNameString = itemName;
        tmp.GetComponent<ShopCartItem>().itemName.text = itemName;
        tmp.GetComponent<ShopCartItem>().itemPriceText.text = itemPrice.ToString("F2") + " €";
        tmp.GetComponent<ShopCartItem>().itemPrice = itemPrice;
        tmp.GetComponent<ShopCartItem>().sprite = item_Sprite;
        tmp.GetComponent<ShopCartItem>().color = item_Color;
        tmp.GetComponent<ShopCartItem>().rawEatable = rawEatable;
        tmp.GetComponent<ShopCartItem>().junkFood = junkFood;

        shopPlayer.totalPrice += itemPrice;
    }
}
