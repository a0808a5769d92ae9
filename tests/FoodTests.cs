using System;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class FoodTests
{
    // Buys the products, goes home and into the kitchen.
    static Resources ToKitchen(string[] products, Action bought = null)
    {
        Play.MainGame();
        Play.Enter("ShopPoint");
        foreach (var p in products) Play.Run($"touch ShopPlayer {p}Shelf", $"click {p}Add", $"part ShopPlayer {p}Shelf");
        Play.Run("touch ShopPlayer CheckOut", "wait 0.1", "touch ShopPlayer ExitDoor", "wait 3", "part Player ShopPoint");
        bought?.Invoke();
        Play.Enter("KitchenPoint");
        return Play.Find<Resources>();
    }

    // The typed name (Name#n) of the food bought as item.
    static string Ref(string item)
    {
        var go = UnityEngine.Object.FindObjectsOfType<FoodItem>().First(f => f.itemName == item).gameObject;
        return $"{go.name}#{Engine.Named(go.name).ToList().IndexOf(go) + 1}";
    }

    static string Cook(params string[] items)
    {
        foreach (var f in items.Select(Ref).ToList()) Play.Run($"touch {f} Kettle");
        Play.Run("wait 0.1", "click CookButton", "wait 1.2");
        var dish = Play.Obj("Plate(Clone)").GetComponent<Plate>().food.sprite.name;
        Play.Run("wait 1");
        return dish;
    }

    static FoodItem Food(string item) => Play.Obj(Ref(item)).GetComponent<FoodItem>();

    [Fact]
    public void FridgeHoldsTheBoughtFoods()
    {
        ToKitchen(new[] { "Kana", "Omena" }, () => Play.Find<Resources>().foods[1].GetComponent<FoodItem>().itemName = "Mustikka");
        Play.Run("wait 0.1");
        var kana = Food("Kana");
        Assert.Equal("Kana", kana.transform.parent.name);
        Assert.Equal(kana.transform.parent.position, kana.transform.position);
        Assert.Equal("Kana", kana.itemRenderer.sprite.name);
        Assert.Equal(("Kana", "4.50"), (kana.itemNameTMP.text, kana.itemPriceTMP.text));
        Assert.False(kana.UI_Graphics.activeSelf);
        var other = Food("Mustikka");
        Assert.Equal("Fridge", other.transform.parent.name);
        Assert.Equal(new Vector3(-5, 0, 0), other.transform.position);
        Assert.Empty(Play.Find<Resources>().foods);
    }

    [Fact]
    public void CookingARecipeFeedsThePlayerWell()
    {
        var r = ToKitchen(new[] { "Tofu", "Peruna", "Porkkana" });
        var tofu = Play.Obj("FoodItem(Clone)");
        Play.Run("mouse 1500 500", "down FoodItem(Clone)", "wait 0.1");
        Assert.Equal(Play.World(1500, 500).x, tofu.transform.position.x, 3);
        Assert.Equal(RigidbodyType2D.Kinematic, tofu.GetComponent<Rigidbody2D>().bodyType);
        Play.Run("up FoodItem(Clone)", "touch FoodItem(Clone)#2 Kettle", "wait 0.1");
        Assert.Equal(RigidbodyType2D.Dynamic, tofu.GetComponent<Rigidbody2D>().bodyType);
        Assert.True(Play.Audio("Splash").isPlaying && Play.Audio("Boil").isPlaying);
        Assert.True(Play.Obj("CookButton").activeSelf);
        Play.Run("part FoodItem(Clone)#2 Kettle", "wait 0.1");
        Assert.False(Play.Any("CookButton").activeSelf);

        Assert.Equal("Kanakeitto", Cook("Tofu", "Peruna", "Porkkana"));
        Assert.True(r.goodFood);
        Assert.Empty(Engine.Named("FoodItem(Clone)"));
        Assert.False(Play.Audio("Boil").isPlaying);

        var score = Play.Find<ScoreCounter>();
        float before = score.score;
        Play.Run("click ExitButton", "wait 3");
        Assert.InRange(score.score - before, 48f, 50f);
    }

    [Fact]
    public void EachMixIsEatenByItsKind()
    {
        ToKitchen(new[] { "Kana", "Makaroni", "Sipsit", "Peruna", "Omena" });
        var score = Play.Find<ScoreCounter>();
        float before = score.score;
        Assert.Equal("Sotku", Cook("Kana", "Makaroni"));
        Play.Run("click ExitButton", "wait 3");
        Assert.InRange(score.score - before, -52.5f, -50f);

        Play.Enter("KitchenPoint");
        before = score.score;
        Assert.Equal("Sipsit", Cook("Sipsit"));
        Play.Run("click ExitButton", "wait 3");
        Assert.InRange(score.score - before, -27.5f, -25f);

        var r = Play.Find<Resources>();
        Play.Enter("KitchenPoint");
        Assert.Equal("Sotku", Cook("Peruna"));
        Assert.True(r.badFood);
        Assert.Equal("Omena", Cook("Omena"));
        Assert.True(r.goodFood);
    }

    [Fact]
    public void CookBookShowsAlternativesAndRecipesStillCook()
    {
        ToKitchen(new[] { "Jauheliha", "Makaroni" });
        Play.Run("click CookBookButton", "wait 0.1");
        var lists = Engine.Named("RecipeIngredients").Select(t => t.GetComponent<TMP_Text>().text).ToList();
        Assert.Equal(new[] { "Kanakeitto", "Makaronilaatikko", "Juustoleipä", "Paistetut perunat" },
            Engine.Named("RecipeName").Select(t => t.GetComponent<TMP_Text>().text));
        Assert.Equal("Peruna\nPorkkana\nKana / Tofu\n", lists[0]);
        Assert.Contains("Jauheliha / Soijarouhe", lists[1]);
        Assert.Contains("Ruisleipä / Paahtoleipä", lists[2]);
        Play.Run("click CookBookCloseButton");
        Assert.Equal("Makaronilaatikko", Cook("Jauheliha", "Makaroni"));
    }

    [Fact]
    public void LeavingKeepsTheFridgeFoodsForNextTime()
    {
        var r = ToKitchen(new[] { "Kana", "Omena" });
        Play.Run("touch FoodItem(Clone) Kettle", "wait 0.1", "click ExitButton");
        Assert.False(Play.Audio("Refrigerator").isPlaying || Play.Audio("Splash").isPlaying || Play.Audio("Boil").isPlaying);
        var kept = Assert.Single(r.foods);
        Assert.Equal("Omena", kept.GetComponent<FoodItem>().itemName);
        Assert.False(kept.activeSelf);
        Assert.Same(r.transform, kept.transform.parent);
        Play.Run("wait 3");
        Assert.Equal("MainGame", Engine.ActiveScene);
    }
}
