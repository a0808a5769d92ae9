using UnityEngine;

/// <summary>
/// A component whose Start and FixedUpdate hooks have empty bodies.
/// </summary>
public class StaticScripts : MonoBehaviour
{

    void Start()
    {
        
    }

    void FixedUpdate()
    {
        
    }

}
