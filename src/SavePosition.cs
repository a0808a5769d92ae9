/*
 * Persistent store for the player's and camera's position while a minigame scene is loaded. Null
 * fields mean nothing is waiting to be restored, and Player clears x after applying it.
 */
using UnityEngine;

public class SavePosition : MonoBehaviour
{
    public float? x;
    public float? y;
    public float? z;

    public float? cam_x;
    public float? cam_y;
    public float? cam_z;
    public void Start()
    {
        if (GameObject.FindGameObjectsWithTag("SavePosition").Length > 1)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }

    public void SavePlayerPosition(Rigidbody2D playerPosition, Transform camPos)
    {
        x = playerPosition.position.x;
        y = playerPosition.position.y;

        cam_x = camPos.position.x;
        cam_y = camPos.position.y;
        cam_z = camPos.position.z;
    }
}
