using UnityEngine;

public class Door : MonoBehaviour
{
    //Doors trtansferd the player to other door location and camera size and position

    public Door pairedDoor; 
    public GameObject player;

    public Vector3 CamPos;
    public float CamSize;

    Camera cam;

    bool readyToOpen; //When player is near to enough the door
    bool readyToOpenSide; //Open the door by gradually walking towards it

    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main;

        readyToOpen = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The player is looked up only when none is set in the Inspector.
        if (player == null)
        {
            player = FindObjectOfType<Player>().gameObject;
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            if (readyToOpen)
            {
                //Open doors by pressing the E if player is near the door
                player.transform.position = new Vector3(pairedDoor.transform.position.x, player.transform.position.y, player.transform.position.z);

                // The camera takes the paired door's CamPos and CamSize, so each door holds the
                // view of its own room.
                cam.transform.position = pairedDoor.CamPos;
                cam.orthographicSize = pairedDoor.CamSize;
            }
        }

        // A "Left" side door opens when moving right, and a "Right" one when moving left. The name
        // must also contain "Side".
        if(player.GetComponent<Player>().moveDirection > 0)
        {
            if(readyToOpenSide && name.Contains("Left"))
            {
                //Open side door
                player.transform.position = new Vector3(pairedDoor.transform.position.x, player.transform.position.y, player.transform.position.z);

                cam.transform.position = pairedDoor.CamPos;
                cam.orthographicSize = pairedDoor.CamSize;
            }
        }

        if (player.GetComponent<Player>().moveDirection < 0)
        {
            if (readyToOpenSide && name.Contains("Right"))
            {
                //Open side door
                player.transform.position = new Vector3(pairedDoor.transform.position.x, player.transform.position.y, player.transform.position.z);

                cam.transform.position = pairedDoor.CamPos;
                cam.orthographicSize = pairedDoor.CamSize;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The object name must be exactly "Player".
        if(collision.gameObject.name == "Player")
        {
            readyToOpen = true;

            if (name.Contains("Side"))
            {
                readyToOpenSide = true;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Player")
        {
            readyToOpen = false;

            if (name.Contains("Side"))
            {
                readyToOpenSide = false;
            }
        }
    }
}
