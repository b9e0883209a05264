/*
 * Plays the bag screen through a fresh save: every test calls NewPlayer, clicks through the UI
 * with Do, then checks the text dump from Shown and the saved prefs and goods counts. Tiles cuts
 * the tile names out of that dump in order, and a target such as GoodsRect(Clone)#2 is treated as
 * the second tile in that order.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The bag: browse and filter, item details, sell, use, sell equipment by colour.
public class BagTests : GameTest
{
    // The names on the item tiles shown in the bag, in order.
    List<string> Tiles()
    {
        List<string> names = new List<string>();
        foreach (string line in Shown().Split('\n'))
        {
            // A matching line looks like "…GoodsRect(Clone)/goodsNameText: 木剑"; everything after
            // the marker, here 木剑, is taken as the name, and lines for other widgets are skipped.
            int at = line.IndexOf("GoodsRect(Clone)/goodsNameText: ");
            if (at >= 0)
            {
                names.Add(line.Substring(at + "GoodsRect(Clone)/goodsNameText: ".Length));
            }
        }
        return names;
    }

    [Fact]
    public void BagListsHeldGoodsFiltersByTypeAndShowsDetail()
    {
        NewPlayer(); // born 0 holds goods 20 长拳谱
        PlayerPrefs.SetInt("playermoney", 123);
        PlayerPrefs.SetInt("playergold", 45);
        UtilityFunc.ChangeGoods(1, 3);
        UtilityFunc.ChangeGoods(41, 2);
        UtilityFunc.ChangeGoods(2, 1);
        UtilityFunc.ChangeGoods(2, -1); // a row with count 0 is not listed
        Do("click goodsBtn");
        string shown = Shown();
        Assert.Contains("BagView/moneyText: 123", shown);
        Assert.Contains("BagView/goldText: 45", shown);
        // Not the order the goods were gained (20 from NewPlayer first, then 1 and 41): the
        // expected list runs by ascending goods id, 1, 20, 41.
        Assert.Equal(new[] { "木剑", "长拳谱", "洗髓丹" }, Tiles());
        // The 3 is the count given to goods 1 above; the check finds it anywhere in the dump, not
        // on a given tile.
        Assert.Contains("goodsNumText: 3", shown);

        Do("click typeEquipBtn");
        Assert.Equal(new[] { "木剑" }, Tiles());
        Do("click typeBookBtn");
        Assert.Equal(new[] { "长拳谱" }, Tiles());
        Do("click typeUtilityBtn");
        Assert.Equal(new[] { "洗髓丹" }, Tiles());
        Do("click typeAllBtn");
        Assert.Equal(new[] { "木剑", "长拳谱", "洗髓丹" }, Tiles());

        // After typeAllBtn the full list is back, so the first tile is 木剑 and its detail panel
        // opens.
        Do("click GoodsRect(Clone)#1");
        shown = Shown();
        Assert.Contains("GoodsDetail(Clone)/nameText: 木剑", shown);
        Assert.Contains("GoodsDetail(Clone)/desText: 一把木剑。", shown);
        Assert.Contains("GoodsDetail(Clone)/propText: 伤害：5", shown);
        Assert.Contains("GoodsDetail(Clone)/priceText: 70铜币", shown);
    }

    [Fact]
    public void SellOneOrAllPaysCopperOrGoldAndLowersTheCount()
    {
        NewPlayer();
        UtilityFunc.ChangeGoods(1, 3);
        UtilityFunc.ChangeGoods(41, 2);
        Do("click goodsBtn", "click GoodsRect(Clone)#1", "click GoodsDetail(Clone)/sellBtn");
        Assert.Contains("Dialog(Clone)/Content: 卖出可得 70铜钱", Shown());
        Do("click LeftBtn"); // cancelled: nothing changes
        Assert.Equal(0, Pref("playermoney"));
        Assert.Equal(3, UtilityFunc.GoodsAmount(1));

        // The detail panel stays open after a cancel, so its sellBtn is clicked again without
        // reopening the bag.
        Do("click GoodsDetail(Clone)/sellBtn", "click RightBtn");
        Assert.Equal(70, Pref("playermoney"));
        Assert.Equal(2, UtilityFunc.GoodsAmount(1));
        Assert.DoesNotContain("GoodsDetail(Clone)", Shown());
        // Selling all of the 2 left pays 2 × 70 = 140, so money goes from 70 to 210 and the tip
        // shows +140.
        Do("click goodsBtn", "click GoodsRect(Clone)#1", "click sellAllBtn", "click RightBtn");
        Assert.Equal(210, Pref("playermoney"));
        Assert.Equal(0, UtilityFunc.GoodsAmount(1));
        Assert.Contains("ShowTipText(Clone)/Tip: 铜钱 +140", Shown());
        Do("click goodsBtn"); // reopened, the bag shows the save
        Assert.Equal(new[] { "长拳谱", "洗髓丹" }, Tiles());

        // 洗髓丹 is priced in gold: 5 / 2 = 2 each.
        Do("click GoodsRect(Clone)#2", "click sellAllBtn", "click RightBtn");
        Assert.Equal(4, Pref("playergold"));
        Assert.Equal(210, Pref("playermoney"));
        Assert.Equal(0, UtilityFunc.GoodsAmount(41));
    }

    [Fact]
    public void UseFirstBookLearnsItsSkillAndOffersTheSkillScreen()
    {
        NewPlayer();
        // 长拳谱, goods 20 from NewPlayer, is the only item held, so it is the first tile.
        Do("click goodsBtn", "click GoodsRect(Clone)#1", "click useBtn");
        Assert.Contains("Dialog(Clone)/Title: 确定学习一个长拳谱", Shown());
        Do("click RightBtn");
        Assert.Equal(1, UtilityFunc.PlayerSkillLevel(1));
        Assert.Equal(0, UtilityFunc.GoodsAmount(20));
        Assert.Contains("Dialog(Clone)/Title: 恭喜习得", Shown());
        Do("click RightBtn");
        // EngineHost loads a scene only at the end of a frame, so this check relies on Do having
        // run that frame after the click.
        Assert.Equal("Skill", EngineHost.CurrentScene);
    }

    [Fact]
    public void UseRulesKnownBookBodyExpAndBookRefusedToWomen()
    {
        NewPlayer(sex: 1);
        // Skill 1 is known before the bag opens, which makes the 长拳谱 book below a known skill's
        // book.
        UtilityFunc.UpSkillLevel(1);
        UtilityFunc.ChangeGoods(21, 1);
        UtilityFunc.ChangeGoods(40, 3);
        UtilityFunc.ChangeGoods(72, 1);
        // The starting body level and exp are read from the prefs so the later checks work from
        // whatever NewPlayer set.
        int bodyLevel = Pref("playerbodyLevel");
        int bodyValue = Pref("playerbodyValue");
        Do("click goodsBtn");
        Assert.Equal(new[] { "长拳谱", "柳叶刀谱", "强身丹", "纯阳心法秘籍" }, Tiles());

        // Not the first skill: learnt with a tip, no offer.
        Do("click GoodsRect(Clone)#2", "click useBtn", "click RightBtn");
        Assert.Equal(1, UtilityFunc.PlayerSkillLevel(2));
        Assert.Equal(0, UtilityFunc.GoodsAmount(21));
        Assert.Contains("Tip: 习得柳叶刀谱", Shown());
        Assert.DoesNotContain("恭喜习得", Shown());

        // A known skill's book is used up and the level stays.
        Do("click goodsBtn", "click GoodsRect(Clone)#1", "click useBtn", "click RightBtn");
        Assert.Equal(1, UtilityFunc.PlayerSkillLevel(1));
        Assert.Equal(0, UtilityFunc.GoodsAmount(20));

        // Use all three 强身丹: +150 body exp (100 more reaches the next level).
        Do("click goodsBtn", "click GoodsRect(Clone)#1", "click useAllBtn", "click RightBtn");
        Assert.Equal(0, UtilityFunc.GoodsAmount(40));
        Assert.Equal(bodyLevel + 1, Pref("playerbodyLevel"));
        // Assumes exactly one level-up: the exp cost of the old level is taken off the gain once
        // and the rest stays in playerbodyValue.
        Assert.Equal(bodyValue + 150 - UtilityFunc.BodyUpExp(bodyLevel), Pref("playerbodyValue"));

        // 纯阳心法秘籍 is refused to a woman: no dialog, nothing changes.
        Do("click goodsBtn", "click GoodsRect(Clone)#1", "click useBtn");
        Assert.Contains("Tip: 女子不可习！", Shown());
        Assert.DoesNotContain("Dialog(Clone)", Shown());
        Assert.Equal(1, UtilityFunc.GoodsAmount(72));
        Assert.Equal(0, UtilityFunc.PlayerSkillLevel(13));
    }

    [Fact]
    public void SellEquipByColourPaysForEachItemHeld()
    {
        NewPlayer();
        PlayerPrefs.SetInt("playermoney", 100);
        UtilityFunc.ChangeGoods(1, 3); // three of one sword, star 0
        UtilityFunc.ChangeGoods(6, 1); // star 0
        UtilityFunc.ChangeGoods(2, 1); // star 1, kept
        // BagView/sellBtn opens the sell-by-colour panel; whiteBtn takes the star 0 equipment,
        // goods 1 and 6.
        Do("click goodsBtn", "click BagView/sellBtn", "click whiteBtn");
        Assert.Contains("Dialog(Clone)/Title: 卖出所有白色装备？", Shown());
        Do("click RightBtn");
        // Three of goods 1 and one of goods 6 at 70 each: 4 × 70 = 280 on top of 100, which is
        // 380.
        Assert.Equal(100 + 4 * 70, Pref("playermoney"));
        Assert.Equal(0, UtilityFunc.GoodsAmount(1));
        Assert.Equal(0, UtilityFunc.GoodsAmount(6));
        Assert.Equal(1, UtilityFunc.GoodsAmount(2));
        string shown = Shown();
        Assert.Contains("BagView/moneyText: 380", shown);
        Assert.Contains("Tip: 铜币 +280", shown);
        Assert.DoesNotContain("SellMany(Clone)", shown);
        Assert.Equal(new[] { "铁剑", "长拳谱" }, Tiles());

        // No red equipment: a tip, and the money stays.
        Do("click BagView/sellBtn", "click redBtn", "click RightBtn");
        Assert.Contains("Dialog(Clone)/Content: 没有相关物品", Shown());
        Assert.Equal(380, Pref("playermoney"));
    }
}
