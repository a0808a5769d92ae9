/*
 * Shows one food's sprite, name and price on both its world sprite and its UI graphics, and lets
 * the player drag it with the mouse. Pressing makes the body kinematic and drops its physics
 * material, Update then moves it to the cursor each frame, and releasing restores dynamic physics
 * and the material.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FoodItem : MonoBehaviour
{
    public Color itemColor;
    public Sprite itemSprite;
    [SerializeField] public string itemName;
    [SerializeField] public float itemPrice;

    [SerializeField] public TMPro.TMP_Text itemNameTMP;
    [SerializeField] public TMPro.TMP_Text itemPriceTMP;

    public bool rawEatable;

    public bool junkFood;

    public Collider2D boxCollider;

    [SerializeField] public PhysicsMaterial2D material;

    public Rigidbody2D rigidbody2;

    [SerializeField] public SpriteRenderer itemRenderer;

    [SerializeField] public UnityEngine.UI.Image UI_Image;
    [SerializeField] public GameObject UI_Graphics;

    Resources r;

    //Try dragging with mouse
    private bool isDragging;
    public void OnMouseDown()
    {
        isDragging = true;
        rigidbody2.bodyType = RigidbodyType2D.Kinematic;
        boxCollider.sharedMaterial = null;
    }

    public void OnMouseUp()
    {
        isDragging = false;
        rigidbody2.bodyType = RigidbodyType2D.Dynamic;
        boxCollider.sharedMaterial = material;
    }

    void Update()
    {
        if (isDragging)
        {
            Vector2 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = position;
        }
    }

    void Start()
    {
        r = FindObjectOfType<Resources>();

        itemRenderer.sprite = itemSprite;

        UI_Image.sprite = itemSprite;

        itemNameTMP.text = itemName;
        // The price is shown with two decimals, e.g. 1.5 shows as 1.50.
        itemPriceTMP.text = itemPrice.ToString("F2");

        UI_Graphics.SetActive(true);

        // In the FoodMiniGame scene the UI graphics are hidden again right after being enabled.
        if (SceneManager.GetActiveScene().name == "FoodMiniGame")
        {
            UI_Graphics.SetActive(false);
        }
    }
}
