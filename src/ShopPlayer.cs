/*
 * Top-down shopper movement. Update reads the Horizontal and Vertical axes and refreshes the cart
 * total text. FixedUpdate moves the Rigidbody2D and turns the body to face the direction of
 * movement.
 */
using TMPro;
using UnityEngine;

public class ShopPlayer : MonoBehaviour
{
    public float speed;
    public float rotationSpeed;
    private float moveHorizontal;
    private float moveVertical;
    [HideInInspector] public float totalPrice;
    [HideInInspector] public float currentMoney;

    public TMP_Text totalPriceText;
    public TMP_Text  currentMoneyText;

    private Animator animator;
    public Animator silhouetteAnim;

    private void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void Update()
    {
        moveHorizontal = Input.GetAxis("Horizontal");
        moveVertical = Input.GetAxis("Vertical");

        totalPriceText.text = totalPrice.ToString("F2") + " €";
    }

    void FixedUpdate()
    {
        //MOVIMENTO

        Vector2 direction = new Vector2(moveHorizontal, moveVertical);
        Rigidbody2D rb = this.gameObject.GetComponent<Rigidbody2D>();
        // MovePosition moves the body through physics by speed units per second, scaled by the
        // axis input.
        rb.MovePosition(rb.position + direction * Time.fixedDeltaTime * speed);

        //ROTAÇÃO

        if (direction != Vector2.zero)
        {
            // Adds 90° to the atan2 angle: moving right (1, 0) gives 90°, and moving up (0, 1)
            // gives 180°.
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg + 90f;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            animator.SetBool("isWalking", true);
            silhouetteAnim.SetBool("isWalking", true);
        }
        else
        {
            animator.SetBool("isWalking", false);
            silhouetteAnim.SetBool("isWalking", false);
        }
    }
}
