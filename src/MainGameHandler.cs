using UnityEngine;

public class MainGameHandler : MonoBehaviour
{
    private Resources r;

    // Start is called before the first frame update
    void Start()
    {
        r = FindObjectOfType<Resources>();
        // Forces full black first, so the scene always opens by fading up from black.
        r.fadeValue = -20f;
        r.FadeOut(8f);
    }

}
