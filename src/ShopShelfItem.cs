/*
 * Applies its sprite and color fields to this object's Image on start, so callers must set them
 * before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopShelfItem : MonoBehaviour
{
    public string itemName;
    public float itemPrice;
    public Sprite itemSprite;
    public Color itemColor;


    void Start()
    {
        GetComponent<Image>().sprite = itemSprite;
        GetComponent<Image>().color = itemColor;
    }
}
