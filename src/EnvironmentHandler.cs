/*
 * Every frame, sets each screen light's intensity to a value that rises and falls between 0 and
 * 0.75 with game time.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class EnvironmentHandler : MonoBehaviour
{
    public Light2D[] computerScreen;
    public Light2D globalLight;

    public void Update()
    {
        foreach (Light2D light in computerScreen)
        {
            light.intensity = Mathf.PingPong(Time.time, 0.75f);
        }
    }

}
