/*
 * Lets a shelf entry be dragged. Beginning a drag spawns a faded copy of the item prefab that
 * carries this entry's name, price, sprite and color. Dragging moves the copy and ending the drag
 * destroys it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShopShelfTest : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public GameObject item;
    private GameObject newItem;

    private CanvasGroup canvasGroup;
    private RectTransform rectTransform;

    public TMP_Text itemNameText;
    public TMP_Text itemPriceText;

    public Sprite itemSprite;
    public Color itemColor;

    public string itemName;
    public float itemPrice;

    [SerializeField]
    private Canvas canvas;

    void Start()
    {
        canvasGroup = item.GetComponent<CanvasGroup>();
        rectTransform = item.GetComponent<RectTransform>();

        // Replaces any serialized canvas with the one tagged GameCanvas, whose scale factor OnDrag
        // uses.
        canvas = GameObject.FindGameObjectWithTag("GameCanvas").GetComponent<Canvas>();

        itemNameText.text = itemName;
        itemPriceText.text = itemPrice.ToString("F2") + " €";
    }

    void Update()
    {

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        newItem = Instantiate(item, eventData.position, Quaternion.identity, transform);

        newItem.GetComponent<CanvasGroup>().alpha = 0.6f;
        // With raycast blocking off, pointer events reach whatever lies under the dragged copy.
        newItem.GetComponent<CanvasGroup>().blocksRaycasts = false;

        // These are set right after Instantiate and before the copy's Start runs, so
        // ShopShelfItem.Start shows this sprite and color.
        newItem.GetComponent<ShopShelfItem>().itemPrice = itemPrice;
        newItem.GetComponent<ShopShelfItem>().itemName = itemName;
        newItem.GetComponent<ShopShelfItem>().itemColor = itemColor;
        newItem.GetComponent<ShopShelfItem>().itemSprite = itemSprite;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Destroy(newItem);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The pointer delta is in screen pixels, and dividing by the scale factor gives canvas
        // units: 10 px at scale 2 moves the copy 5 units.
        newItem.GetComponent<RectTransform>().anchoredPosition += eventData.delta / canvas.scaleFactor;
    }

    public void OnPointerClick(PointerEventData eventData)
    {

    }
}
