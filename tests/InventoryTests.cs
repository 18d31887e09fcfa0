/*
 * Drives the inventory, shop and elder dialogue as a player would, using Play's text commands on
 * client A as a Warrior, and checks the resulting slots, stats, money and UI text. Enter seeds the
 * bag with item ids and turns self-healing off, so hp and mana values can be compared exactly. Hit
 * sends damage through the player's PhotonView, so it takes the networked path. Text and Shown
 * read the UI by object name and give null when that object is absent.
 */
using Photon.Pun;
using TMPro;
using UnityEngine;
using Xunit;

public class InventoryTests
{
    /// <summary>Client A as a Warrior in the world with these items in its bag, as loot would put them.</summary>
    static inventory Enter(params int[] items)
    {
        Play.Enter("Ann");
        var inv = Object.FindObjectOfType<inventory>();
        // Self-healing is stopped before any item goes in, so the hp and mana asserts below can
        // use exact values.
        Play.NoHealing();
        // Ids go in through putItemIntoInventory in order. Repeated ids such as 7, 7 are expected
        // to share one stack in slot 0, while distinct ids fill slots 0, 1, 2 and so on.
        foreach (var id in items) inv.putItemIntoInventory(id);
        return inv;
    }

    static string Text(string name) => Play.Find<TextMeshProUGUI>(name)?.text;

    /// <summary>
    /// RpcTarget.All runs takeDamage on every client, the local one included, so each copy of the
    /// player loses the same hp.
    /// </summary>
    static void Hit(playerStat stat, float damage) => stat.GetComponent<PhotonView>().RPC("takeDamage", RpcTarget.All, damage);

    [Fact]
    public void J16_food_is_eaten_below_full_hp_and_an_item_drags_to_an_empty_slot()
    {
        var inv = Enter(7, 7);
        var stat = inv.GetComponent<playerStat>();
        Play.Run("click OpenInventory", "click Bread");
        Assert.Equal("Type : Food", Text("ItemDetail/Type"));
        // Eating at full hp is expected to be refused, so the stack stays at 2.
        Play.Run("click Eat");
        Assert.Equal(2, inv.slots[0].amount);

        Hit(stat, 50);
        Play.Run("click Eat");
        // From the Warrior's 120 max hp, the 50-point hit leaves 70. The expected 90 therefore
        // means one bread restored 20 and used up one of the two.
        Assert.Equal(90f, stat.currenthp, 3);
        Assert.Equal(1, inv.slots[0].amount);
        Assert.True(inv.GetComponent<sound_effect>().eat.isPlaying);

        // Dragging onto an empty bag slot moves the whole stack, leaving slot 0 with id 0, which
        // the asserts treat as empty.
        Play.Run("drag BagSlot0 BagSlot3");
        Assert.Equal(0, inv.slots[0].item_id);
        Assert.Equal("Bread", inv.slots[3].item_name.text);
    }

    [Fact]
    public void Last_potion_restores_hp_and_mana_and_empties_its_slot()
    {
        var inv = Enter(8);
        var stat = inv.GetComponent<playerStat>();
        Hit(stat, 60);
        stat.currentMana = 50;
        // With 60 hp and 50 mana, the expected 100 hp and 80 mana mean the potion adds 40 and 30.
        // Because it is the only potion, using it empties slot 0 and removes the detail panel.
        Play.Run("click OpenInventory", "click Red Potion", "click Use");
        Assert.Equal(100f, stat.currenthp, 3);
        Assert.Equal(80f, stat.currentMana, 3);
        Assert.True(inv.GetComponent<sound_effect>().heal.isPlaying);
        Assert.False(inv.slots[0].isFull);
        Assert.Null(Play.Find<TextMeshProUGUI>("ItemDetail/Name"));
    }

    [Fact]
    public void J17_a_weapon_worn_adds_its_stats_and_attack_and_taken_off_removes_them()
    {
        var inv = Enter(1);
        var stat = inv.GetComponent<playerStat>();
        var attack = inv.GetComponent<attacking>();
        // Wearing item 1 raises melee from the bare 6.5 to 13 and swaps the basic attack to the
        // sword.
        Play.Run("click OpenInventory", "drag BagSlot0 WeaponSlot");
        Assert.Equal(13f, stat.apply_melee, 3);
        Assert.Equal("sword_attack", attack.whichAttack.name);

        // Dropping the weapon on bag slot 2 puts it exactly there rather than in the first free
        // slot, and the punch comes back.
        Play.Run("drag WeaponSlot BagSlot2");
        Assert.Equal(6.5f, stat.apply_melee, 3);
        Assert.Equal("punch_attack", attack.whichAttack.name);
        Assert.Equal(1, inv.slots[2].item_id);
    }

    [Fact]
    public void Slots_take_only_their_type_and_gear_taken_off_caps_hp()
    {
        var inv = Enter(5, 4);
        var stat = inv.GetComponent<playerStat>();
        // Item 5 is refused by both the weapon slot and the head slot. It stays in slot 0, and max
        // hp keeps the Warrior's 120.
        Play.Run("click OpenInventory", "drag BagSlot0 WeaponSlot", "drag BagSlot0 HeadSlot");
        Assert.Equal(5, inv.slots[0].item_id);
        Assert.Equal(120f, stat.apply_maxhp, 3);

        // Item 5 fits the body slot, lifting max hp to 156 and speed to 11. Item 4 is then refused
        // and stays in slot 1.
        Play.Run("drag BagSlot0 BodySlot", "drag BagSlot1 BodySlot");
        Assert.Equal(156f, stat.apply_maxhp, 3);
        Assert.Equal(11f, stat.apply_speed, 3);
        Assert.Equal(4, inv.slots[1].item_id);

        // Hp is filled to the raised max first, so taking the armour off must clamp current hp
        // down to the new cap of 120.
        stat.setCurrentHp(156);
        Play.Run("drag BodySlot BagSlot5");
        Assert.Equal(120f, stat.apply_maxhp, 3);
        Assert.Equal(120f, stat.currenthp, 3);
    }

    [Fact]
    public void J18_the_seller_sells_and_buys_back_and_the_shop_holds_the_player()
    {
        var inv = Enter();
        var stat = inv.GetComponent<playerStat>();
        // Walking left and then up brings the player beside the seller, where the shopping hint
        // shows.
        Play.Run("hold a 0.9", "hold w 0.9");
        Assert.Equal("< Press Space For Shopping >", Text("HintText"));
        Play.Run("press space", "click Wooden Sword", "click Buy");
        // Starting from 1000, the sword costs 100 and uses up its stock, so shop slot 0 shows no
        // name.
        Assert.Equal(900, stat.currentMoney);
        Assert.Equal(1, inv.slots[0].item_id);
        Assert.Equal("", Text("ShopSlot0/Name"));

        // The inventory tab lists the bag's items in the shop slots, and selling the sword refunds
        // the full 100.
        Play.Run("click InventoryTab");
        Assert.Equal("Wooden Sword", Text("ShopSlot0/Name"));
        Play.Run("click Wooden Sword", "click Sell");
        Assert.Equal(1000, stat.currentMoney);
        Assert.Equal(0, inv.slots[0].item_id);

        var at = stat.transform.position;
        // While the shop board is open, holding d must not move the player; after Close it does.
        Play.Run("hold d 0.5");
        Assert.Equal(at, stat.transform.position);
        Play.Run("click ShopBoard/Close", "hold d 0.5");
        Assert.NotEqual(at, stat.transform.position);
    }

    [Fact]
    public void Buying_needs_the_price_and_room_and_stacks_until_the_stock_runs_out()
    {
        var inv = Enter(3, 4, 5, 6, 8, 9, 10);
        var stat = inv.GetComponent<playerStat>();
        // Seven bag slots are filled and money drops to 5, which is below the bread's price.
        stat.changeMoney(-995);
        Play.Run("hold a 0.9", "hold w 0.9", "press space", "click Bread", "click Buy");
        Assert.Equal(5, stat.currentMoney);
        Assert.Equal(0, inv.slots[7].item_id);

        stat.changeMoney(995);
        // Five buys at 10 each take money from 1000 to 950. They stack in slot 7 and use up the
        // stock in seller entry 6, which blanks its shop slot.
        for (int i = 0; i < 5; i++) Play.Run("click Buy");
        Assert.Equal(950, stat.currentMoney);
        Assert.Equal(5, inv.slots[7].amount);
        Assert.Equal("", Text("ShopSlot6/Name"));
        Assert.Equal(0, Object.FindObjectOfType<seller>().shoppingList[6].amount);

        // 950 covers the sword's price of 100, so this refusal, with money and the stock of 1
        // unchanged, is the room check the test name states.
        Play.Run("click Wooden Sword", "click Buy");
        Assert.Equal(950, stat.currentMoney);
        Assert.Equal(1, Object.FindObjectOfType<seller>().shoppingList[0].amount);
    }

    [Fact]
    public void J20_the_elder_talks_line_by_line_and_frees_the_player_after_the_last()
    {
        var inv = Enter();
        // The expected lines are read from the dialoger itself, so the test holds for whatever
        // text it carries.
        var lines = Object.FindObjectOfType<dialoger>().contentText;
        Play.Run("hold a 0.9", "hold s 0.9");
        Assert.Equal("< Press Space For Talking >", Text("HintText"));
        // The 3-second wait lets the line finish appearing before it is compared.
        Play.Run("press space", "wait 3");
        Assert.Equal("Elder", Text("DialogCanvas/Frame/board/NameText"));
        Assert.Equal(lines[0], Text("ContentText"));
        Assert.NotNull(Shown("DialogCanvas/talkerImg"));

        var at = inv.transform.position;
        // During the talk, holding s leaves the player in place, and space moves on to the next
        // line.
        Play.Run("hold s 0.5", "press space", "wait 3");
        Assert.Equal(at, inv.transform.position);
        Assert.Equal(lines[1], Text("ContentText"));
        // Space shows one more line, and the following space closes the canvas. After that,
        // movement works again.
        Play.Run("press space", "wait 3", "press space");
        Assert.Null(Shown("DialogCanvas"));
        Play.Run("hold s 0.5");
        Assert.NotEqual(at, inv.transform.position);
    }

    [Fact]
    public void Leaving_the_elder_before_talking_closes_its_box_and_hint()
    {
        Enter();
        Play.Run("hold a 0.9", "hold s 0.9");
        Assert.NotNull(Shown("DialogCanvas"));
        // Walking away before pressing space is expected to hide the dialogue canvas and blank the
        // hint.
        Play.Run("hold d 1");
        Assert.Null(Shown("DialogCanvas"));
        Assert.Equal("", Text("HintText"));
    }

    /// <summary>
    /// A null result here is how the asserts check that a panel is closed.
    /// </summary>
    static GameObject Shown(string name) => Example.Commands.Find(name);
}
