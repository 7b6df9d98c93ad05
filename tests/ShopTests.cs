/*
 * Checks the shop scene: its asset lists, the tabs and owned lists, buying weapons and equipment
 * with enough or too little money, and the money text in a level. Each test passes its starting
 * money to Play.Load, and the expected texts follow the child order of each display.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class ShopTests {
    static string[] Texts(string display) => Play.Find(display).transform.GetComponentsInChildren<TMP_Text>().Select(t => t.text).ToArray();

    [Fact]
    public void ShopManagerLoadsEveryAssetAndAnUnknownIdLogsAndGivesTheFirst() {
        Play.Load("Shop");
        Assert.Equal(new[] { "Pistol", "Rifle", "Shotgun", "Sniper" }, ShopManager.weapons.Select(w => w.weaponName));
        Assert.Equal(new[] { "Grenade", "Med Kit" }, ShopManager.equipment.Select(e => e.equipmentName));
        Weapon found = null;
        Assert.Equal("error: Weapon with id number 9 not found.\n", Play.Capture(() => found = Inventory.instance.FindWeaponByID(9)));
        // An unknown id logs one error and falls back to the first weapon in the list rather than
        // giving null.
        Assert.Same(ShopManager.weapons[0], found);
    }

    [Fact]
    public void TabsShowTheirPanelMarkTheTabAndListWhatIsOwned() {
        Play.Load("Shop", 100);
        Assert.NotNull(Play.Find("Weapon Shop"));
        Assert.False(Program.FindButton("Weapons").interactable);
        Play.Run("button Equipment", "frames 1", "button Buy Grenade");
        Assert.Null(Play.Find("Weapon Shop"));
        Play.Run("button Stats");
        Assert.Null(Play.Find("Equipment Shop"));
        Play.Run("button Inventory");
        Assert.False(Program.FindButton("Inventory").interactable);
        // The pistol is listed even though Load passed no weapon ids.
        Assert.Equal(new[] { "Pistol" }, Texts("Weapon List"));
        Play.Run("button Owned Equipment");
        Assert.Null(Play.Find("Weapon List"));
        // One grenade purchase adds three, shown as X3.
        Assert.Equal(new[] { "Grenade X3" }, Texts("Equipment List"));
    }

    [Fact]
    public void WeaponShopShowsEachStatAndBuyingSpendsAndMarksBought() {
        Play.Load("Shop", 300);
        Assert.Equal("rifle", Play.Find("Rifle").transform.GetComponentInChildren<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal(new[] { "Buy", "$200", "Rifle", "Damage: 20", "Fire Rate: 0.1", "Range: 30", "Bullet Speed: 30", "Mag Capacity: 30" }, Texts("Rifle"));
        Play.Run("button Buy Rifle", "frames 1");
        // The rifle costs $200, so 300 - 200 leaves 100, and its id 1 joins the pistol's 0.
        Assert.Equal(100, MoneyManager.money);
        Assert.Equal(new[] { 0, 1 }, Inventory.ownedWeapons);
        Assert.Equal("Bought", Texts("Rifle")[0]);
        Assert.False(Program.FindButton("Buy Rifle").interactable);
    }

    [Fact]
    public void TooLittleMoneyBuysNothing() {
        Play.Load("Shop", 300);
        Play.Run("button Buy Sniper", "button Equipment", "frames 1", "button Buy Med Kit", "button Buy Med Kit", "button Buy Med Kit", "frames 1");
        // The sniper costs more than 300 and is refused; two med kits then spend all 300, so each
        // costs 150 and the third is refused at $0.
        Assert.Equal(0, MoneyManager.money);
        Assert.Equal(new[] { 0 }, Inventory.ownedWeapons);
        Assert.Equal("Owned: 2", Texts("Med Kit")[1]);
        Assert.Equal("$0", Play.Text("Money"));
    }

    [Fact]
    public void EquipmentShopAddsUnitsPerBuyAndListsTheItemOnce() {
        Play.Load("Shop", 250);
        Play.Run("button Equipment", "frames 1", "button Buy Grenade", "button Buy Grenade", "frames 1");
        // Two grenade buys at $100 each leave 50 and give 2 × 3 = 6 grenades, yet the owned list
        // holds id 0 once.
        Assert.Equal(new[] { "Grenade", "Owned: 6", "Throw it and step back.", "Buy", "X3", "$100" }, Texts("Grenade"));
        Assert.Equal(50, MoneyManager.money);
        Assert.Equal(new[] { 0 }, Inventory.ownedEquipment);
    }

    [Fact]
    public void MoneyTextFollowsGainsAndSpendsAndAGainAnimates() {
        Play.Load("Level 1", 10);
        Assert.Equal("$10", Play.Text("Money"));
        // GetMoney prints the money animation and nothing else; Reduce is checked through the text
        // alone.
        Assert.Equal("animation: Money GetMoney\n", Play.Capture(() => MoneyManager.instance.GetMoney(5)));
        Assert.Equal("$15", Play.Text("Money"));
        MoneyManager.instance.Reduce(15);
        Assert.Equal("$0", Play.Text("Money"));
    }
}
