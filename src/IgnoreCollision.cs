using UnityEngine;

/// <summary>
/// Makes this object's Collider2D ignore the listed colliders and the colliders on every direct
/// child of main and secondary.
/// </summary>
public class IgnoreCollision : MonoBehaviour
{
    public Collider2D[] colliders;
    public Transform main;
    public Transform secondary;
    
    //   |--- FOR FOOD ITEMS ---|
    void Start()
    {
        //This if is here incase the incoming items collider is a trigger, it wont collide with items.
        if (colliders.Length != 0)
        {
            foreach (Collider2D collider in colliders)
            {
                // The ignore applies to each pair only and stays on until it is set back to false.
                Physics2D.IgnoreCollision(collider, GetComponent<Collider2D>(), true);
            }
        }

        if (main != null)
        {
            foreach (Transform child in main)
            {
                // Assumes every child of main and secondary has a Collider2D, and so does this
                // object.
                Physics2D.IgnoreCollision(child.GetComponent<Collider2D>(), GetComponent<Collider2D>(), true);
            }
        }
        if (secondary != null)
        {
            foreach (Transform child in secondary)
            {
                Physics2D.IgnoreCollision(child.GetComponent<Collider2D>(), GetComponent<Collider2D>(), true);
            }

        }
    }
}
