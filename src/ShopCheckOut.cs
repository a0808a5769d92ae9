/*
 * Checkout trigger of the shop minigame. When the player walks in, the cart total from ShopPlayer
 * is charged against Resources.money. Each cart entry becomes an inactive FoodItem, parented under
 * the persistent Resources object and listed in its foods. If the money falls short, the cart is
 * emptied and nothing is charged.
 */
using UnityEngine;

public class ShopCheckOut : MonoBehaviour
{
    private Resources resources;
    private float totalPrice;
    public Transform cart;
    private ShopPlayer player;

    public GameObject foodItem;
    private Transform resourceHolder;

    // Start is called before the first frame update
    void Start()
    {
        resources = FindObjectOfType<Resources>();
        resourceHolder = resources.GetComponent<Transform>();
        player = FindObjectOfType<ShopPlayer>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            totalPrice = player.totalPrice;
            if (resources.money >= totalPrice)
            {
                resources.money -= totalPrice;
                totalPrice = 0;
                player.totalPrice = totalPrice;
                // Parenting under Resources keeps the bought food when the shop scene unloads.
                // Destroy takes effect only at the end of the frame, so removing children inside
                // this loop does not disturb the iteration.
                foreach (Transform child in cart)
                {
                    var cartItem = child.GetComponent<ShopCartItem>();

                    GameObject instanciatedItem = Instantiate(foodItem, resourceHolder);
                    instanciatedItem.GetComponent<FoodItem>().itemName = cartItem.itemNameString;
                    instanciatedItem.GetComponent<FoodItem>().itemSprite = cartItem.sprite;
                    instanciatedItem.GetComponent<FoodItem>().itemColor = cartItem.color;
                    instanciatedItem.GetComponent<FoodItem>().itemPrice = cartItem.itemPrice;
                    instanciatedItem.GetComponent<FoodItem>().rawEatable = cartItem.rawEatable;
                    instanciatedItem.GetComponent<FoodItem>().junkFood = cartItem.junkFood;

                    resources.foods.Add(instanciatedItem);
                    instanciatedItem.SetActive(false);
                    Destroy(child.gameObject);
                }
            }
            else
            {
                // Clearing totalPrice on ShopPlayer also zeroes the total it displays.
                totalPrice = 0;
                player.totalPrice = totalPrice;
                foreach (Transform child in cart)
                {
                    Destroy(child.gameObject);
                }
            }
        }
    }
}
