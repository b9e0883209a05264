using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Skills: the three rows and the detail, upgrading, and the battle skill bar (Skill scene).
public class SkillTests : GameTest
{
    // A 江南 player who knows the given skills.
    void Learn(params int[] skills)
    {
        NewPlayer();
        foreach (int id in skills)
        {
            UtilityFunc.UpSkillLevel(id);
        }
    }

    void OpenSkills()
    {
        Do("click skillBtn");
        Assert.Equal("Skill", EngineHost.CurrentScene);
    }

    [Fact]
    public void ViewShowsBodyRowsBarAndDetail()
    {
        Learn(1, 10, 13); // 长拳 (outer), 回春功 (inner), 纯阳心法 (heart)
        UtilityFunc.UseSkill(-1, 1);
        OpenSkills();
        string shown = Shown();
        Assert.Contains("bodyLevelText: 弱不禁风\n", shown);
        Assert.Contains("bodyExpNumText: 50/100\n", shown);
        Assert.Contains("View/SkillTypeOut/SV/content/SkillRect(Clone)/NameText: 长拳\n", shown);
        Assert.Contains("View/SkillTypeIn/SV/content/SkillRect(Clone)/NameText: 回春功\n", shown);
        Assert.Contains("View/SkillTypeHeart/SV/content/SkillRect(Clone)/NameText: 纯阳心法\n", shown);
        Assert.Equal("Images/Skill/skill1m", Sprite("View/UsingSkill/1"));
        Assert.NotNull(Game.Find("View/UsingSkill/-1#3"));

        Do("click View/SkillTypeHeart/SV/content/SkillRect(Clone)");
        shown = Shown();
        Assert.Contains("SkillDetail(Clone)/nameText: 纯阳心法\n", shown);
        Assert.Contains("preLevel: 此层功力:对自己增加5%攻击力\n", shown);
        Assert.Contains("nextLevel: 下层功力:对自己增加7%攻击力\n", shown);
        Assert.Contains("levelNumText: 1\n", shown);
        Do("click closeBtn");
        Assert.Null(Game.Find("SkillDetail(Clone)"));
    }

    [Fact]
    public void UpgradePaysTheCostShownAndAHeartSkillRecomputesStats()
    {
        // Level 10 makes the base attack large enough for a heart level to show in it.
        PlayerPrefs.SetInt("playerlevel", 10);
        PlayerPrefs.SetInt("playerWXD", 1000);
        Learn(13); // 纯阳心法: heart, attack +%, star 1
        OpenSkills();
        int attack = Pref("playerattack");
        Do("click SkillRect(Clone)");
        Assert.Contains("upNeedText: 升级需要:120武学点\n", Shown());

        Do("click upBtn");
        Assert.Equal(2, UtilityFunc.PlayerSkillLevel(13));
        // The cost is taken from the points, not added to them.
        Assert.Equal(880, Pref("playerWXD"));
        Assert.True(Pref("playerattack") > attack);
        string shown = Shown();
        Assert.Contains("levelNumText: 2\n", shown);
        Assert.Contains("preHaveText: 当前拥有:880武学点\n", shown);
        Assert.Contains("upNeedText: 升级需要:200武学点\n", shown);
    }

    [Fact]
    public void UpgradeWithTooFewPointsIsRefused()
    {
        PlayerPrefs.SetInt("playerWXD", 119);
        Learn(13); // 纯阳心法: the first step costs 120
        OpenSkills();
        Do("click SkillRect(Clone)", "click upBtn");
        Assert.Contains("武学点不足！", Shown());
        Assert.Equal(1, UtilityFunc.PlayerSkillLevel(13));
        Assert.Equal(119, Pref("playerWXD"));
    }

    [Fact]
    public void ChoosingMarksUsedReplacesTheOldAndOffersNoHeartOrUsedSkill()
    {
        Learn(1, 2, 13); // 长拳 (star 0), 柳叶刀法 (star 1), 纯阳心法 (heart)
        OpenSkills();
        Do("click View/UsingSkill/-1");
        string shown = Shown();
        Assert.Contains("SkillCHCell(Clone)/Text: 柳叶刀法\n", shown);
        Assert.Contains("SkillCHCell(Clone)/Text: 长拳\n", shown);
        Assert.DoesNotContain("SkillCHCell(Clone)/Text: 纯阳心法", shown);
        Do("click SkillCHCell(Clone)");
        Assert.Equal(new[] { 2 }, UtilityFunc.SkillUsing());
        Assert.Equal("Images/Skill/skill2m", Sprite("View/UsingSkill/2"));
        Assert.Null(Game.Find("SkillChoose"));

        // Replacing: the used skill is not offered; the old one becomes unused.
        Do("click View/UsingSkill/2");
        shown = Shown();
        Assert.DoesNotContain("SkillCHCell(Clone)/Text: 柳叶刀法", shown);
        Do("click SkillCHCell(Clone)");
        Assert.Equal(new[] { 1 }, UtilityFunc.SkillUsing());
        Assert.Null(Game.Find("View/UsingSkill/2"));
        Assert.Equal("Images/Skill/skill1m", Sprite("View/UsingSkill/1"));
        Assert.Equal("Images/Btn/wuxuecao", Sprite("View/UsingSkill/-1"));
    }
}
