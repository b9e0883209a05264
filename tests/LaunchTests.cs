/*
 * Drives a new game from the Loading screen through PreLoad character creation into Main, checking
 * what each step writes to PlayerPrefs and what Shown() lists. Each test runs through GameTest's
 * Do, which fails on any engine error or on a click that finds nothing. The waits add up on one
 * clock, so their amounts set when panels appear. MenuBtn maps a scene name to the button that
 * loads it, and Go presses that button and checks that the scene changed. Count tallies literal
 * occurrences of a string, so a test can tell one shown panel from several.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Launch, character creation, the starting items, the weather and the menu between screens.
public class LaunchTests : GameTest
{
    // The menu button that loads each screen (Main's own buttons carry the same names).
    static readonly Dictionary<string, string> MenuBtn = new Dictionary<string, string>
    {
        { "Info", "infoBtn" }, { "Map", "mapBtn" }, { "JiangHu", "JHBtn" },
        { "Skill", "skillBtn" }, { "Friends", "friendsBtn" }, { "Main", "toHomeBtn" },
    };

    /// <summary>
    /// Regex.Escape makes the part match literally, so the brackets in names such as
    /// "ShowUpText(Clone): " are not read as regex groups; matches do not overlap.
    /// </summary>
    static int Count(string text, string part)
    {
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    /// <summary>
    /// The short wait lets the scene load before its name is checked; a screen not in MenuBtn
    /// throws KeyNotFoundException.
    /// </summary>
    void Go(string screen)
    {
        Do("click " + MenuBtn[screen], "wait 0.1");
        Assert.Equal(screen, EngineHost.CurrentScene);
    }

    [Fact]
    public void LoadingShowsARoleSayingThenCharacterCreation()
    {
        // At 0.5 s the Loading screen shows but creation has not begun: LoginNum goes from 0 to 1,
        // and a count of 1 shows role 1's saying. At 3 s in total, PreLoad has the creation panel,
        // with birthplace 0's description as the default.
        Do("wait 0.5");
        Assert.Equal(1, Pref("LoginNum"));
        Assert.Contains("Loading(Clone)/wordsText: " + FileC.instance.jsonRoleArr[1].saying, Shown());
        Assert.Null(Game.Find("NameInput"));
        Do("wait 2.5");
        Assert.Equal("PreLoad", EngineHost.CurrentScene);
        Assert.NotNull(Game.Find("RoleSet(Clone)/NameInput"));
        Assert.Contains("RoleSet(Clone)/DesText: " + FileC.instance.jsonBornArr[0].des, Shown());
        // Both sound prefs read as on for a fresh player.
        Assert.True(UtilityFunc.BoolValueOfPref("bgMusicOn") && UtilityFunc.BoolValueOfPref("roleSoundOn"));
    }

    [Fact]
    public void LoginCountPastTheRolesSkipsRoleZero()
    {
        // A stored count of 93 becomes 94, and the saying shown is role 1's while role 0's appears
        // nowhere in the listing.
        PlayerPrefs.SetInt("LoginNum", 93);
        Do("wait 0.5");
        Assert.Equal(94, Pref("LoginNum"));
        string shown = Shown();
        Assert.Contains("wordsText: " + FileC.instance.jsonRoleArr[1].saying, shown);
        Assert.DoesNotContain(FileC.instance.jsonRoleArr[0].saying, shown);
    }

    [Fact]
    public void CreatingACharacterSavesItAndPlaysTheIntro()
    {
        // Birthplace 1 and female are chosen. The saved hp, mp, attack and defend must equal that
        // birthplace entry's own values.
        Do("wait 3", "type NameInput 燕南飞", "choose PlaceList 1", "click FemaleBtn", "click StartBtn");
        Born born = FileC.instance.jsonBornArr[1];
        Assert.Equal("燕南飞", PlayerPrefs.GetString("playername"));
        Assert.Equal(1, Pref("playersex"));
        Assert.Equal(1, Pref("playerborn"));
        Assert.Equal(new[] { born.hp, born.mp, born.attack, born.defend },
            new[] { Pref("playerhp"), Pref("playermp"), Pref("playerattack"), Pref("playerdefend") });
        // Body 150 from level 0: level 1 (100 needed) with 50 over.
        Assert.Equal(1, Pref("playerbodyLevel"));
        Assert.Equal(50, Pref("playerbodyValue"));
        Assert.Equal(1, Pref("firstlaunch"));

        // femaleText splits on the full-width semicolon into three lines, shown one at a time: the
        // first after 0.6 s, then one every 1.2 s. After step i exactly i ShowUpText copies must
        // be listed, so a line shown early or twice fails the count.
        string[] lines = born.femaleText.Split('；');
        Assert.Equal(3, lines.Length);
        for (int i = 1; i <= lines.Length; i++)
        {
            Do("wait " + (i == 1 ? "0.6" : "1.2"));
            string shown = Shown();
            Assert.Equal(i, Count(shown, "ShowUpText(Clone): "));
            Assert.Contains("ShowUpText(Clone): " + lines[i - 1], shown);
        }
        // Once the intro ends the scene is still PreLoad; two more seconds reach Main, where the
        // saved name shows.
        Assert.Equal("PreLoad", EngineHost.CurrentScene);
        Do("wait 2");
        Assert.Equal("Main", EngineHost.CurrentScene);
        Assert.Contains("roleNameText: 燕南飞", Shown());
    }

    [Fact]
    public void DefaultChoicesReplaceEarlierPrefs()
    {
        // Left by an earlier visit to the screen: born 2, female.
        PlayerPrefs.SetInt("playerborn", 2);
        PlayerPrefs.SetInt("playersex", 1);
        PlayerPrefs.SetInt("playerbodyType", 1);
        // Start is pressed without touching the choices. Born, sex and body type are all written
        // back as 0, and the intro is birthplace 0's male text, so the defaults replace the stored
        // prefs.
        Do("wait 3", "type NameInput 张三", "click StartBtn", "wait 0.1");
        Assert.Equal(new[] { 0, 0, 0 }, new[] { Pref("playerborn"), Pref("playersex"), Pref("playerbodyType") });
        Assert.Contains("ShowUpText(Clone): " + FileC.instance.jsonBornArr[0].maleText.Split('；')[0], Shown());
    }

    [Fact]
    public void EmptyOrLongNameShowsATipAndSavesNothing()
    {
        // An empty name opens a tip dialog. RightBtn closes it before the nine-character name is
        // typed, and the new tip replaces the old one. Ten seconds later the scene is still
        // PreLoad and every saved field is still empty or 0.
        Do("wait 3", "click StartBtn");
        Assert.Contains("Dialog(Clone)/Title: 请输入名字", Shown());
        Do("click RightBtn", "type NameInput 一二三四五六七八九", "click StartBtn");
        string shown = Shown();
        Assert.Contains("Dialog(Clone)/Title: 名字太长", shown);
        Assert.DoesNotContain("请输入名字", shown);
        Do("wait 10");
        Assert.Equal("PreLoad", EngineHost.CurrentScene);
        Assert.Equal("", PlayerPrefs.GetString("playername"));
        Assert.Equal(0, Pref("firstlaunch"));
        Assert.Equal(0, Pref("playerhp"));
        Assert.Equal(0, Pref("playerbodyLevel"));

        // Eight characters are allowed.
        Do("click RightBtn", "type NameInput 一二三四五六七八", "click StartBtn", "wait 6");
        // Six seconds take the intro all the way to Main.
        Assert.Equal("Main", EngineHost.CurrentScene);
        Assert.Equal("一二三四五六七八", PlayerPrefs.GetString("playername"));
    }

    [Fact]
    public void FirstMainGivesTheBirthplaceGoodsOnce()
    {
        // Birthplace 2's goods are given on the first arrival at Main, with a GoodsGet line "name
        // +count", and everlaunch becomes 1. A second arrival by way of Info neither adds more nor
        // shows GoodsGet.
        NewPlayer("张三", 2);
        Born born = FileC.instance.jsonBornArr[2];
        Assert.Equal(born.goodsNum, UtilityFunc.GoodsAmount(born.goods));
        Assert.Contains("GoodsGet(Clone)/goodsText: " + FileC.instance.jsonGoodsArr[born.goods].name + " +" + born.goodsNum, Shown());
        Assert.Equal(1, Pref("everlaunch"));

        Go("Info");
        Go("Main");
        Assert.Equal(born.goodsNum, UtilityFunc.GoodsAmount(born.goods));
        Assert.DoesNotContain("GoodsGet", Shown());
    }

    [Fact]
    public void WeatherTipNamesTheRolledWeather()
    {
        // By WeatherType: Sun, Cloud, Rain, Wind, Snow.
        string[] names = { "阳光明媚", "多云", "细雨绵绵", "起风啦~", "下雪啦~" };
        // The first tip names the weather rolled at start, which GameTest fixes by seeding Random
        // with 1. The loop then forces each WeatherType in order before clicking. The 2 s wait
        // before each click keeps the earlier tip from still being listed, so exactly one tip
        // shows each time.
        NewPlayer();
        Do("click weatherBtn", "wait 0.4");
        Assert.Contains("ShowTipText(Clone)/Tip: " + names[(int)UtilityC.instance.weather], Shown());
        for (int w = 0; w < names.Length; w++)
        {
            Do("wait 2");
            UtilityC.instance.weather = (WeatherType)w;
            Do("click weatherBtn", "wait 0.4");
            string shown = Shown();
            Assert.Equal(1, Count(shown, "ShowTipText(Clone)/Tip: "));
            Assert.Contains("ShowTipText(Clone)/Tip: " + names[w], shown);
        }
    }

    [Fact]
    public void EveryMenuButtonLoadsItsScreen()
    {
        // From each of five screens every other menu target is visited and left again, Main
        // included. Each button is therefore pressed from every screen before the test returns to
        // Main and moves to the next screen.
        NewPlayer();
        string[] screens = { "Info", "Map", "JiangHu", "Skill", "Friends" };
        foreach (string screen in screens)
        {
            Go(screen);
            foreach (string target in MenuBtn.Keys)
            {
                if (target != screen)
                {
                    Go(target);
                    Go(screen);
                }
            }
            Go("Main");
        }
    }
}
