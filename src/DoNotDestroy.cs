using UnityEngine;
using UnityEngine.SceneManagement;

public class DoNotDestroy : MonoBehaviour
{
    //Not used in Unity Build version of the game, but using in Unity engine -> no destroying
    //Makes the Popups script has no destroy and inactivating the player
    //when the main game scene is no laoded
    Player player;

    void Awake()
    {
        // The count includes this object, so more than one means a "PopUps" object already exists.
        if(GameObject.FindGameObjectsWithTag("PopUps").Length > 1)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Cached once because FindObjectOfType skips inactive objects, and this script deactivates
        // the player.
        player = FindObjectOfType<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        Scene currentScene = SceneManager.GetActiveScene();

        // Runs every frame: the player and all children are active only in MainGame.
        if (currentScene.name == "MainGame")
        {
            player.gameObject.SetActive(true);
            foreach(Transform t in transform)
            {
                t.gameObject.SetActive(true);
            }
        }
        else
        {
            player.gameObject.SetActive(false);
            foreach (Transform t in transform)
            {
                t.gameObject.SetActive(false);
            }
        }
    }
}
