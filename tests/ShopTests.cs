/*
 * Drives the shop scene end to end through the Play helpers. Each test starts the main game,
 * enters the shop, issues typed commands and then checks positions, UI text, cart contents and the
 * Resources component. Tests run one at a time under the assembly-wide setting, since each one
 * drives the same global scene.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static void ToShop()
    {
        Play.MainGame();
        Play.Enter("ShopPoint");
    }

    static void Buy(params string[] products)
    {
        // Touches the product's shelf, clicks its Add button and leaves the shelf. A name repeated
        // in the list clicks Add once per occurrence.
        foreach (var p in products) Play.Run($"touch ShopPlayer {p}Shelf", $"click {p}Add", $"part ShopPlayer {p}Shelf");
    }

    [Fact]
    public void ShoppingAndPaying()
    {
        ToShop();
        var shopper = Play.Obj("ShopPlayer");
        var sp = shopper.GetComponent<ShopPlayer>();
        // Half a second of D should walk the shopper past x = 1, turn it to 90 degrees and set
        // both animators to walking.
        Play.Run("hold D 0.5");
        Assert.True(shopper.transform.position.x > 1f);
        Assert.Equal(90f, shopper.transform.rotation.angle, 3);
        Assert.True(shopper.GetComponent<Animator>().GetBool("isWalking"));
        Assert.True(sp.silhouetteAnim.GetBool("isWalking"));

        Play.Run("touch ShopPlayer KanaShelf");
        Assert.True(Play.Any("KanaCanvas").activeSelf);
        Play.Run("click KanaAdd", "part ShopPlayer KanaShelf");
        Assert.False(Play.Any("KanaCanvas").activeSelf);
        Buy("Omena");
        Play.Run("wait 0.1");
        var cart = Play.Obj("ShoppingCart").transform;
        Assert.Equal(new[] { "Kana", "Omena" }, Engine.Named("CartItemName").Select(t => t.GetComponent<TMP_Text>().text));
        // Omena costs 0.60 (checked at 81), so 5.10 € in total means Kana costs 4.50.
        Assert.Equal("5.10 €", Play.Get<TMP_Text>("TotalPriceText").text);

        Play.Run("touch ShopPlayer CheckOut", "part ShopPlayer CheckOut", "wait 0.1");
        var r = Play.Find<Resources>();
        // Paying 5.10 leaves 34.90, so the money started at 40.
        Assert.Equal(34.9f, r.money, 3);
        Assert.Equal("34.90 €", Play.Get<TMP_Text>("MoneyText").text);
        Assert.Equal(0, cart.childCount);
        var foods = r.foods.Select(f => f.GetComponent<FoodItem>()).ToList();
        Assert.Equal(new[] { "Kana", "Omena" }, foods.Select(f => f.itemName));
        Assert.All(r.foods, f => Assert.False(f.activeSelf));
        Assert.Equal(("Omena", 0.6f, true, false), (foods[1].itemSprite.name, foods[1].itemPrice, foods[1].rawEatable, foods[1].junkFood));

        // Eight Kana cost 36.00, which is more than the 34.90 left. Checkout keeps the money and
        // the food list but still empties the cart and the total.
        Buy("Kana", "Kana", "Kana", "Kana", "Kana", "Kana", "Kana", "Kana");
        Play.Run("touch ShopPlayer CheckOut", "wait 0.1");
        Assert.Equal(34.9f, r.money, 3);
        Assert.Equal(0, cart.childCount);
        Assert.Equal(0f, sp.totalPrice);
        Assert.Equal(2, r.foods.Count);
    }

    [Fact]
    public void AreaGateAndYearlyPrices()
    {
        ToShop();
        var cartPanel = Play.Obj("CartPanel").transform;
        Assert.NotSame(cartPanel, cartPanel.parent.GetChild(0));
        // Entering ShopArea moves CartPanel to sibling index 0, and leaving moves it to index 1.
        Play.Run("touch ShopPlayer ShopArea");
        Assert.Same(cartPanel, cartPanel.parent.GetChild(0));
        Play.Run("part ShopPlayer ShopArea");
        Assert.Same(cartPanel, cartPanel.parent.GetChild(1));

        var gate = Play.Get<SpriteRenderer>("OneWayGate");
        Assert.False(gate.enabled);
        Play.Run("touch ShopPlayer OneWayGate", "part ShopPlayer OneWayGate");
        Assert.True(gate.enabled);

        // A year on, every price rises 6%.
        Play.Find<Resources>().hoursPassed = 366 * 24;
        // After the wait the prices refresh: 4.50 × 1.06 = 4.77.
        Play.Run("wait 0.1");
        Assert.Equal("4.77 €", Play.Any("KanaPrice").GetComponent<TMP_Text>().text);
    }

    [Fact]
    public void DraggingFromTheTestShelfMakesAPassingCopy()
    {
        ToShop();
        Play.Run("mouse 100 100");
        // The returned text describes the clone while the drag is still running. Shortly after
        // release, the clone must be gone.
        Assert.EndsWith("during the drag: ShelfItem(Clone) at (30, 40), alpha 0.6", Play.Run("drag TestShelf 30 40"));
        Play.Run("wait 0.05");
        Assert.Empty(Engine.Named("ShelfItem(Clone)", true));
    }
}
