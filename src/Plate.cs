using UnityEngine;

public class Plate : MonoBehaviour //this script is for visuals
{
    /// <summary>
    /// Kettle.CreateFood sets this renderer's sprite, so the readyFood prefab needs a Plate with
    /// food assigned.
    /// </summary>
    public SpriteRenderer food;
}
