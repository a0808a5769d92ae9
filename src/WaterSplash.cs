/*
 * Gives each splash a randomly chosen sprite-shaped emitter and size on start, and makes its
 * particle cap grow with that size.
 */
using UnityEngine;

public class WaterSplash : MonoBehaviour
{
    public Sprite[] sprites;

    void Start()
    {
        int i = Random.Range(0, sprites.Length);
        var shape = GetComponent<ParticleSystem>().shape;

        shape.sprite = sprites[i];

        var main = this.gameObject.GetComponent<ParticleSystem>().main;

        float s = Random.Range(1.0f, 3.0f);
        shape.scale = new Vector3(s, s, 0);

        // The cast truncates the result: a cap of 100 at s 2.5 gives 250, and at s 1.999 gives
        // 199.
        main.maxParticles = (int)(main.maxParticles * s);
    }
}
