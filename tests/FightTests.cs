/*
 * Plays scripted map fights, JiangHu chapter fights and chapter sweeps through the test session's
 * `Do` commands. It then checks the current scene, the text on screen as `Shown()` reports it,
 * saved `PlayerPrefs` values and `UtilityFunc` queries. Most tests start from `NewPlayer()`, reach
 * the Fighting scene through the map or the JiangHu screen, and call `FightToResult()` before
 * reading the result panel. The small helpers at the end find roles by host name, read their state
 * images, count numbered clones and parse `+N` gains.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Fights, JiangHu chapters and the sweep.
public class FightTests : GameTest
{
    [Fact]
    public void MapPlaceFightIsWonWithPrizesIntoTheBag()
    {
        NewPlayer();
        // Map route into a fight: open the map, wait for it to load, pick the first cell, then
        // press the main button to start.
        Do("click mapBtn", "wait 1", "click MapCell(Clone)", "click mainBtn", "wait 0.5");
        Assert.Equal("Fighting", EngineHost.CurrentScene);
        Assert.Contains("role6/nameText: 小混混", Shown());
        Assert.Contains("role7/nameText: 女飞贼", Shown());
        // The money and WXD gains are read back from the result panel, so the saved totals are
        // checked against those shown numbers rather than against fixed values.
        int money = Pref("playermoney"), wxd = Pref("playerWXD");
        FightToResult();
        string shown = Shown();
        Assert.Contains("expText: +24", shown);
        Assert.Contains("honorText: +8", shown);
        Assert.Contains("goodsNameText: 山贼令牌", shown);
        Assert.Equal(money + Gain("moneyText"), Pref("playermoney"));
        Assert.Equal(wxd + Gain("wxdText"), Pref("playerWXD"));
        // A new player starts at 0 exp (the lost fight below still reads 0), so the saved exp
        // equals the +24 on the panel.
        Assert.Equal(24, Pref("playerexp"));
        Assert.Equal(1, UtilityFunc.GoodsAmount(60));
        Assert.Equal(1, UtilityFunc.PlaceLevel(6));
        // A map fight offers no next button; only chapter fights do.
        Assert.Null(Game.Find("nextBtn"));
        Do("click backBtn", "wait 0.5");
        Assert.Equal("Map", EngineHost.CurrentScene);
    }

    [Fact]
    public void LostFightGivesNothing()
    {
        NewPlayer();
        // With 1 hp the player loses the first fight on the map.
        PlayerPrefs.SetInt("playerhp", 1);
        Do("click mapBtn", "wait 1", "click MapCell(Clone)", "click mainBtn", "wait 0.5");
        FightToResult();
        // The loss is recognised by the result image's sprite name.
        Assert.Equal("Images/Bg/bg_lose", Game.Find("FightResult(Clone)").GetComponent<FightResultOC>().resultImg.sprite.name);
        Assert.Contains("expText: +0", Shown());
        Assert.Equal(0, Pref("playerexp"));
        Assert.Equal(0, UtilityFunc.GoodsAmount(60));
        Assert.Equal(0, UtilityFunc.PlaceLevel(6));
        Do("click backBtn", "wait 0.5");
        Assert.Equal("Map", EngineHost.CurrentScene);
    }

    [Fact]
    public void SkillsChangeStatsAndShowTheirStateImages()
    {
        NewPlayer();
        PlayerPrefs.SetInt("playermp", 500);
        foreach (int skill in new[] { 12, 6, 8 })
        {
            // Each skill goes up three levels and is then equipped for the player, who is id -1
            // here and host role-1 in the fight.
            for (int level = 0; level < 3; level++) UtilityFunc.UpSkillLevel(skill);
            UtilityFunc.UseSkill(-1, skill);
        }
        Do("click mapBtn", "wait 1", "click MapCell(Clone)", "click mainBtn", "wait 0.5");
        RoleState player = Role("role-1"), enemy = Role("role6");
        // Each skill button is named by its skill id, and the names read in the order 12, 6, 8.
        Assert.Equal(new[] { "振气诀", "破甲指", "散功掌" }, new[] { "12", "6", "8" }.Select(id => Game.Find("Skills/" + id + "/Name").GetComponent<Text>().text));

        // 振气诀 (add attack, +20%, +5% a level): the player's attack 30 rises by 30%.
        Do("click Skills/12");
        Assert.Equal(39, player.attack);
        Assert.Contains("加攻130%", Shown());
        Assert.Equal(new[] { "Images/Gif/gifAAttack" }, States(player));

        // 破甲指 (reduce defend, 20% + 5% a level): 70% of defend 10 is kept.
        WaitPanel();
        Do("click Skills/6");
        Assert.Equal(7, enemy.defend);
        Assert.Contains("减防70%", Shown());
        Assert.Equal(new[] { "Images/Gif/gifRdefend" }, States(enemy));

        // 散功掌 (reduce attack, same numbers): 70% of attack 16 is kept.
        WaitPanel();
        Do("click Skills/8");
        // 16 × 70% = 11.2, and the kept attack is 11, so the fraction is dropped.
        Assert.Equal(11, enemy.attack);
        Assert.Contains("减攻70%", Shown());
        // An enemy's state images add up in the order they were applied, and the earlier
        // reduce-defend image stays.
        Assert.Equal(new[] { "Images/Gif/gifRdefend", "Images/Gif/gifRAttack" }, States(enemy));
        FightToResult();
        Assert.Equal(1, UtilityFunc.PlaceLevel(6));
    }

    [Fact]
    public void FriendlySkillForOneAsksWhichFriendGetsIt()
    {
        NewPlayer();
        PlayerPrefs.SetInt("playermp", 500);
        // One skill level is enough to equip 金钟罩 for the player.
        UtilityFunc.UpSkillLevel(9);
        UtilityFunc.UseSkill(-1, 9);
        UtilityFunc.AddFriend(3);
        // Friend 3 is put in team slot 2, so the player's side has two living members.
        UtilityFunc.PutRoleToTeam(3, 2);
        Do("click mapBtn", "click MapCell(Clone)", "click mainBtn", "wait 0.5");
        RoleState friend = Role("role3");

        // 金钟罩 shields one of the player's side: a choice button stands over each living one.
        Do("click Skills/9");
        // Two choice buttons appear, one over the player and one over friend 3.
        Assert.Equal(2, Count("RoleChoose(Clone)"));
        Assert.Equal(0, friend.Shield);
        // The second button is friend 3's, and choosing it closes every choice button.
        Do("click RoleChoose(Clone)/btn#2");
        Assert.Null(Game.Find("RoleChoose(Clone)"));
        Assert.Equal(1, friend.Shield);
        Assert.Equal(new[] { "Images/Gif/gifShield" }, States(friend));
    }

    [Fact]
    public void EnemyFriendlySkillForOneGoesToItsOwnSide()
    {
        NewPlayer();
        // 小混混 knows only 金钟罩, moves first and lasts: its own turn shields its side, with no choice asked.
        Role six = FileC.instance.jsonRoleArr[6];
        six.skillList = "9";
        six.avoid = 1;
        six.hp = 1000;
        Do("click mapBtn", "wait 1", "click MapCell(Clone)", "click mainBtn", "wait 0.5");
        RoleState enemy = Role("role6");
        // At most 40 rounds of 0.5 s. The loop presses Btn1 on the player's turns and stops once
        // the enemy holds a shield or a choice panel appears.
        for (int i = 0; i < 40 && enemy.Shield == 0 && Game.Find("RoleChoose(Clone)") == null; i++)
        {
            if (Game.Find("Skills/Btn1") != null) Do("click Skills/Btn1");
            Do("wait 0.5");
        }
        // If the loop ended on a choice panel, the enemy's friendly skill asked for a target and
        // this check fails.
        Assert.Null(Game.Find("RoleChoose(Clone)"));
        Assert.Equal(new[] { "Images/Gif/gifShield" }, States(enemy));
        // The player gets no state image from the enemy's shield.
        Assert.Empty(States(Role("role-1")));
    }

    [Fact]
    public void TeamArraysShorterThanTheOtherSideFightOn()
    {
        // The player at slot 3 faces a two-entry enemy array.
        NewPlayer();
        PlayerPrefs.SetInt("playerteampoint", 3);
        UtilityFunc.GoToFight(new[] { 6, 7 }, 6);
        Do("wait 0.5");
        FightToResult();
        // An enemy at slot 3 (青竹掌门, who moves first) faces a one-entry player team.
        Do("click backBtn", "wait 0.5");
        UtilityFunc.GoToFight(new[] { 0, 0, 10 }, 6);
        // The player team is overwritten after `GoToFight`, so only a one-entry array is left for
        // the fight.
        UtilityC.instance.playerTeam = new[] { -1 };
        Do("wait 0.5");
        // The test only needs both fights to reach a result without throwing.
        FightToResult();
    }

    [Fact]
    public void ChapterLevelsOpenInTurnAndTheLastOpensTheNextChapter()
    {
        NewPlayer();
        Do("click JHBtn", "wait 0.5");
        Assert.Equal("JiangHu", EngineHost.CurrentScene);
        Assert.Contains("levelText: 关卡:1/3", Shown());
        Assert.DoesNotContain("黑风寨", Shown());
        Do("click Chapter(Clone)");
        Assert.Equal(3, Count("ChapterRoles(Clone)"));
        // The second level is clicked while the first is still uncleared, so it is refused and the
        // scene stays JiangHu.
        Do("click ChapterRoles(Clone)#2");
        Assert.Contains("请先通过前面的关卡", Shown());
        Assert.Equal("JiangHu", EngineHost.CurrentScene);

        Do("click ChapterRoles(Clone)", "wait 0.5");
        Assert.Equal("Fighting", EngineHost.CurrentScene);
        Assert.NotNull(Game.Find("role6"));
        FightToResult();
        // After the first win, chapter 0 counts 1 cleared level.
        Assert.Equal(0, Pref("playerTxdyChapter"));
        Assert.Equal(1, Pref("playerTxdyChapterLevel"));
        // The tip counts from 1, as the chapter list does.
        Do("click nextBtn");
        Assert.Contains("Tip: 第2关", Shown());
        Assert.NotNull(Game.Find("role7"));
        FightToResult();
        Assert.Equal(2, Pref("playerTxdyChapterLevel"));
        Do("click nextBtn");
        Assert.Contains("Tip: 第3关", Shown());
        FightToResult();
        // Clearing the third level moves the chapter on to 1 and resets its level count to 0.
        Assert.Equal(1, Pref("playerTxdyChapter"));
        Assert.Equal(0, Pref("playerTxdyChapterLevel"));
        Assert.Null(Game.Find("nextBtn"));

        Do("click backBtn", "wait 0.5");
        Assert.Equal("JiangHu", EngineHost.CurrentScene);
        Assert.Contains("levelText: 已通关", Shown());
        Assert.Contains("nameText: 黑风寨", Shown());
    }

    [Fact]
    public void ChapterPastTheCurrentOneIsLockedFromItsFirstLevel()
    {
        NewPlayer();
        Do("click JHBtn", "wait 0.5");
        // Chapter index 1 is shown while the current chapter is still 0.
        Game.Find("Chapter(Clone)").GetComponent<ChapterOC>().InitView(1);
        Do("click Chapter(Clone)");
        // A locked level shows the num_bg3 background.
        Assert.Equal("Images/Bg/num_bg3", Sprite("ChapterRoles(Clone)/bgImg"));
        Do("click ChapterRoles(Clone)", "wait 0.5");
        Assert.Contains("请先通过前面的关卡", Shown());
        Assert.Equal("JiangHu", EngineHost.CurrentScene);
    }

    [Fact]
    public void ClearedChapterIsSweptForCopperAndRefusedOtherwise()
    {
        NewPlayer();
        PlayerPrefs.SetInt("playermoney", 1000);
        // sd1 is pressed on a chapter that has not been cleared, so the copper is left untouched.
        Do("click JHBtn", "wait 0.5", "click Chapter(Clone)", "click sd1");
        Assert.Contains("尚未通关！", Shown());
        Assert.Equal(1000, Pref("playermoney"));

        // Setting the current chapter to 1 marks chapter 0 as cleared.
        PlayerPrefs.SetInt("playerTxdyChapter", 1);
        Do("wait 2", "click sd2");
        // sd2 costs more than the 1000 copper held, so it is refused.
        Assert.Contains("铜币不足！", Shown());
        Assert.Equal(1000, Pref("playermoney"));

        int wxd = Pref("playerWXD");
        Do("wait 2", "click sd1");
        // The sweep takes all 1000 copper up front, and the full-screen cover stays until the
        // sweep is done.
        Assert.Equal(0, Pref("playermoney"));
        Assert.NotNull(Game.Find("FullScreenBg(Clone)"));
        Do("wait 10");
        Assert.Contains("扫荡完成！", Shown());
        Assert.Null(Game.Find("FullScreenBg(Clone)"));
        Assert.Equal(wxd + 50, Pref("playerWXD"));
        // Waves 7, 6+7, 6 in turn (12, 24, 12 exp): two level-ups, then 48.
        Assert.Equal(2, Pref("playerlevel"));
        Assert.Equal(48, Pref("playerexp"));
        // One star-0 piece of equipment a run.
        Assert.Equal(10, new[] { 1, 6, 11, 16 }.Sum(UtilityFunc.GoodsAmount));
    }

    // Waits until the skill panel shows (the player's turn).
    void WaitPanel()
    {
        // Polls at most 20 times at 0.5 s, about 10 s, and then fails if the panel never showed.
        for (int i = 0; i < 20 && Game.Find("SkillPanel") == null; i++) Do("wait 0.5");
        Assert.NotNull(Game.Find("SkillPanel"));
    }

    RoleState Role(string name)
    {
        return Game.Find(name).GetComponent<RoleState>();
    }

    static string[] States(RoleState role)
    {
        // Returns the sprite names of every `RoleStateImgOC` under the role, in hierarchy order,
        // or an empty array when it has none.
        return role.GetComponentsInChildren<RoleStateImgOC>().Select(s => s.GetComponent<Image>().sprite.name).ToArray();
    }

    int Count(string name)
    {
        // Probes name#1, name#2 and so on until one is missing, so numbered clones must run
        // without gaps; with no clones it returns 0.
        int n = 0;
        while (Game.Find(name + "#" + (n + 1)) != null) n++;
        return n;
    }

    // The number after "+" in a result panel Text.
    int Gain(string text)
    {
        // Strips the leading "+" and parses what is left, so "+24" gives 24; any text other than
        // digits after the plus makes `int.Parse` throw.
        return int.Parse(Game.Find(text).GetComponent<Text>().text.TrimStart('+'));
    }
}
