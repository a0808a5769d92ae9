// The ShopMinigame scene, built in code as the editor had it: shelves, cart, checkout, exit.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Products is a shared table. FoodScene names its fridge children from it and the kettle recipes
/// use the same names. Build places one shelf per entry, in table order.
/// </summary>
public static class ShopScene
{
    // The shop's products: name, price, raw-eatable, junk food. The kitchen has a drawer for each.
    public static readonly (string name, float price, bool raw, bool junk)[] Products =
    {
        ("Kana", 4.5f, false, false), ("Tofu", 2.9f, false, false), ("Jauheliha", 3.8f, false, false),
        ("Soijarouhe", 2.4f, false, false), ("Makaroni", 1.2f, false, false), ("Peruna", 1.5f, false, false),
        ("Porkkana", 0.9f, false, false), ("Ruisleipä", 2.1f, false, false), ("Paahtoleipä", 1.6f, false, false),
        ("Juusto", 4.2f, false, false), ("Omena", 0.6f, true, false), ("Sipsit", 2.5f, false, true)
    };

    /// <summary>
    /// Builds the shop. The shopper walks among the product shelves, whose Add buttons fill the
    /// cart panel through a CartItem prefab. CheckOut works with the cart and a FoodItem prefab, a
    /// one-way gate sits at y = -2, and ExitDoor leaves the minigame.
    /// </summary>
    public static void Build()
    {
        Camera();
        var prefabs = Prefabs();

        var cartItem = Ui("CartItem", prefabs);
        cartItem.Add<ShopCartItem>(c => { c.itemName = Text("CartItemName", cartItem.transform); c.itemPriceText = Text("CartItemPrice", cartItem.transform); });

        // The FoodItem prefab holds its own collider, body, sprite renderer, name and price texts,
        // a UI image, and a new PhysicsMaterial2D.
        var food = Obj("FoodItem", prefabs);
        var graphics = Ui("UI_Graphics", food.transform);
        food.Add<FoodItem>(f =>
        {
            f.boxCollider = food.Box(0.6f, 0.6f);
            f.rigidbody2 = food.Body();
            f.itemRenderer = food.Add<SpriteRenderer>();
            f.itemNameTMP = Text("FoodName", food.transform);
            f.itemPriceTMP = Text("FoodPrice", food.transform);
            f.UI_Graphics = graphics;
            f.UI_Image = Ui("UI_Image", graphics.transform).Add<Image>();
            f.material = new PhysicsMaterial2D { name = "FoodMaterial" };
        });

        // The shop player is tagged Player. It has speed 3 and rotation speed 10, and it writes
        // the total price and current money to the HUD.
        var shopper = Obj("ShopPlayer", null, 0, -4, "Player");
        shopper.Body();
        shopper.Box(0.8f, 0.8f);
        shopper.Add<Animator>();
        var hud = Ui("ShopCanvas", null).transform;
        shopper.Add<ShopPlayer>(p =>
        {
            p.speed = 3;
            p.rotationSpeed = 10;
            p.totalPriceText = Text("TotalPriceText", hud);
            p.currentMoneyText = Text("CurrentMoneyText", hud);
            p.silhouetteAnim = Obj("ShopSilhouette", shopper.transform).Add<Animator>();
        });

        // PanelHolder contains InfoPanel and CartPanel. The ShoppingCart tag marks the cart list
        // inside CartPanel, and the same transform is passed to CheckOut.
        var panels = Ui("PanelHolder", hud).transform;
        Ui("InfoPanel", panels);
        var cartPanel = Ui("CartPanel", panels).transform;
        var cart = Ui("ShoppingCart", cartPanel, tag: "ShoppingCart").transform;
        var area = Obj("ShopArea", null, 0, 2);
        area.Box(16, 8, true);
        area.Add<ShopMinigame>(m => { m.panelHolder = panels; m.ShoppingCartPanel = cartPanel; m.money = Text("MoneyText", hud); });

        // Shelves are spaced 1.4 apart from x = -7.5, so the twelfth product (i = 11) sits at -7.5
        // + 15.4 = 7.9.
        for (int i = 0; i < Products.Length; i++) Shelf(Products[i], -7.5f + 1.4f * i, cartItem);

        Obj("CheckOut", null, 4, -3).Box(1, 1, true).gameObject.Add<ShopCheckOut>(c => { c.cart = cart; c.foodItem = food; });
        var gate = Obj("OneWayGate", null, 0, -2);
        gate.Box(2, 0.2f);
        gate.Add<ShopOneWay>(g => g.spriteRenderer = gate.Add<SpriteRenderer>(s => s.sprite = Sprite("oneway")));
        // ExitDoor carries the scene name ShopMinigame, the same name the scene is registered
        // under in Game.Start.
        Obj("ExitDoor", null, -2, -5).Box(1.5f, 0.5f).gameObject.Add<ExitMiniGame>(e => e.miniGameName = "ShopMinigame");

        var gameCanvas = Ui("GameCanvas", null, tag: "GameCanvas");
        gameCanvas.Add<Canvas>();
        var shelfItem = Ui("ShelfItem", prefabs);
        shelfItem.Add<CanvasGroup>();
        shelfItem.Add<Image>();
        shelfItem.Add<ShopShelfItem>();
        var test = Ui("TestShelf", gameCanvas.transform);
        // A separate test shelf on the tagged GameCanvas uses the ShelfItem prefab (CanvasGroup,
        // Image, ShopShelfItem) with fixed values: Omena at price 0.6.
        test.Add<ShopShelfTest>(t =>
        {
            t.item = shelfItem;
            t.itemNameText = Text("TestShelfName", test.transform);
            t.itemPriceText = Text("TestShelfPrice", test.transform);
            t.itemSprite = Sprite("Omena");
            t.itemColor = new Color(0.9f, 0.2f, 0.2f);
            t.itemName = "Omena";
            t.itemPrice = 0.6f;
        });
    }

    /// <summary>
    /// Each shelf gets its own inactive-built canvas with name, price and image. It holds the
    /// shared CartItem prefab and copies the product's price, raw and junk flags.
    /// </summary>
    static void Shelf((string name, float price, bool raw, bool junk) p, float x, GameObject cartItem)
    {
        var go = Obj(p.name + "Shelf", null, x, 4);
        go.Box(1.2f, 1);
        var canvas = Ui(p.name + "Canvas", go.transform, false);
        var shelf = go.Add<ShopShelf>(s =>
        {
            s.item = cartItem;
            s.mainCanvas = canvas;
            s.text_ItemName = Text(p.name + "Name", canvas.transform);
            s.text_ItemPrice = Text(p.name + "Price", canvas.transform);
            s.item_Image = Ui(p.name + "Image", canvas.transform).Add<Image>();
            s.item_Sprite = Sprite(p.name);
            s.item_Color = new Color(1, 1, 1);
            s.itemName = p.name;
            s.itemPrice = p.price;
            s.rawEatable = p.raw;
            s.junkFood = p.junk;
        });
        // The product's Add button calls AddToShoppingCart on this shelf's component.
        Button(p.name + "Add", canvas.transform, shelf, "AddToShoppingCart");
    }
}
