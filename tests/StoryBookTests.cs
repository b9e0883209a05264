/*
 * Drives the main screen's story book, settings panel, credits and role book through scripted
 * clicks, then checks the shown text, the saved prefs and the music source. Each test starts from
 * NewPlayer, and the story tests rewrite playerStoryIndex before opening the book so that a chosen
 * chapter is current. Claiming a chapter checks its task, pays its prize through a PrizeGet panel
 * and advances the index by one. Chapters below the current index report themselves as finished or
 * expired, so every prize can be taken at most once.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Main's books and settings: the story book, the sound switches, the credits, the role book.
public class StoryBookTests : GameTest
{
    // Opens the story book at the given progress and the chapter's page.
    void OpenChapter(int index, int story)
    {
        // The index is written before the book opens, so the book lists chapters up to this one
        // and the button named by the story number can be clicked.
        PlayerPrefs.SetInt("playerStoryIndex", index);
        Do("click storyBtn", "click " + story);
    }

    // Closes the book and lets the tips run out.
    void CloseBook()
    {
        Do("click StoryBook(Clone)/closeBtn", "wait 2");
    }

    [Fact]
    public void ClaimingAChapterGivesItsPrizeAndMovesTheStoryOn()
    {
        NewPlayer();
        // Index 0 with page 0 opens the first chapter of a fresh player, whose task needs place 6
        // cleared.
        OpenChapter(0, 0);
        string shown = Shown();
        Assert.Contains("StoryBook(Clone)/headText: 年少轻狂", shown);
        Assert.Contains("StoryBook(Clone)/0/Title: 初出茅庐", shown);
        Assert.Contains("desText: 少侠初到江湖，先去村外树林打跑小混混吧。", shown);
        Assert.Contains("prizeBtn/Text: 领取奖励", shown);

        // Place 6 not yet cleared: a tip, nothing changes.
        Do("click prizeBtn");
        Assert.Contains("Tip: 要求还没达到哦~", Shown());
        Assert.Equal(0, Pref("playerStoryIndex"));
        Assert.Equal(0, Pref("playermoney"));

        // Clearing place 6 meets the task, so the same click now pays 100 copper and moves the
        // index from 0 to 1.
        UtilityFunc.PlaceLevelAdd(6);
        Do("click prizeBtn");
        shown = Shown();
        Assert.Contains("PrizeGet(Clone)/replyText: 做得好，年轻人！", shown);
        Assert.Contains("PrizeGet(Clone)/prizeText: 铜币 +100", shown);
        Assert.Equal(1, Pref("playerStoryIndex"));
        Assert.Equal(100, Pref("playermoney"));
        Do("click sureBtn");
        Assert.Null(Game.Find("PrizeGet(Clone)"));
        CloseBook();

        // The book now lists chapters 0 and 1; chapter 0 is done and pays no more.
        Do("click storyBtn");
        Assert.Contains("StoryBook(Clone)/1/Title: 结交好友", Shown());
        // At index 1, chapter 0 lies behind the current one, so its button reads finished and a
        // further claim gives only a tip and no money.
        Do("click 0");
        Assert.Contains("prizeBtn/Text: 已完成", Shown());
        Do("click prizeBtn");
        Assert.Contains("Tip: 已完结", Shown());
        Assert.Equal(100, Pref("playermoney"));
    }

    [Fact]
    public void EachTaskKindChecksItsOwnCondition()
    {
        NewPlayer();
        // Friend: role 3 befriended.
        OpenChapter(1, 1);
        Do("click prizeBtn");
        Assert.Contains("Tip: 要求还没达到哦~", Shown());
        UtilityFunc.AddFriend(3);
        Do("click prizeBtn", "click sureBtn");
        Assert.Equal(5, UtilityFunc.GoodsAmount(51));
        CloseBook();

        // Choice: a wrong answer only moves the story on, the right one pays, a passed one is refused.
        OpenChapter(2, 2);
        // A choice chapter shows answer buttons in place of the prize button.
        Assert.Null(Game.Find("prizeBtn"));
        Assert.Contains("selectBtn0/Text: 东", Shown());
        Do("click selectBtn1");
        Assert.Contains("Tip: 答错了，太阳从东边升起。", Shown());
        // The wrong answer still advances the index from 2 to 3 but pays no gold.
        Assert.Equal(3, Pref("playerStoryIndex"));
        Assert.Equal(0, Pref("playergold"));
        CloseBook();
        // Rewriting the index back to 2 reopens the same question, so the right answer can still
        // pay its 10 gold.
        OpenChapter(2, 2);
        Do("click selectBtn0", "click sureBtn");
        Assert.Equal(10, Pref("playergold"));
        Assert.Equal(3, Pref("playerStoryIndex"));
        CloseBook();
        // The index is now 3, so answering chapter 2 again is refused and the gold stays at 10.
        Do("click storyBtn", "click 2", "click selectBtn0");
        Assert.Contains("Tip: 事件已过期！", Shown());
        Assert.Equal(10, Pref("playergold"));
        CloseBook();

        // Goods: the token is spent on the claim.
        UtilityFunc.ChangeGoods(60, 1);
        OpenChapter(4, 4);
        Do("click prizeBtn", "click sureBtn");
        // The claim takes the single token given above, leaving 0 of goods 60, and pays 80 copper.
        Assert.Equal(0, UtilityFunc.GoodsAmount(60));
        Assert.Equal(80, Pref("playermoney"));
        Assert.Equal(5, Pref("playerStoryIndex"));
        CloseBook();

        // Pref: playerlevel above 0.
        OpenChapter(5, 5);
        // A new player's playerlevel is 0, which fails this chapter's check until it is set to 1.
        Do("click prizeBtn");
        Assert.Contains("Tip: 要求还没达到哦~", Shown());
        PlayerPrefs.SetInt("playerlevel", 1);
        Do("click prizeBtn", "click sureBtn");
        Assert.Equal(1, UtilityFunc.GoodsAmount(41));
        Assert.Equal(6, Pref("playerStoryIndex"));
    }

    [Fact]
    public void LastChapterPlaysTheEndingAndKeepsTheMusicSwitch()
    {
        NewPlayer();
        // Music switched off in the settings.
        Do("click configBtn", "click bgMusicBtn", "click Config(Clone)/closeBtn");
        // Checked here so that the later assert shows the ending movie did not switch the music
        // back on.
        Assert.False(FileC.instance.bgMusic.isPlaying);

        OpenChapter(93, 93);
        Assert.Contains("StoryBook(Clone)/headText: 所谓侠客", Shown());
        Do("click prizeBtn");
        Assert.Contains("Movie(Clone)/snText: 一切都结束了吗？", Shown());
        Do("wait 20");
        Assert.Null(Game.Find("Movie(Clone)"));
        // The ending grants nothing and does not move the story on.
        Assert.Equal(93, Pref("playerStoryIndex"));
        Assert.Equal(0, Pref("playergold"));
        Assert.False(FileC.instance.bgMusic.isPlaying);
    }

    [Fact]
    public void SoundSwitchesFlipTheirPrefsAndTheMusic()
    {
        NewPlayer();
        Do("click configBtn", "click bgMusicBtn");
        // Each click flips the pref between 1 and 0, and the bg switch also stops or starts the
        // music source.
        Assert.Equal(0, Pref("bgMusicOn"));
        Assert.False(FileC.instance.bgMusic.isPlaying);
        Do("click bgMusicBtn");
        Assert.Equal(1, Pref("bgMusicOn"));
        Assert.True(FileC.instance.bgMusic.isPlaying);
        Do("click bgMusicBtn", "click gameMusicBtn", "click roleSoundBtn");
        Assert.False(FileC.instance.bgMusic.isPlaying);
        Assert.Equal(0, Pref("gameMusicOn"));
        Assert.Equal(0, Pref("roleSoundOn"));
        Do("click roleSoundBtn");
        Assert.Equal(1, Pref("roleSoundOn"));

        // Reopened, the panel shows the switches that are off.
        Do("click Config(Clone)/closeBtn", "click configBtn");
        // The two switches left off show the off sprite when the panel is rebuilt.
        Assert.Equal("Images/Btn/btn_swith_off", Game.Find("bgMusicImg").GetComponent<Image>().sprite.name);
        Assert.Equal("Images/Btn/btn_swith_off", Game.Find("gameMusicImg").GetComponent<Image>().sprite.name);
        // The role sound switch was turned back on, and its image has no sprite in that state.
        Assert.Null(Game.Find("roleSoundImg").GetComponent<Image>().sprite);
    }

    [Fact]
    public void CreditsShowTheDevelopersAndTheVoiceCast()
    {
        NewPlayer();
        Do("click configBtn", "click developBtn");
        Assert.NotNull(Game.Find("View/Payixiao(Clone)"));
        Do("click Payixiao(Clone)/closeBtn");
        Assert.Null(Game.Find("Payixiao(Clone)"));

        Do("click rolesBtn");
        SoundRoleNameOC[] rows = Game.Find("View/SoundRolesNames(Clone)").GetComponentsInChildren<SoundRoleNameOC>();
        // One credits row is built for each entry of the voice cast array.
        Assert.Equal(FileC.instance.jsonCVArr.Length, rows.Length);
        Assert.Equal("二狗", rows[0].gameRoleNameText.text);
        Assert.Equal("张三", rows[0].soundRoleNameText.text);
        Assert.Equal("钱七", rows[4].soundRoleNameText.text);
        Do("click SoundRolesNames(Clone)/closeBtn");
        Assert.Null(Game.Find("SoundRolesNames(Clone)"));
    }

    [Fact]
    public void RoleBookListsRolesWithTheirDuelRecords()
    {
        NewPlayer();
        // Role 28 is won twice, yielding 2 moves and then 1; its row reports the 2 moves and a
        // total of 2 fights.
        UtilityFunc.FightOneVOneResult(28, 2, true);
        UtilityFunc.FightOneVOneResult(28, 1, true);
        UtilityFunc.FightOneVOneResult(6, 0, true);
        UtilityFunc.FightOneVOneResult(7, 0, false);
        Do("click roleBookBtn");
        RoleInBook[] roles = Game.Find("View/RoleBook(Clone)").GetComponentsInChildren<RoleInBook>();
        // Roles 1..94 less the ZHU roles 77, 87 and 88.
        Assert.Equal(91, roles.Length);
        // Names keep the book's order, so the first and last rows pin where the list starts and
        // ends.
        string[] names = roles.Select(r => r.nameText.text).ToArray();
        Assert.Equal("说书人", names[0]);
        Assert.Equal("人物94", names[90]);
        Assert.Equal("让2招胜之，共打2次", roles.Single(r => r.nameText.text == "独孤客").snText.text);
        Assert.Equal("胜之，共打1次", roles.Single(r => r.nameText.text == "小混混").snText.text);
        // The role fought only once, in a loss, shows an empty record.
        Assert.Equal(string.Empty, roles.Single(r => r.nameText.text == "女飞贼").snText.text);
    }
}
