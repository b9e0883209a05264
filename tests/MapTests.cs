/*
 * Tests the Map scene by place names: moving between maps and the world map, cells shown only
 * under conditions, fight places, shops, and joining and leaving a sect. Cells and listed things
 * are found through the Shown() text. The private Nth counts shown lines that start with a prefix
 * and returns the 1-based position of the one with the wanted text, which becomes the "#n" suffix
 * for a click. A name that is not listed fails the test. HasCell and TextOf read the same listing
 * and a Text component.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The map: travel, hidden places, a fight place, a shop and a sect.
public class MapTests : GameTest
{
    [Fact]
    public void TravelBetweenMapsAndTheWorldMapKeepsThePlace()
    {
        // The village opens with its own cells. Entering 后山 changes the title, stores 11 as
        // playerpreplace, and lists only that map's cells.
        NewPlayer();
        Do("click mapBtn", "wait 1");
        Assert.Equal("Map", EngineHost.CurrentScene);
        Assert.Equal("清水村", TextOf("titleText"));
        Assert.True(HasCell("村外树林") && HasCell("铁匠铺") && HasCell("后山"));

        Select("后山");
        Assert.Equal("村后的山林，藏着不少秘密。", TextOf("cellDesText"));
        Assert.Equal("进入", TextOf("mainBtnText"));
        Do("click mainBtn");
        Assert.Equal("后山", TextOf("titleText"));
        Assert.Equal(11, Pref("playerpreplace"));
        Assert.True(HasCell("樵夫小屋"));
        Assert.False(HasCell("村外树林"));

        // upBtn returns to the village and stores 0. Pressed again at the top level it opens
        // TopMap, and Btn1 moves to 江南城 (preplace 1) and closes TopMap.
        Do("click upBtn");
        Assert.Equal("清水村", TextOf("titleText"));
        Assert.Equal(0, Pref("playerpreplace"));
        // A top-level place opens the world map.
        Do("click upBtn", "click TopMap(Clone)/Btn1");
        Assert.Equal("江南城", TextOf("titleText"));
        Assert.Equal(1, Pref("playerpreplace"));
        Assert.Null(Game.Find("TopMap(Clone)"));
        Do("click topMapBtn", "click TopMap(Clone)/Btn3");
        Assert.Equal("塞北", TextOf("titleText"));

        // After a trip through Main the map reopens on 塞北, the last place visited.
        Do("click toHomeBtn", "wait 1", "click mapBtn", "wait 1");
        Assert.Equal("塞北", TextOf("titleText"));
        Assert.True(HasCell("大漠"));
    }

    [Fact]
    public void HiddenPlacesShowOnlyWhileTheirConditionHolds()
    {
        // At story 2 neither 神秘洞口 nor the 塞北 caravan inside 后山 is listed.
        NewPlayer(born: 0);
        PlayerPrefs.SetInt("playerStoryIndex", 2);
        Do("click mapBtn", "wait 1");
        Assert.False(HasCell("神秘洞口"));
        Select("后山");
        Do("click mainBtn");
        Assert.False(HasCell("塞北商队"));
        // 密室 and 黑市 need hour 99: only 迷雾林's reveal shows them.
        Assert.False(HasCell("密室") || HasCell("黑市"));

        // Story 3 plus birthplace 1 shows both. upBtn reloads the village listing, so the new
        // prefs take effect without leaving the scene.
        PlayerPrefs.SetInt("playerStoryIndex", 3);
        PlayerPrefs.SetInt("playerborn", 1);
        Do("click upBtn");
        Assert.True(HasCell("神秘洞口"));
        Select("后山");
        Do("click mainBtn");
        Assert.True(HasCell("塞北商队"));

        // With weather forced directly, 柳堤 is absent in sun and listed in rain; reopening map 1
        // rebuilds the listing.
        UtilityC.instance.weather = WeatherType.WeatherTypeSun;
        Do("click topMapBtn", "click TopMap(Clone)/Btn1");
        Assert.False(HasCell("柳堤"));
        UtilityC.instance.weather = WeatherType.WeatherTypeRain;
        Do("click topMapBtn", "click TopMap(Clone)/Btn1");
        Assert.True(HasCell("柳堤"));

        // 大牢 is listed only once friend 5 has state 1.
        UtilityFunc.AddFriend(5);
        Do("click topMapBtn", "click TopMap(Clone)/Btn2");
        Assert.False(HasCell("大牢"));
        UtilityFunc.FriendStateChange(5, 1);
        Do("click topMapBtn", "click TopMap(Clone)/Btn2");
        Assert.True(HasCell("大牢"));
    }

    [Fact]
    public void WinningAtAFightPlaceRaisesItsLevelAndDropsItsGoods()
    {
        NewPlayer();
        // The fight place lists its three roles. A win raises place 18 to level 1 and gives one
        // goods 21, and backBtn returns to Map.
        Do("click mapBtn", "wait 1");
        Select("山贼营");
        Assert.Equal("打斗", TextOf("mainBtnText"));
        string shown = Shown();
        foreach (string role in new[] { "山贼头目", "小混混", "女飞贼" })
            Assert.Contains("thingContent/Thing(Clone)/thingNameText: " + role + "\n", shown);

        Do("click mainBtn", "wait 1");
        Assert.Equal("Fighting", EngineHost.CurrentScene);
        FightToResult();
        Assert.Equal(1, UtilityFunc.PlaceLevel(18));
        Assert.Equal(1, UtilityFunc.GoodsAmount(21));
        Do("click backBtn", "wait 1");
        Assert.Equal("Map", EngineHost.CurrentScene);
    }

    [Fact]
    public void AOneTimeFightPlaceIsClosedOnceWonAndOthersStayOpen()
    {
        NewPlayer();
        // With places 18 and 6 already at level 1, 山贼营 shows "已完结~" and stays on Map, while 村外树林
        // still starts a fight.
        UtilityFunc.PlaceLevelAdd(18);
        UtilityFunc.PlaceLevelAdd(6);
        Do("click mapBtn", "wait 1");
        Select("山贼营");
        Do("click mainBtn", "wait 1");
        Assert.Contains("已完结~", Shown());
        Assert.Equal("Map", EngineHost.CurrentScene);

        Select("村外树林");
        Do("click mainBtn", "wait 1");
        Assert.Equal("Fighting", EngineHost.CurrentScene);
    }

    [Fact]
    public void BuyingAtAShopPaysCopperAndAddsTheGoods()
    {
        NewPlayer();
        // 强身丹 costs 30 each, so the slider at 3 shows 90. From 100 copper the purchase leaves 10,
        // adds three goods 40 and closes the panel.
        PlayerPrefs.SetInt("playermoney", 100);
        Do("click mapBtn", "wait 1");
        Select("杂货铺");
        Assert.Equal("欢迎光临", TextOf("mainBtnText"));
        Do("click mainBtn");
        Assert.Contains("想要什么就买~", Shown());

        Do("click " + Thing("强身丹"));
        Assert.Equal("30铜钱", TextOf("BuyGoods(Clone)/needNumText"));
        Do("choose buyNumSlider 3");
        Assert.Equal("90铜钱", TextOf("BuyGoods(Clone)/needNumText"));
        Do("click buyBtn");
        Assert.Equal(10, Pref("playermoney"));
        Assert.Equal(3, UtilityFunc.GoodsAmount(40));
        Assert.Contains("购买了3强身丹", Shown());
        Assert.Null(Game.Find("BuyGoods(Clone)"));
    }

    [Fact]
    public void BuyingWithTooLittleGoldGivesATipAndChangesNothing()
    {
        NewPlayer();
        // Reduce at 1 keeps the amount at 1, and add makes 2 at 40 元宝, so 20 each. At 39 gold the
        // buy is refused and leaves gold, goods and the panel as they were. At 45 it buys two,
        // leaving 5 gold and copper untouched.
        PlayerPrefs.SetInt("playermoney", 1000);
        PlayerPrefs.SetInt("playergold", 39);
        Do("click mapBtn", "wait 1", "click topMapBtn", "click TopMap(Clone)/Btn1");
        Select("江南商行");
        Do("click " + Thing("回春功秘籍"));
        // The amount stays within 1..100 through the minus and plus buttons.
        Do("click reduceNumBtn");
        Assert.Equal("1", TextOf("buyNumText"));
        Do("click addNumBtn");
        Assert.Equal("40元宝", TextOf("needNumText"));

        Do("click buyBtn");
        Assert.Contains("余额不足！", Shown());
        Assert.Equal(39, Pref("playergold"));
        Assert.Equal(0, UtilityFunc.GoodsAmount(23));
        Assert.NotNull(Game.Find("BuyGoods(Clone)"));

        PlayerPrefs.SetInt("playergold", 45);
        Do("click buyBtn");
        Assert.Equal(5, Pref("playergold"));
        Assert.Equal(1000, Pref("playermoney"));
        Assert.Equal(2, UtilityFunc.GoodsAmount(23));
    }

    [Fact]
    public void JoiningASectTeachesItsSkillAndLeavingCostsGoldAndHonour()
    {
        NewPlayer();
        // At level 10 joining sets sect 9 and group 1 and teaches skill 3 at level 1. RightBtn
        // then closes the skill notice.
        PlayerPrefs.SetInt("playerlevel", 10);
        Do("click mapBtn", "wait 1");
        Select("青竹派");
        Assert.Equal("拜入师门", TextOf("mainBtnText"));
        Do("click mainBtn", "click Dialog(Clone)/RightBtn");
        Assert.Equal(9, Pref("playermenpai"));
        Assert.Equal(1, Pref("playergroup"));
        Assert.Equal(1, UtilityFunc.PlayerSkillLevel(3));
        Assert.Contains("学会了武学：清风剑法", Shown());
        Do("click Dialog(Clone)/RightBtn");

        // Leaving takes 200 gold and 10000 honour (250 to 50, 10500 to 500) and clears sect and
        // group to 0.
        PlayerPrefs.SetInt("playergold", 250);
        PlayerPrefs.SetInt("playerhonor", 10500);
        Select("青竹派");
        Assert.Equal("叛离师门", TextOf("mainBtnText"));
        Do("click mainBtn", "click Dialog(Clone)/RightBtn");
        Assert.Equal(50, Pref("playergold"));
        Assert.Equal(500, Pref("playerhonor"));
        Assert.Equal(0, Pref("playermenpai"));
        Assert.Equal(0, Pref("playergroup"));
    }

    [Fact]
    public void SectRefusesLowLevelsASecondSectAndLeavingWithoutGold()
    {
        NewPlayer();
        // Level 9 is refused and nothing changes.
        PlayerPrefs.SetInt("playerlevel", 9);
        Do("click mapBtn", "wait 1");
        Select("青竹派");
        Do("click mainBtn", "click Dialog(Clone)/RightBtn");
        Assert.Contains("10级后才能拜师！", Shown());
        Assert.Equal(0, Pref("playermenpai"));
        Assert.Equal(0, UtilityFunc.PlayerSkillLevel(3));

        // Rejoining keeps a known sect skill's level.
        UtilityFunc.UpSkillLevel(3);
        UtilityFunc.UpSkillLevel(3);
        PlayerPrefs.SetInt("playerlevel", 10);
        Do("click mainBtn", "click Dialog(Clone)/RightBtn", "click Dialog(Clone)/RightBtn");
        Assert.Equal(9, Pref("playermenpai"));
        Assert.Equal(2, UtilityFunc.PlayerSkillLevel(3));

        // Leaving with 199 gold is refused and changes neither gold, honour nor sect.
        PlayerPrefs.SetInt("playergold", 199);
        PlayerPrefs.SetInt("playerhonor", 10500);
        Do("click mainBtn", "click Dialog(Clone)/RightBtn");
        Assert.Contains("元宝不足！", Shown());
        Assert.Equal(199, Pref("playergold"));
        Assert.Equal(10500, Pref("playerhonor"));
        Assert.Equal(9, Pref("playermenpai"));

        // With sect 41 already stored, pressing mainBtn refuses at once and opens no dialog.
        PlayerPrefs.SetInt("playermenpai", 41);
        Select("青竹派");
        Do("click mainBtn");
        Assert.Contains("你已有门派！", Shown());
        Assert.Null(Game.Find("Dialog(Clone)"));
        Assert.Equal(41, Pref("playermenpai"));
    }

    // Clicks the map cell that shows this place's name.
    void Select(string place)
    {
        // Uses the position in the shown list as the "#n" that Find resolves, so both must number
        // cells in the same order.
        Do("click MapCell(Clone)#" + Nth("View/PlacePanel/MapCell(Clone)/nameText: ", place));
    }

    // The button of the listed thing that shows this name.
    string Thing(string name)
    {
        // Same numbering, counted among the thing names listed in thingContent.
        return "Thing(Clone)/thingBtn#" + Nth("View/thingSV/thingContent/Thing(Clone)/thingNameText: ", name);
    }

    // Which of the Texts starting with prefix shows text, counting from 1.
    int Nth(string prefix, string text)
    {
        // Only lines with the prefix are counted, so other shown lines do not shift n; the first
        // exact match wins.
        int n = 0;
        foreach (string line in Shown().Split('\n'))
        {
            if (line.StartsWith(prefix))
            {
                n++;
                if (line == prefix + text)
                    return n;
            }
        }
        // Assert.Fail throws, so the return after it is not reached.
        Assert.Fail("not shown: " + text);
        return 0;
    }

    bool HasCell(string place)
    {
        // The trailing newline demands an exact name, so 塞北 does not match a line for 塞北商队.
        return Shown().Contains("View/PlacePanel/MapCell(Clone)/nameText: " + place + "\n");
    }

    string TextOf(string name)
    {
        // Throws NullReferenceException if the object is not found or has no Text.
        return Game.Find(name).GetComponent<Text>().text;
    }
}

