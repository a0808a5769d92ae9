/*
 * A piece of trash with a random sprite and size. The player drags it with the Hand tool and
 * disposes of it by releasing it onto a Trashbin. Mouse down and up switch the drag state and swap
 * the tool sprite between closed and open hand. Update makes the piece follow the mouse while it
 * is dragged.
 */
using UnityEngine;

public class Trash : MonoBehaviour
{
    [SerializeField]
    private Sprite[] sprites;
    [SerializeField]
    private Sprite openHand;
    [SerializeField]
    private Sprite closedHand;

    [SerializeField]
    private float scale;

    private AudioManager audioManager;

    private CleanerTools cleanerTools;

    private bool isDragging;
    private Rigidbody2D rb2d;
    private SpriteRenderer sr;
    bool isDropped;

    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();
        rb2d = GetComponent<Rigidbody2D>();
        cleanerTools = FindObjectOfType<CleanerTools>();

        // The sprites array needs at least one entry, because the int range excludes
        // sprites.Length.
        int i = Random.Range(0, sprites.Length);

        sr = GetComponent<SpriteRenderer>();
        sr.sprite = sprites[i];

        float s = Random.Range(1.0f, 2.0f);
        // The float range includes both ends. Example: scale 0.4 with s 1.5 gives 0.6 on each
        // axis.
        transform.localScale = new Vector3(scale * s, scale * s, scale * s);

        transform.position = new Vector3(transform.position.x, transform.position.y, -5);
    }

    void Update()
    {
        if (cleanerTools.selectedTool != null)
        {
            if (isDragging && cleanerTools.selectedTool.name == "Hand")
            {
                sr.color = new Color(1f, 1f, 1f, 0.5f);
                Vector2 worldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                transform.position = worldPosition;
            }
            else
            {
                sr.color = new Color(1, 1, 1);
            }
        }
    }

    public void OnMouseDown()
    {
        audioManager.PlaySound("Grab");
        if (cleanerTools.selectedTool != null && cleanerTools.selectedTool.name == "Hand")
        {
            isDragging = true;
            isDropped = false;
            rb2d.mass = 1;
            cleanerTools.selectedTool.GetComponent<SpriteRenderer>().sprite = closedHand;
        }
    }

    public void OnMouseUp()
    {
        if (cleanerTools.selectedTool != null && cleanerTools.selectedTool.name == "Hand")
        {
            // The heavy mass lets other bodies barely push a dropped piece, and grabbing the piece
            // resets its mass to 1.
            rb2d.mass = 1000;
            isDragging = false;
            isDropped = true;
            cleanerTools.selectedTool.GetComponent<SpriteRenderer>().sprite = openHand;
        }
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        // isDropped is set only on release, so a piece resting on a bin before it was ever dragged
        // stays in place.
        if (!isDragging && isDropped && collision.collider.tag == "Trashbin")
        {
            isDropped = false;
            Destroy(gameObject);
        }
    }
}
