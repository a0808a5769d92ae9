using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A recipe or a cooked result: its display name, its sprite and the ingredient names that make it.
/// </summary>
[System.Serializable] 
public class EatableFood 
{
    public string name;
    public Sprite sprite;

    /// <summary>
    /// The order of names does not matter, but duplicates count. A recipe needing two of an item
    /// only matches two in the kettle.
    /// </summary>
    public List<string> incredients = new List<string>();
    
    public EatableFood(string _name, Sprite _sprite)
    {
        name = _name;
        sprite = _sprite;
    }

}


/// <summary>
/// Collects foods that enter the trigger. On CookNow it picks the result and sets the Resources
/// flags for eating and scoring.
/// </summary>
public class Kettle : MonoBehaviour // this script is used for kettle
{
    private Resources r; //resource script for food lists
    private AudioManager audioManager; //for kettle sound
    public List<EatableFood> readyFoods = new List<EatableFood>(); //list for finnished foods
    private List<GameObject> foodItems = new List<GameObject>(); //list of gameobjects, food items that are taken inside the kettle
    /// <summary>
    /// Holds the itemName of each entry in foodItems. Both lists are added to on enter and removed
    /// from on exit.
    /// </summary>
    private List<string> foodItemNames = new List<string>(); //these strings are from the foodItems list. used for checking if there is correct reciepe for the end result
    public GameObject readyFood; //this is the end result food, instatiated after cooking
    public Sprite badFood; //sprite for the bad food to instantiate
    private bool foodReady; //bool for coroutine, so only one food is created after cooking
    private EatableFood eatableFood; //class made to get the properties of food and see if the finnished food fills the criteria
    public GameObject cookBtn; //Cook button used to cook

    void Start()
    {
        r = FindObjectOfType<Resources>(); 
        audioManager = FindObjectOfType<AudioManager>();
        audioManager.PlaySound("Refrigerator");
    }
    public void CookNow() //bool so coroutine in update can be used
    {
        foodReady = true;
    }

    private void Update()
    {

        // The cook button is shown only while at least one item is in the kettle.
        if (foodItems.Count < 1)
        {
            cookBtn.SetActive(false);
        }
        else
        {
            cookBtn.SetActive(true);
        }

        if (foodReady)
        {
            // Cleared first, so one CookNow call cooks once.
            foodReady = false;
            // Two or more items give a matching recipe or the bad food "Sotku". Single items are
            // handled below.
            if (foodItems.Count >= 2) //if there is more than one food item in kettle
            {
                eatableFood = null;
                foreach (EatableFood food in readyFoods)
                {
                    //some visual changes for end products
                    if (foodItemNames.Contains("Tofu"))
                    {
                        // The swaps change foodItemNames itself, so recipes must list the new
                        // names. Remove takes only the first match, so duplicates are swapped one
                        // per loop pass.
                        foodItemNames.Remove("Tofu");
                        foodItemNames.Add("Kana");
                    }
                    if (foodItemNames.Contains("Soijarouhe"))
                    {
                        foodItemNames.Remove("Soijarouhe");
                        foodItemNames.Add("Jauheliha");
                    }
                    if (foodItemNames.Contains("Paahtoleipä"))
                    {
                        foodItemNames.Remove("Paahtoleipä");
                        foodItemNames.Add("Ruisleipä");
                    }

                    // if the foods inside the kettle can be found on eatablefood list
                    if (food.incredients.OrderBy(e => e).SequenceEqual(foodItemNames.OrderBy(e => e)))
                    {
                        // Reached only when both sorted lists are equal. Kettle [B, A, A] matches
                        // recipe [A, A, B] but not [A, B].
                        eatableFood = food; // you got full score, one of the eatable foods been found
                        break;
                    }
                }
                // got good food 
                if (eatableFood != null)
                {
                    StartCoroutine(CreateFood(eatableFood)); // create the good result
                    r.isEating = true; // player will start eating
                    r.goodFood = true; // good food that will give bonus points in scoring methods
                }
                else
                {
                    StartCoroutine(CreateFood(new EatableFood("Sotku", badFood)));// create bad food
                    r.isEating = true; // player will start eating
                    r.badFood = true; // bad food triggering points
                }

            }
            else if (foodItems.Count == 1 && foodItems[0].GetComponent<FoodItem>().rawEatable == true) //if the item is edible already, for example drink or water
            {
                // rawEatable is tested before junkFood, so an item with both flags counts as good
                // food.
                StartCoroutine(CreateFood(new EatableFood(foodItems[0].GetComponent<FoodItem>().itemName, foodItems[0].GetComponent<FoodItem>().itemSprite)));
                r.isEating = true;
                r.goodFood = true;
            }
            else if (foodItems.Count == 1 && foodItems[0].GetComponent<FoodItem>().junkFood == true)
            {
                StartCoroutine(CreateFood(new EatableFood(foodItems[0].GetComponent<FoodItem>().itemName, foodItems[0].GetComponent<FoodItem>().itemSprite)));
                r.isEating = true;
                r.junkFood = true;
            }
            else if (foodItems.Count == 1) //picked only one bad food item, create the bad food
            {
                // The result keeps the item's name with "Raaka " in front, but uses the badFood
                // sprite.
                StartCoroutine(CreateFood(new EatableFood("Raaka " + foodItems[0].GetComponent<FoodItem>().itemName, badFood)));
                r.isEating = true;
                r.badFood = true;
            }
        }

    }

    /// <summary>
    /// Waits 1 s, shows the result for 1 s, then destroys the ingredients that OnTriggerEnter2D
    /// parented here.
    /// </summary>
    IEnumerator CreateFood(EatableFood food) // method for creating the food
    {
        //visual effects
        yield return new WaitForSeconds(1f);
        GameObject showFood = Instantiate(readyFood, Vector3.zero, Quaternion.identity);
        showFood.GetComponent<Plate>().food.sprite = food.sprite;
        yield return new WaitForSeconds(1f);
        Destroy(showFood);

        //destroy food objects visually
        foreach (Transform child in transform)
        {
            // The mask is kept only by this exact name. Any other child is destroyed.
            if(child.name != "kettleMask")
            {
                Destroy(child.gameObject);
            }
        }

        //if we got the food, clear the foodItems list and turn off the sounds
        foodItems.Clear();
        foodItemNames.Clear();
        audioManager.StopSound("Splash");
        audioManager.StopSound("Boil");
    }

    private void OnTriggerEnter2D(Collider2D collision) //for ingredients inside kettle
    {
        
        audioManager.PlaySound("Splash");
        audioManager.PlaySound("Boil");
        
        // Every collider entering is assumed to carry FoodItem. Parenting it to the kettle below
        // is what lets CreateFood destroy it.
        foodItems.Add(collision.gameObject);

        //add the item names to a list, so it can be checked from readyFoods list
        foodItemNames.Add(collision.gameObject.GetComponent<FoodItem>().itemName);

        //place the food inside the kettle, but not inside the kettle mask for visualization.
        collision.transform.SetParent(transform);

    }
    private void OnTriggerExit2D(Collider2D collision) // if player grabs outgredients 
    {
        //remove the food item from the actual list, so we do not count foods taken outside
        foodItems.Remove(collision.gameObject);
        // Remove drops only the first matching name, so with duplicate items both lists stay the
        // same length.
        foodItemNames.Remove(collision.gameObject.GetComponent<FoodItem>().itemName);
    }

}
