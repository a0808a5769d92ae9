using UnityEngine;
using UnityEngine.SceneManagement;
using static UnityEngine.Rendering.DebugUI;

public class CleanerTools : MonoBehaviour
{
    //Function for cleaning tools like;  mob and vacuum
    [SerializeField] [HideInInspector] public GameObject selectedTool; //Chosen tool
    Vector3 worldPos;
    Vector3 originalPosition; //Original position before interaction
    public float force;

    AudioManager audioManager;

    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();
    }

    void Update()
    {
        //Mouse position
        Vector3 mouseScreenPosition = Input.mousePosition;
        // The near clip plane as depth puts the point just in front of the camera.
        mouseScreenPosition.z = Camera.main.nearClipPlane;

        worldPos = Camera.main.ScreenToWorldPoint(mouseScreenPosition);

        if (selectedTool != null)
        {
            //Cleaner tools follows mouse in the minigame
            Rigidbody2D rb = selectedTool.GetComponent<Rigidbody2D>();
            
            if(selectedTool.name == "Mop")
            {
                // The mop is pushed toward the cursor with physics, so it lags and keeps momentum.
                // Other tools snap straight to it.
                Vector2 direction = ((Vector2)worldPos - rb.position).normalized;

                // Scaling by deltaTime keeps the push per second about the same at any frame rate.
                rb.AddForce(direction * force * Time.deltaTime);
            }
            else
            {
                rb.position = worldPos;
            }

            //And rotates realtime by the velocity like a mouse wheel
            Vector2 velocity = new Vector2(rb.velocity.x, rb.velocity.y);

            // Zero velocity is skipped so the last angle is kept instead of snapping to 0 degrees.
            if (velocity != Vector2.zero)
            {
                float angle = Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg;

                transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            }
        }
        else
        {
            Cursor.visible = true; //When tool not selected, set default mouse
        }
    }

    public void SelectTool(GameObject tool)
    {
        // Order matters: the previous tool goes back using originalPosition before it is
        // overwritten for the new tool.
        if(selectedTool != null)
        {
            //Returns original position when selecting another tool
            selectedTool.transform.position = originalPosition;

            //Freeze the mob, so it won't continue forever to some random direction

            if(selectedTool.name == "Mop")
            {
                selectedTool.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            }
        }

        // The cursor is hidden while a tool stands in for it. The mop shows it again, since the
        // mop trails behind it.
        Cursor.visible = false;

        //Save the original position, so it won't be lost when selecting another tools
        originalPosition = tool.transform.position;

        //Select tool
        selectedTool = tool;

        //When selecting tool play sound, and change sound when choosing antoher one
        
        if(selectedTool.name == "Mop")
        {
            // Tool names must be exactly "Mop", "Vacuum" or "Hand", and sound names must match
            // AudioManager.sounds entries.
            audioManager.PlaySound("Swab");
            audioManager.StopSound("Vacuum");

            Cursor.visible = true;

            selectedTool.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            // This replaces None, so the mop moves freely but cannot rotate.
            selectedTool.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        }

        if (selectedTool.name == "Vacuum")
        {
            audioManager.PlaySound("Vacuum");
            audioManager.StopSound("Swab");
        }

        if (selectedTool.name == "Hand")
        {
            audioManager.StopSound("Vacuum");
            audioManager.StopSound("Swab");
        }
    }
}
