using UnityEngine;

public class WaterSplash : MonoBehaviour
{
    public Sprite[] sprites;

    void Start()
    {
        int i = Random.Range(0, sprites.Length);
        var shape = GetComponent<ParticleSystem>().shape;

        shape.sprite = sprites[i];

        var gameObject = this.gameObject.GetComponent<ParticleSystem>().main;

        float s = Random.Range(1.0f, 3.0f);
        shape.scale = new Vector3(s, s, 0);

        gameObject.maxParticles = (int)(gameObject.maxParticles * s);
    }
}
