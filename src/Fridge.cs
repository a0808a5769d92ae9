using UnityEngine;

/// <summary>
/// On start, puts every food in r.foods into the child named after its itemName, or into the fridge
/// centre if no child has that name.
/// </summary>
public class Fridge : MonoBehaviour
{
    Resources r;
    void Start()
    {
        r = FindObjectOfType<Resources>();

        // Foods are parented, positioned and activated here. The list is then cleared, so each
        // food is placed only once.
        foreach (GameObject foodItem in r.foods)
        {
            //check text
            string foodItemNameFromResources = foodItem.GetComponent<FoodItem>().itemName;

            //Get a reference to the desire parent
            Transform parentTransform = null;

            //loop through the fridge children
            foreach (Transform childTransform in transform)
            {
                //if the icorrect child name is found we have a reference
                if (childTransform.name == foodItemNameFromResources)
                {
                    parentTransform = childTransform;
                    // If several children share a name, the first match is used.
                    break;
                }
            }

            //if we didnt find the child name, place item in middle of fridge
            if (parentTransform == null)
            {
                foodItem.transform.SetParent(transform);
                foodItem.transform.position = transform.position;
            }
            // else, place the food in correct drawer
            else
            {
                foodItem.transform.SetParent(parentTransform);
                foodItem.transform.position = parentTransform.position;
            }

            // turn food item on
            foodItem.SetActive(true);
        }
        // we read all the foods into the fridge, so clean the res.foods list
        r.foods.Clear();
    }

    private void Update()
    {

    }
}
