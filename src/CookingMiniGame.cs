/*
 * Starts the Resources FadeOut when the scene opens. On exit it carries the player's fridge
 * selection over by copying every item into hidden objects under the Resources object, stops the
 * kitchen sounds and runs FadeIn before loading MainGame.
 */
using System.Collections;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CookingMiniGame : MonoBehaviour
{
    Resources r;
    [SerializeField] private Transform fridgeContents;
    AudioManager audioManager;

    void Start()
    {
        audioManager = FindObjectOfType<AudioManager>();

        r = FindObjectOfType<Resources>();
        // fadeValue is set to -20 before FadeOut, the same value LoadMainGame waits for after
        // FadeIn.
        r.fadeValue = -20;
        r.FadeOut(8);
    }

    void Update()
    {
        
    }

    public void ExitMinigame()
    {
        //Copy the foodItems from the fridge to save player selection of foods in the kitchen minigamee

        foreach(Transform eachCategory in fridgeContents)
        {
            if (eachCategory.childCount != 0)
            {
                // Each child of a category is one item; each copy is reparented under the
                // Resources object, added to its foods list, then deactivated so it is not shown.
                foreach (Transform eachItem in eachCategory)
                {
                    //Copy an item
                    Transform holder = Instantiate(eachItem);

                    //Save item attributes
                    holder.GetComponent<FoodItem>().itemName = eachItem.GetComponent<FoodItem>().itemName;
                    holder.GetComponent<FoodItem>().itemSprite = eachItem.GetComponent<FoodItem>().itemSprite;
                    holder.GetComponent<FoodItem>().itemColor = eachItem.GetComponent<FoodItem>().itemColor;
                    holder.GetComponent<FoodItem>().itemPrice = eachItem.GetComponent<FoodItem>().itemPrice;

                    //Set holder the parent
                    holder.SetParent(r.transform);

                    //Add holder to the list
                    r.foods.Add(holder.gameObject);

                    //Make holder hidden
                    holder.gameObject.SetActive(false);
                }
            }
        }

        audioManager.StopSound("Refrigerator");
        audioManager.StopSound("Splash");
        audioManager.StopSound("Boil");

        StartCoroutine(LoadMainGame());
    }

    IEnumerator LoadMainGame()
    {
        r.FadeIn(8);
        // The scene loads only once fadeValue equals exactly -20 again.
        yield return new WaitUntil(() => r.fadeValue == -20);
        SceneManager.LoadScene("MainGame");
    }
}
