/*
 * Tests of the shop scene, each opened through Begin with seeded money and xp prefs. Item panels
 * are named by index from "0", and Part reaches the title, price, button or level inside an item's
 * first child. The tests click buttons by object and method name, read the money and xp prefs
 * afterwards, and follow the camera's x as the pages move.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Play
{
    static void Shop(params string[] prefs)
    {
        Begin(prefs);
        Run("cut shop", "wait 1");
    }

    /// <summary>Child of item's panel: 0 title, 1 price, 2 button, 3 level.</summary>
    static Transform Part(int item, int child) => Find(item.ToString()).transform.GetChild(0).GetChild(child);
    static Text PartText(int item, int child) => Part(item, child).GetComponent<Text>();
    static float CameraX => Camera.main.transform.position.x;

    [Fact]
    public void Pages()
    {
        Shop("xp=2000");
        Assert.All(Enumerable.Range(0, 12), i =>
        {
            // Two items fit on a page, pages are 28 apart, and the second item sits 7 to the right
            // of the first; item 5 is at -0.5 + 2*28 + 7 = 62.5. With 2000 xp the level is 2, so
            // only items needing level 2 or less are shown in green.
            Assert.Equal(-0.5f + i / 2 * 28 + i % 2 * 7, Find(i.ToString()).transform.position.x);
            Assert.NotEmpty(Part(i, 0).GetComponent<TextMeshProUGUI>().text);
            Assert.Equal("LEVEL " + shopController.requieredLevel[i], PartText(i, 3).text);
            Assert.Equal(shopController.requieredLevel[i] <= 2, PartText(i, 3).color.Equals(Color.green));
        });
        Assert.Equal(("80", "5000"), (PartText(1, 1).text, PartText(11, 1).text));
        Assert.Null(Find("prevBtn"));
        Run("click shopController next");
        // Page buttons hide while the camera moves for up to 3 s; the previous button only appears
        // away from the first page.
        Assert.Null(Find("nextBtn"));
        Run("wait 3");
        Assert.Equal(28, CameraX);
        Assert.NotNull(Find("prevBtn"));
        Run("click shopController previous", "wait 3");
        Assert.Equal(0, CameraX);
        Assert.Null(Find("prevBtn"));
        for (int page = 2; page <= 6; page++)
        {
            Assert.NotNull(Find("nextBtn"));
            Run("click shopController next", "wait 3");
        }
        // Six pages end at 5 * 28 = 140.
        Assert.Equal(140, CameraX);
        Assert.Null(Find("nextBtn"));

        // An odd number of titles: the last page holds one item.
        Begin();
        Run("cut shop");
        while (Engine.Scene != "shop")
        {
            Engine.Frame(1f / 60);
        }
        shopController shop = Find("shopController").GetComponent<shopController>();
        // The title list is cut to 11 after the shop scene loads but before the next second of
        // frames builds the items, so the sixth page holds item 10 alone at -0.5 + 140.
        shop.title = shop.title.Take(11).ToArray();
        Run("wait 1");
        Assert.Equal(Enumerable.Range(0, 11).Select(i => i.ToString()), Engine.Active().Where(g => g.GetComponent<item>() != null).Select(g => g.name));
        Assert.Equal(-0.5f + 5 * 28, Find("10").transform.position.x);
    }

    [Fact]
    public void BuyAndEquip()
    {
        Shop("money=100", "xp=2000");
        Run("click 1 buy");
        // Buying item 1 for 80 takes the money from 100 to 20 and equips the item at once.
        Assert.Equal((20, 1), (Pref("money"), Pref("actualBlade")));
        Assert.Equal("EQUIPED", PartText(1, 1).text);
        Assert.Equal("USE", Part(1, 2).GetChild(0).GetComponent<Text>().text);
        // Clicking buy on an item already owned only equips it, at no cost.
        Run("click 0 buy");
        Assert.Equal((20, 0), (Pref("money"), Pref("actualBlade")));
        Assert.Equal(("OWNED", "EQUIPED"), (PartText(1, 1).text, PartText(0, 1).text));
    }

    [Fact]
    public void PurchaseNeedsMoneyAndLevel()
    {
        // 79 is one short of the price of 80.
        Shop("money=79", "xp=2000");
        Run("click 1 buy");
        Assert.Equal((79, 0, "80"), (Pref("money"), Pref("isbuy1"), PartText(1, 1).text));
        // 1999 xp is still level 1, below the level item 1 needs, so plenty of money does not
        // help.
        Shop("money=1000", "xp=1999");
        Run("click 1 buy");
        Assert.Equal((1000, 0, "80"), (Pref("money"), Pref("isbuy1"), PartText(1, 1).text));
    }

    [Fact]
    public void Counters()
    {
        Shop("money=120", "xp=2350");
        // 2350 xp is level 2 with 350/1000, a bar at 0.35. Holding space for a second adds 60,
        // giving 2410 and a bar at 0.41.
        Assert.Equal(("120", "2"), (Label("moneyCounter").text, Label("levelCounter").text));
        Assert.Equal(0.35f, Picture("levelBar").fillAmount, 3);
        Run("hold space 1");
        Assert.Equal(2410, Pref("xp"));
        Assert.Equal(0.41f, Picture("levelBar").fillAmount, 3);
    }

    [Fact]
    public void BackToMenu()
    {
        Shop();
        Run("click shopController backToMenu", "wait 0.1");
        Assert.Equal("menu", Engine.Scene);
    }

    [Fact]
    public void AnimationsAndEffects()
    {
        Begin();
        SpriteRenderer dancer = Find("menelDance").GetComponent<SpriteRenderer>();
        Transform spinner = Find("rotateAround").transform;
        // Dancer sprite names carry the frame number from the sixth character. The frames run 0 to
        // 27 and back down 26 to 0.
        var frames = Sample(() => int.Parse(dancer.sprite.name.Substring(5)), 360);
        Assert.Equal(Enumerable.Range(0, 28).Concat(Enumerable.Range(0, 27).Reverse()), frames.Take(55));
        Assert.NotEqual(Quaternion.identity.z, spinner.rotation.z);

        Run("cut classic");
        GameObject effect = Find("hitFx(Clone)");
        // The hit effect's child starts inactive and switches on within 0.1 s.
        Assert.False(effect.transform.GetChild(0).gameObject.activeSelf);
        Run("wait 0.1");
        Assert.True(effect.transform.GetChild(0).gameObject.activeSelf);

        Shop("money=100", "xp=2000");
        TrailRenderer neon = Find("blade1(Clone)").GetComponent<TrailRenderer>();
        // The neon blade's trail colour cycles red, blue, green, yellow and back to red, and the
        // vodka blade's width goes 0.5, 0.2, 0.5.
        Assert.Equal(new[] { Color.red, Color.blue, Color.green, Color.yellow, Color.red }, Sample(() => neon.startColor, 40).Skip(1).Take(5));
        TrailRenderer vodka = Find("blade2(Clone)").GetComponent<TrailRenderer>();
        Assert.Equal(new[] { 0.5f, 0.2f, 0.5f }, Sample(() => vodka.widthMultiplier, 60).Skip(1).Take(3));
        Run("click 1 buy", "wait 1.9");
        // The buy sound object lasts between 1.9 s and 2.1 s.
        Assert.NotNull(Find("buySnd(Clone)"));
        Run("wait 0.2");
        Assert.Null(Find("buySnd(Clone)"));
    }
}
