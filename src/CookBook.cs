using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CookBook : MonoBehaviour
{
    //Makes all the recipes (in text) player has cooked in Kitchen Minigame
    [SerializeField] private GameObject recipePrefab; 
    [SerializeField] private Transform content;

    Kettle recipes;

    private void Start()
    {
        // A Kettle must exist in the scene when this starts.
        recipes = FindObjectOfType<Kettle>();

        //Adds every ready foods that player has cooked, except if that food name is empty
        //(because of bug if player has fully completed the Kitchen minigame)
        foreach (var recipe in recipes.readyFoods)
        {
            // Entries with an empty name are skipped.
            if (recipe.name != "")
            {
                GameObject holder = Instantiate(recipePrefab, content);

                //Only the shown list changes, the kettle's recipe stays as it is
                List<string> incredients = new List<string>(recipe.incredients);

                //Change ingredients names
                //because the Kitchen Minigame has jauheliha (minced meat) but
                //real meat has been changed to plant based meat
                if (incredients.Contains("Jauheliha"))
                {
                    // The replacement goes to the end of the list, so the shown order changes.
                    // Remove only takes the first match.
                    incredients.Remove("Jauheliha");
                    incredients.Add("Jauheliha / Soijarouhe");
                }

                //Chickens has been remove entirely
                if (incredients.Contains("Kana"))
                {
                    incredients.Remove("Kana");
                    incredients.Add("Kana / Tofu");
                }

                if (incredients.Contains("Ruisleipä"))
                {
                    incredients.Remove("Ruisleipä");
                    incredients.Add("Ruisleipä / Paahtoleipä");
                }

                //Putting recipe name
                holder.transform.GetChild(0).GetComponent<TMPro.TMP_Text>().text = recipe.name;

                //Make all the ingredients to one paragraph called text
                string text = "";
                foreach (var item in incredients)
                {
                    // Every ingredient, the last included, ends with a newline.
                    text += item + "\n";
                }

                holder.transform.GetChild(1).GetComponent<TMPro.TMP_Text>().text = text;
            }
        }
    }
}
