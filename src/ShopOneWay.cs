using UnityEngine;

/// <summary>
/// The sprite stays hidden until the player first stops touching this collider, and it is never
/// hidden again.
/// </summary>
public class ShopOneWay : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer.enabled = false;
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.tag == "Player")
        {
            spriteRenderer.enabled = true;
        }
    }
}
