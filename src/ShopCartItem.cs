/*
 * Data for one item in the shop cart, copied into a FoodItem at checkout.
 */
using TMPro;
using UnityEngine;

public class ShopCartItem : MonoBehaviour
{
    public Color color;
    public Sprite sprite;
    public string itemNameString;
    public TMP_Text itemName;
    public float itemPrice;
    public TMP_Text itemPriceText;

    public bool rawEatable;
    public bool junkFood;
}
