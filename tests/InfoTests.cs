using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The character sheet and the equipment slots (Info scene).
public class InfoTests : GameTest
{
    static readonly string[] Stats = { "hp", "mp", "attack", "defend", "avoid", "hitOk", "drugOut", "useDrug", "luck", "blood", "rebound" };
    static readonly string[] Labels = { "气血", "内力", "伤害", "防护", "身法", "精准", "御毒", "带毒", "运气", "嗜血", "反伤" };

    void OpenInfo()
    {
        Do("click infoBtn");
        Assert.Equal("Info", EngineHost.CurrentScene);
    }

    [Fact]
    public void SheetShowsNameLevelHonourSectGroupAndStats()
    {
        NewPlayer("王五");
        PlayerPrefs.SetInt("playerlevel", 3);
        PlayerPrefs.SetInt("playerexp", 10);
        PlayerPrefs.SetInt("playerhonor", 2000);
        PlayerPrefs.SetInt("playermenpai", 9);
        PlayerPrefs.SetInt("playergroup", 1);
        for (int i = 0; i < Stats.Length; i++)
        {
            PlayerPrefs.SetInt("player" + Stats[i], 101 + i);
        }
        OpenInfo();
        string shown = Shown();
        Assert.Contains("nameText: 王五\n", shown);
        Assert.Contains("levelText: 等级: 3 (10/210)\n", shown);
        Assert.Contains("honorText: 声望: 名声远扬 (2000)\n", shown);
        Assert.Contains("menpaiText: 门派: 青竹派\n", shown);
        Assert.Contains("groupText: 势力：正派\n", shown);
        for (int i = 0; i < Stats.Length; i++)
        {
            Assert.Contains(Stats[i] + "Text: " + Labels[i] + ": " + (101 + i) + "\n", shown);
        }

        // At the top level the progress gives way to a fixed line; no sect shows 无.
        PlayerPrefs.SetInt("playerlevel", 500);
        PlayerPrefs.SetInt("playermenpai", 0);
        Do("click toHomeBtn", "wait 0.1");
        OpenInfo();
        shown = Shown();
        Assert.Contains("levelText: 等级：500 (已至顶级，你还想再活500年？！）\n", shown);
        Assert.Contains("menpaiText: 门派: 无\n", shown);
    }

    [Fact]
    public void EquipSwapAndTakeOffMoveGoodsAndRecomputeStats()
    {
        NewPlayer("王五", 1); // 塞北: attack 26, starts with 木剑 (goods 1, attack +5)
        UtilityFunc.ChangeGoods(2, 1); // 铁剑, star 1, attack +15
        OpenInfo();
        Assert.Contains("attackText: 伤害: 26\n", Shown());

        // The slot lists the bag's weapons, best first; the first is put on.
        Do("click View/Equip/Weapon");
        string shown = Shown();
        Assert.Contains("EquipCell(Clone)/nameText: 铁剑\n", shown);
        Assert.Contains("EquipCell(Clone)/nameText: 木剑\n", shown);
        Do("click putOnBtn");
        Assert.Equal(2, Pref("playerWeapon"));
        Assert.Equal(0, UtilityFunc.GoodsAmount(2));
        Assert.Equal(41, Pref("playerattack"));
        Assert.Contains("attackText: 伤害: 41\n", Shown());
        Assert.Equal("Images/Goods/goods2m", Sprite("View/Equip/Weapon"));
        Assert.Equal("Images/Bg/goods1bg", Sprite("View/EquipBg/Down0"));
        Assert.Null(Game.Find("EquipDoing"));

        // Swap: the worn one is shown, the list holds only what the bag has, the worn one goes back.
        Do("click View/Equip/Weapon");
        shown = Shown();
        Assert.Contains("oldEquipName: 铁剑\n", shown);
        Assert.DoesNotContain("nameText: 铁剑", shown);
        Do("click putOnBtn");
        Assert.Equal(1, Pref("playerWeapon"));
        Assert.Equal(1, UtilityFunc.GoodsAmount(2));
        Assert.Equal(0, UtilityFunc.GoodsAmount(1));
        Assert.Contains("attackText: 伤害: 31\n", Shown());

        // Take off: back to the bag, the slot empties and shows its empty icon.
        Do("click View/Equip/Weapon", "click downBtn");
        Assert.Equal(0, Pref("playerWeapon"));
        Assert.Equal(1, UtilityFunc.GoodsAmount(1));
        Assert.Contains("attackText: 伤害: 26\n", Shown());
        Assert.Equal("Images/Btn/btn_weapon", Sprite("View/Equip/Weapon"));
        Assert.Equal("Images/Bg/goodsNone", Sprite("View/EquipBg/Down0"));
        Assert.Null(Game.Find("EquipDoing"));
    }

    [Fact]
    public void BothTreasureSlotsTakeTreasuresAndAnEmptyKindListsNothing()
    {
        NewPlayer("王五", 1);
        UtilityFunc.ChangeGoods(11, 1); // 木珠: avoid 3, luck 2
        UtilityFunc.ChangeGoods(12, 1); // 玉佩: hitOk 5, luck 5
        OpenInfo();

        // No clothes in the bag: an empty list, nothing worn, and closing changes nothing.
        Do("click View/Equip/Clothes");
        Assert.NotNull(Game.Find("EquipDoing"));
        Assert.Null(Game.Find("EquipCell(Clone)"));
        Assert.Null(Game.Find("oldEquip"));
        Do("click closeBtn");
        Assert.Null(Game.Find("EquipDoing"));
        Assert.Equal(0, Pref("playerClothes"));

        Do("click View/Equip/Treasure1", "click putOnBtn");
        Do("click View/Equip/Treasure2");
        Assert.Contains("EquipCell(Clone)/nameText: 木珠\n", Shown());
        Do("click putOnBtn");
        Assert.Equal(12, Pref("playerTreasure1"));
        Assert.Equal(11, Pref("playerTreasure2"));
        Assert.Equal(0, UtilityFunc.GoodsAmount(11) + UtilityFunc.GoodsAmount(12));
        string shown = Shown();
        Assert.Contains("luckText: 运气: 7\n", shown);
        Assert.Contains("avoidText: 身法: 3\n", shown);
        Assert.Contains("hitOkText: 精准: 5\n", shown);
        Assert.Equal("Images/Goods/goods11m", Sprite("View/Equip/Treasure2"));
    }

    [Fact]
    public void FrostBladeAddsFortyAttackPerHonourLevel()
    {
        NewPlayer("王五", 1);
        PlayerPrefs.SetInt("playerhonor", 6000); // honour level 4
        UtilityFunc.ChangeGoods(93, 1); // 霜寒刀: attack +120
        OpenInfo();
        Do("click View/Equip/Weapon", "click putOnBtn");
        Assert.Equal(93, Pref("playerWeapon"));
        Assert.Equal(26 + 120 + 4 * 40, Pref("playerattack"));
    }
}
