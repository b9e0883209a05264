using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Companions: the team screen, rearranging it, role details, befriending, gifts, duels.
public class FriendsTests : GameTest
{
    // The card (FRoleOC) of a role on the Friends screen as a host name; -1 is the player.
    string Card(int id)
    {
        return Nth<FRoleOC>("FriendRect(Clone)", r => r.ids, id);
    }

    static void Befriend(int id, int level)
    {
        UtilityFunc.AddFriend(id);
        for (int l = 1; l < level; l++)
        {
            UtilityFunc.FriendUpLevel(id, l);
        }
    }

    // The Map's tea house (place 10): roles 2, 3, 4, 5, 9, 12 are cells #1..#6.
    void TeaHouse()
    {
        Do("click mapBtn", "wait 1", "click MapCell(Clone)#5", "click mainBtn");
    }

    void Detail(int cell)
    {
        Do("click MapCell(Clone)#" + cell, "click mainBtn");
    }

    [Fact]
    public void TeamScreenShowsTeamRestTotalsAndSayings()
    {
        NewPlayer();
        Befriend(2, 1);
        Befriend(3, 1);
        UtilityFunc.PutRoleToTeam(2, 2);
        UtilityFunc.ChangeGoods(51, 3);
        UtilityFunc.ChangeGoods(52, 5);
        PlayerPrefs.SetInt("playerlove", 7);
        Do("click friendsBtn", "wait 0.1");
        string shown = Shown();
        Assert.Contains("View/TeamView/FriendRect(Clone)/Name: 张三", shown);
        Assert.Contains("View/TeamView/FriendRect(Clone)/Name: 二狗", shown);
        Assert.Contains("View/FriendsSV/FriendsRect/FriendRect(Clone)/Name: 阿福", shown);
        Assert.Contains("friendNumText: 2", shown);
        Assert.Contains("sexText: 7", shown);
        Assert.Contains("wineText: 5", shown);
        Assert.Contains("flowerText: 3", shown);
        // Now and then a friend says a line; over some visits the last saying of 二狗 is heard.
        string said = "RoleSaying(Clone)/sayingText: 别小看我！";
        for (int i = 0; i < 40; i++)
        {
            Do("wait 2");
            if (Shown().Contains(said))
            {
                break;
            }
            Do("click toHomeBtn", "wait 0.1", "click friendsBtn", "wait 0.1");
        }
        Assert.Contains(said, Shown());
    }

    [Fact]
    public void DraggingMovesSwapsAndRemovesTeamMembers()
    {
        NewPlayer();
        Befriend(3, 1);
        Befriend(4, 1);
        // 4 is put in slot 3 before the screen opens: the screen's team must follow the save.
        UtilityFunc.PutRoleToTeam(4, 3);
        Do("click friendsBtn", "wait 0.1");
        // A resting friend dropped on a taken slot swaps with the one there.
        Do("drag " + Card(3) + " Hit3");
        Assert.Equal(3, UtilityFunc.FriendsInTeam().Find(f => f.ids == 3).teamPoint);
        Assert.Equal(new[] { 4 }, UtilityFunc.FriendsNotInTeam());
        Assert.Equal(new[] { -1, 0, 3, 0, 0, 0, 0, 0, 0, 0 }, UtilityC.instance.playerTeam);
        // The player moves to an empty slot.
        Do("drag " + Card(-1) + " Hit2");
        Assert.Equal(2, Pref("playerteampoint"));
        // A team friend dropped on the player's slot swaps with the player.
        Do("drag " + Card(3) + " Hit2");
        Assert.Equal(3, Pref("playerteampoint"));
        Assert.Equal(2, UtilityFunc.FriendsInTeam().Find(f => f.ids == 3).teamPoint);
        // A resting friend dropped on the player's slot goes back to the list.
        Do("drag " + Card(4) + " Hit3");
        Assert.Equal(new[] { 4 }, UtilityFunc.FriendsNotInTeam());
        Assert.Equal(3, Pref("playerteampoint"));
        // Dropped outside the slots, a friend leaves the team, the player stays.
        Do("drag " + Card(3) + " FriendsSV", "drag " + Card(-1) + " FriendsSV");
        Assert.Null(UtilityFunc.FriendsInTeam());
        Assert.Equal(3, Pref("playerteampoint"));
        Assert.Equal(new[] { 0, 0, -1, 0, 0, 0, 0, 0, 0, 0 }, UtilityC.instance.playerTeam);
        Assert.Contains("View/FriendsSV/FriendsRect/FriendRect(Clone)/Name: 阿福", Shown());
        // A long press released without a drag leaves the card as it was.
        FRoleOC player = Game.Find(Card(-1)).GetComponent<FRoleOC>();
        PointerEventData press = new PointerEventData(null);
        ExecuteEvents.Execute(player.gameObject, press, ExecuteEvents.pointerDownHandler);
        Do("wait 1");
        ExecuteEvents.Execute(player.gameObject, press, ExecuteEvents.pointerUpHandler);
        Assert.Equal(1f, player.GetComponent<Image>().color.a);
        Assert.True(player.bgImg.gameObject.activeSelf);
        Assert.False(player.ChooseImg.gameObject.activeSelf);
    }

    [Fact]
    public void OldDragCardsSlideBackClearSlotsAndDragAgain()
    {
        NewPlayer();
        Do("click friendsBtn", "wait 0.1");
        // The older layout that FriendOC and FRoleDrag look up under View/Canvas/Panel; the list
        // content sits off the origin, so a world position differs from a local one.
        GameObject panel = Assets.Child(Game.Find("View"), "Canvas/Panel");
        Assets.Child(panel, "TeamView");
        GameObject content = Assets.Child(panel, "FriendsSV/Viewport/Content");
        content.transform.position = new Vector3(3, -2, 0);
        HitRectOC hit = Assets.Child(panel, "TeamHitPlace/Hit1", typeof(HitRectOC)).GetComponent<HitRectOC>();
        hit.point = 1;
        Transform friend = Assets.Child(content, "OldFriend", typeof(FriendOC)).transform;
        friend.localPosition = new Vector3(1, 1, 0);
        Transform role = Assets.Child(content, "OldRole", typeof(FRoleOC), typeof(FRoleDrag)).transform;
        role.localPosition = new Vector3(2, 1, 0);
        Vector3 friendRest = friend.position, roleRest = role.position;
        // A drop on a slot hides the drop areas, and no slot keeps the pointer.
        Do("drag OldRole Panel/TeamHitPlace/Hit1", "wait 1");
        Assert.False(hit.touch_in);
        // Dropped outside the slots (the areas hidden), a card slides back to where it was.
        Do("drag OldFriend FriendsSV", "wait 1");
        Assert.Equal(friendRest, friend.position);
        Do("drag OldFriend FriendsSV", "drag OldRole FriendsSV", "wait 1");
        Assert.Equal(friendRest, friend.position);
        Assert.Equal(roleRest, role.position);
    }

    [Fact]
    public void RoleDetailsShowDataSkillsAndVoice()
    {
        NewPlayer();
        TeaHouse();
        Detail(1);
        string shown = Shown();
        Assert.Contains("RoleDetail(Clone)/nameText: 二狗", shown);
        Assert.Contains("RoleDetail(Clone)/groupText: 普通江湖人", shown);
        Assert.Contains("RoleDetail(Clone)/desText: 茶馆里的混小子，自称天下第一。", shown);
        Assert.Contains("RoleDetail(Clone)/skillText:  长拳 横扫千军 打狗棍", shown);
        Do("click CVbtn");
        Assert.Equal("Sound/cv/2", FileC.instance.roleSaySound.clip.name);

        // A companion of level 10 (a male friend of a male player) on the Friends screen; a
        // captured one (state 1) shows no details.
        Befriend(2, 10);
        Befriend(5, 1);
        UtilityFunc.FriendStateChange(5, 1);
        Do("click friendsBtn", "wait 0.1");
        Do("click " + Card(5));
        Assert.Contains("已被抓走！", Shown());
        Assert.Null(Game.Find("RoleDetail(Clone)"));
        Do("click " + Card(2));
        shown = Shown();
        Assert.Contains("RoleDetail(Clone)/levelText: 10", shown);
        Assert.Contains("RoleDetail(Clone)/relativeText: 朋友", shown);
        Assert.Contains("skillBtn0Text: 长拳[3]", shown);
        Assert.Contains("skillBtn1Text: 横扫千军[2]", shown);
        Assert.DoesNotContain("skillBtn2Text", shown);
        Do("click skillBtn1");
        Assert.Contains("SkillDetail(Clone)/nameText: 横扫千军", Shown());
        Assert.Null(Game.Find("SkillDetail(Clone)/upBtn"));
    }

    [Fact]
    public void CompanionKeepsUnlockedSkillInFight()
    {
        // Skill i of a companion unlocks at level 5*i and stays: at level 10 the second skill
        // (横扫千军, id 4) is still offered on the companion's turn.
        NewPlayer();
        Befriend(2, 10);
        UtilityFunc.PutRoleToTeam(2, 2);
        Do("click mapBtn", "wait 1", "click MapCell(Clone)#1", "click mainBtn", "wait 1");
        Assert.Equal("Fighting", EngineHost.CurrentScene);
        Do("click Btn1", "wait 2");
        Assert.Equal(new[] { 1, 4, 22 }, UtilityFunc.FriendSkillList(2));
        Assert.Contains("SkillPanel/Skills/4/Name: 横扫千军", Shown());
    }

    [Fact]
    public void BefriendPaysEachCostOrRefuses()
    {
        NewPlayer();
        TeaHouse();
        // Copper (阿福, 50): too little gives a tip and changes nothing.
        PlayerPrefs.SetInt("playermoney", 49);
        Detail(2);
        Do("click RoleDetail(Clone)/doingBtn");
        Assert.Contains("铜钱不足", Shown());
        Assert.Equal(0, UtilityFunc.FriendLevel(3));
        Assert.Equal(49, Pref("playermoney"));
        PlayerPrefs.SetInt("playermoney", 60);
        Do("click RoleDetail(Clone)/doingBtn");
        Assert.Equal(1, UtilityFunc.FriendLevel(3));
        Assert.Equal(10, Pref("playermoney"));
        Assert.Null(Game.Find("RoleDetail(Clone)"));
        // Gold (钱多多, 10).
        PlayerPrefs.SetInt("playergold", 10);
        Detail(5);
        Do("click RoleDetail(Clone)/doingBtn");
        Assert.Equal(1, UtilityFunc.FriendLevel(9));
        Assert.Equal(0, Pref("playergold"));
        // An item (二狗, wine x2).
        UtilityFunc.ChangeGoods(52, 1);
        Detail(1);
        Do("click RoleDetail(Clone)/doingBtn");
        Assert.Contains("美酒不足", Shown());
        Assert.Equal(0, UtilityFunc.FriendLevel(2));
        UtilityFunc.ChangeGoods(52, 1);
        Do("click RoleDetail(Clone)/doingBtn");
        Assert.Equal(1, UtilityFunc.FriendLevel(2));
        Assert.Equal(0, UtilityFunc.GoodsAmount(52));
        // Charm (柳如烟, 2): checked, never spent.
        PlayerPrefs.SetInt("playerlove", 1);
        Detail(3);
        Do("click RoleDetail(Clone)/doingBtn");
        Assert.Contains("异性缘不足！", Shown());
        Assert.Equal(0, UtilityFunc.FriendLevel(4));
        PlayerPrefs.SetInt("playerlove", 2);
        Do("click RoleDetail(Clone)/doingBtn");
        Assert.Equal(1, UtilityFunc.FriendLevel(4));
        Assert.Equal(2, Pref("playerlove"));
        // Naming (小白): an empty name is refused, a name befriends.
        Detail(4);
        Do("click RoleDetail(Clone)/doingBtn", "click SureBtn");
        Assert.Contains("请取名~", Shown());
        Assert.Equal(0, UtilityFunc.FriendLevel(5));
        Do("type InputText 阿白", "click SureBtn");
        Assert.Equal(1, UtilityFunc.FriendLevel(5));
        Assert.Equal("阿白", PlayerPrefs.GetString("playerxiaobainame"));
    }

    [Fact]
    public void GiftsRaiseFriendLevelUpToFifty()
    {
        NewPlayer();
        // 柳如烟 (female) takes flowers: level 1 needs 5.
        Befriend(4, 1);
        UtilityFunc.ChangeGoods(51, 4);
        Do("click friendsBtn", "wait 0.1");
        Do("click " + Card(4), "click RoleDetail(Clone)/doingBtn");
        Assert.Contains("鲜花不足", Shown());
        Assert.Equal(1, UtilityFunc.FriendLevel(4));
        UtilityFunc.ChangeGoods(51, 1);
        Do("click RoleDetail(Clone)/doingBtn");
        Assert.Equal(2, UtilityFunc.FriendLevel(4));
        Assert.Equal(0, UtilityFunc.GoodsAmount(51));
        Assert.Equal(5, Pref("playerlove"));
        string shown = Shown();
        Assert.Contains("flowerText: 0", shown);
        Assert.Contains("RoleDetail(Clone)/levelText: 2", shown);
        Assert.NotNull(Game.Find("BigGif(Clone)"));
        // From 49 one more gift reaches the cap, and the button goes.
        Do("click RoleDetail(Clone)/closeBtn");
        for (int l = 2; l < 49; l++)
        {
            UtilityFunc.FriendUpLevel(4, l);
        }
        UtilityFunc.ChangeGoods(51, UtilityFunc.FriendUpLevelExp(49));
        Do("click " + Card(4), "click RoleDetail(Clone)/doingBtn");
        Assert.Equal(50, UtilityFunc.FriendLevel(4));
        Assert.Null(Game.Find("RoleDetail(Clone)/doingBtn"));
        Assert.Contains("snText: 好友等级已至顶级", Shown());
    }

    [Fact]
    public void GiftOnMapRaisesLevelAndShowsEffect()
    {
        NewPlayer();
        Befriend(2, 1);
        UtilityFunc.ChangeGoods(52, 5);
        TeaHouse();
        Detail(1);
        Do("click RoleDetail(Clone)/doingBtn");
        Assert.Equal(2, UtilityFunc.FriendLevel(2));
        Assert.Equal(0, UtilityFunc.GoodsAmount(52));
        Assert.NotNull(Game.Find("BigGif(Clone)"));
    }

    [Fact]
    public void DuelIsRecordedInFightTable()
    {
        NewPlayer();
        TeaHouse();
        Detail(2);
        Do("click fightBtn", "wait 1");
        Assert.Equal("Fighting", EngineHost.CurrentScene);
        FightToResult();
        Assert.Equal(1, UtilityFunc.FightWinRound1V1(3));
    }
}
