// The FoodMiniGame scene, built in code as the editor had it: fridge, kettle, cookbook.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static class FoodScene
{
    /// <summary>
    /// Builds the kitchen. A fridge holds one child per shop product, and a kettle turns matching
    /// ingredients into a dish shown on a Plate prefab, or into the Sotku sprite. A cookbook panel
    /// lists recipes, and ExitButton calls CookingMiniGame.ExitMinigame.
    /// </summary>
    public static void Build()
    {
        Camera();
        var prefabs = Prefabs();

        var fridge = Obj("Fridge", null, -5, 0);
        fridge.Add<Fridge>();
        // There is one fridge child per shop product, named exactly like it, in three columns. For
        // i = 4 (Makaroni): x = 4 % 3 - 1 = 0 and y = 3 - 4 / 3 = 2, so the 12 products fill rows
        // 3 down to 0.
        for (int i = 0; i < ShopScene.Products.Length; i++)
            Obj(ShopScene.Products[i].name, fridge.transform, (i % 3) - 1, 3 - i / 3);
        var game = Obj("CookingMiniGame").Add<CookingMiniGame>().Set("fridgeContents", fridge.transform);

        var plate = Obj("Plate", prefabs);
        plate.Add<Plate>(p => p.food = Obj("PlateFood", plate.transform).Add<SpriteRenderer>());

        var canvas = Ui("KitchenCanvas", null).transform;
        var kettleGo = Obj("Kettle", null, 3, -1);
        var kettleCollider = kettleGo.Box(1.5f, 1.5f, true);
        Obj("kettleMask", kettleGo.transform);
        var kettle = kettleGo.Add<Kettle>(k =>
        {
            // Ingredient strings must equal product names from ShopScene.Products. Each dish's
            // sprite is looked up by the dish's own name.
            k.readyFoods = new List<EatableFood>
            {
                Recipe("Kanakeitto", "Kana", "Peruna", "Porkkana"),
                Recipe("Makaronilaatikko", "Jauheliha", "Makaroni"),
                Recipe("Juustoleipä", "Ruisleipä", "Juusto"),
                Recipe("Paistetut perunat", "Peruna", "Porkkana")
            };
            k.readyFood = plate;
            k.badFood = Sprite("Sotku");
        });
        // The cook button is assigned after the component exists, because the button needs the
        // Kettle as its target.
        kettle.cookBtn = Button("CookButton", canvas, kettle, "CookNow").gameObject;

        var recipe = Ui("Recipe", prefabs);
        Text("RecipeName", recipe.transform);
        Text("RecipeIngredients", recipe.transform);
        var panel = Ui("CookBookPanel", canvas, false);
        panel.Add<CookBook>().Set("recipePrefab", recipe).Set("content", Ui("RecipeContent", panel.transform).transform);
        // The open and close buttons call GameObject.SetActive on the panel itself, with true and
        // with false.
        Button("CookBookButton", canvas, panel, "SetActive", true);
        Button("CookBookCloseButton", panel.transform, panel, "SetActive", false);

        var shelf = Obj("FridgeShelf", null, -5, -2);
        shelf.Box(3, 0.2f);
        // The shelf's IgnoreCollision is given the kettle's collider.
        shelf.Add<IgnoreCollision>(c => c.colliders = new Collider2D[] { kettleCollider });
        Button("ExitButton", canvas, game, "ExitMinigame");
    }

    /// <summary>
    /// The list is assigned to incredients, the field name as EatableFood spells it.
    /// </summary>
    static EatableFood Recipe(string name, params string[] ingredients) =>
        new EatableFood(name, Sprite(name)) { incredients = new List<string>(ingredients) };
}
