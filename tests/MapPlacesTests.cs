/*
 * Tests map places by id on the Map scene. Each test sets prefs and goods directly through
 * UtilityFunc (aliased U), opens the map, then selects cells and presses their buttons. It checks
 * goods counts, place levels, the story index and friend state. Cells and goods tiles are found
 * through GameTest.Nth, which tries "Name#1", "Name#2" and so on until Find fails, taking the
 * first whose component holds the id and giving "#0" when none does. A place that is not listed
 * therefore makes Shows false and makes a click fail inside Do. Open(11, x) first enters place 11
 * so that x is listed.
 */
using UnityEngine;
using Xunit;
using U = UtilityFunc;

// The map's places: complex places, NPC quests and the story's tasks on the map.
public class MapPlacesTests : GameTest
{
    /// <summary>
    /// Clone name of the map cell for a place id, or "#0" when it is not listed.
    /// </summary>
    string Cell(int id) => Nth<MapCellOC>("MapCell(Clone)", c => c.ids, id);
    /// <summary>
    /// Same lookup for a goods tile in the picker, matched on GoodsOC.ids.
    /// </summary>
    string Tile(int goods) => Nth<GoodsOC>("GoodsRect(Clone)", g => g.ids, goods);
    /// <summary>
    /// Relies on Find returning null for the "#0" name when the place is not listed.
    /// </summary>
    bool Shows(int place) => Game.Find(Cell(place)) != null;
    void Select(int place) => Do("click " + Cell(place));
    /// <summary>
    /// Confirms the NPC's RoleDialog.
    /// </summary>
    const string Sure = "click RoleDialog(Clone)/sureBtn";
    static int Has(int goods) => U.GoodsAmount(goods);
    static int Story => Pref("playerStoryIndex");
    static void SetStory(int i) => PlayerPrefs.SetInt("playerStoryIndex", i);

    // Puts the goods in the puzzle's slot through the picker.
    void Pick(int slot, int goods)
    {
        // The tile only exists for goods in the bag, so the goods must be given first or the click
        // fails.
        Do("click btn" + slot);
        Do("click " + Tile(goods));
    }

    // Selects each place in turn and presses its main button.
    void Open(params int[] places)
    {
        // Each id is selected and then acted on in order, so Open(11, 30) enters 11 and then uses
        // 30 inside it.
        foreach (int id in places) Do("click " + Cell(id), "click mainBtn");
    }

    void ToMap()
    {
        NewPlayer();
        // One second lets the Map scene load before cells are looked up.
        Do("click mapBtn", "wait 1");
    }

    [Fact]
    public void ComplexPlacesShowGiveTradeAndDrawOnce()
    {
        ToMap();
        // Place 12 shows its text. Place 15 gets an extra press after Open, and it ends with two
        // of goods 52, a "got" message and level 1.
        Open(12);
        Assert.Contains("行侠仗义", Shown());
        Open(15);
        Do("click mainBtn");
        Assert.Contains("已获取！", Shown());
        Assert.Equal((2, 1), (Has(52), U.PlaceLevel(15)));

        // Place 16 trades two of goods 60 for one of goods 12. With one held it names the x2 cost
        // and gives nothing. After a second is added, one press takes both and gives the 12.
        U.ChangeGoods(60, 1);
        Open(16);
        Assert.Contains("需要 山贼令牌 x2", Shown());
        Assert.Equal(0, Has(12));
        U.ChangeGoods(60, 1);
        Do("click mainBtn");
        Assert.Equal((0, 1), (Has(60), Has(12)));

        // Place 14 counts presses: after three (Open plus two) its message reports 3 and goods 41
        // is still 0. The fourth press gives one 41.
        Open(14);
        Do("click mainBtn", "click mainBtn");
        Assert.Contains("你已打水 3 次", Shown());
        Assert.Equal(0, Has(41));
        Do("click mainBtn");
        Assert.Equal(1, Has(41));

        // Place 31 refuses at 0 honour. At 50 honour two presses give two of goods 40, and its
        // level stays 0.
        Open(11, 31);
        Assert.Contains("目前无法获取", Shown());
        PlayerPrefs.SetInt("playerhonor", 50);
        Do("click mainBtn", "click mainBtn");
        Assert.Equal((2, 0), (Has(40), U.PlaceLevel(31)));
    }

    [Fact]
    public void ChancePlacesTakeTheirStakeAndGiveWithinTheirRanges()
    {
        // 17 shows from story 3 on: 20-79 copper; 13: goods 40 at 70 %.
        SetStory(3);
        // Place 17 pays on opening, so money, starting from 0, lands in 20..79. Place 13 is then
        // pressed up to 20 times until goods 40 arrives. The bound stops a run of misses from
        // looping forever, and the fixed seed makes the run repeatable.
        ToMap();
        Open(17);
        int money = Pref("playermoney");
        Assert.InRange(money, 20, 79);
        Select(13);
        for (int i = 0; i < 20 && Has(40) == 0; i++) Do("click mainBtn");
        Assert.Equal((1, 1), (Has(40), U.PlaceLevel(13)));

        // 28: 5-19 copper a time; 24: 50 copper for 1-2 of 51, 52, 40; 32: 100 for one of five.
        Open(11, 28);
        // Open presses 28 once and this line presses it again, so two payouts of 5..19 raise money
        // by 10..38.
        Do("click mainBtn");
        Assert.InRange(Pref("playermoney") - money, 10, 38);
        // From 149, opening 24 takes 50 and leaves 99; the combined count of goods 51, 52 and 40
        // must lie in 2..3.
        PlayerPrefs.SetInt("playermoney", 149);
        Open(24);
        Assert.Equal(99, Pref("playermoney"));
        Assert.InRange(Has(51) + Has(52) + Has(40), 2, 3);
        // At 99 copper, place 32 asks for 100. At exactly 100 one press spends it all and gives
        // exactly one of the five listed goods.
        Open(32);
        Assert.Contains("需要100铜币", Shown());
        PlayerPrefs.SetInt("playermoney", 100);
        Do("click mainBtn");
        Assert.Equal((0, 1), (Pref("playermoney"), Has(1) + Has(6) + Has(11) + Has(42) + Has(43)));

        // World map button 1 leads to place 111, which refuses a player with no copper and leaves
        // money at 0.
        Do("click topMapBtn", "click Btn1");
        Open(111);
        Assert.Contains("没钱你怎么赌", Shown());
        Assert.Equal(0, Pref("playermoney"));
    }

    [Fact]
    public void RiddlesCheckTheTypedAnswerAndOpenTheTemple()
    {
        // The horse name is stored before the map opens; the riddle at 35 is checked against it.
        PlayerPrefs.SetString("playerhorsename", "赤兔");
        ToMap();
        // 23 opens after a riddle answered this visit; 35 asks for the horse's name.
        Open(11, 23);
        // Place 23 refuses before any riddle. At 35 an empty answer and a wrong answer are both
        // refused, and mainBtn reopens the input. The stored name gives goods 41 and level 1,
        // after which 23 opens.
        Assert.Contains("不行哦~", Shown());
        Open(35);
        Do("click SureBtn");
        Assert.Contains("不能为空！", Shown());
        Do("type InputText 白马", "click SureBtn");
        Assert.Contains("不对哦", Shown());
        Do("click mainBtn", "type InputText 赤兔", "click SureBtn");
        Assert.Equal((1, 1), (Has(41), U.PlaceLevel(35)));
        Open(23);
        Assert.Contains("赤兔将和你", Shown());

        // upBtn leaves 11. Place 19 takes its typed answer and leaves the player holding three of
        // goods 52.
        Do("click upBtn");
        Open(19);
        Do("type InputText 月亮", "click SureBtn");
        Assert.Equal(3, Has(52));
    }

    [Fact]
    public void GoodsPuzzleGivesItsPrizeForTheGoodsInOrder()
    {
        ToMap();
        U.ChangeGoods(42, 1);
        U.ChangeGoods(43, 1);
        Open(11, 30);
        // 30 wants 42 in slot 1, 43 in slot 2.
        Pick(1, 43);
        // Wrong order is refused with no prize. The same tiles can be picked again, so the goods
        // were not taken.
        Pick(2, 42);
        Do("click BtnGoods(Clone)/sureBtn");
        Assert.Contains("不对哦~", Shown());
        Assert.Equal(0, Has(41));
        Pick(1, 42);
        Pick(2, 43);
        // The right order, 42 then 43, gives goods 41 and raises 30 to level 1.
        Do("click BtnGoods(Clone)/sureBtn");
        Assert.Equal((1, 1), (Has(41), U.PlaceLevel(30)));
    }

    [Fact]
    public void GoodsPickerClosesWhenEmptyAndShowsEachItemsOwnCount()
    {
        ToMap();
        Open(11, 30);
        // With an empty bag the picker still opens, and its close button removes it.
        Do("click btn1", "click GoodsChoose(Clone)/closeBtn");
        Assert.Null(Game.Find("GoodsChoose(Clone)"));

        U.ChangeGoods(42, 3);
        U.ChangeGoods(43, 1);
        Do("click btn1");
        // A count of 3 is written out, but a single item shows an empty count text.
        Assert.Equal("3", Game.Find(Tile(42)).GetComponent<GoodsOC>().goodsNumText.text);
        Assert.Equal("", Game.Find(Tile(43)).GetComponent<GoodsOC>().goodsNumText.text);
    }

    [Fact]
    public void MistyWoodPaysOnceAndRevealsItsHiddenPlaces()
    {
        ToMap();
        // 25 takes one 63 once, then shows 26 and 27 on each press.
        Open(11, 25);
        // Before payment, 25 names its cost and neither 26 nor 27 is listed. One goods 63 is
        // taken, 25 reaches level 1 and 27 appears. Opening 26 then gives two of goods 41.
        Assert.Contains("需要 地图残片 x1", Shown());
        Assert.False(Shows(26) || Shows(27));
        U.ChangeGoods(63, 1);
        Do("click mainBtn");
        Assert.Equal((0, 1), (Has(63), U.PlaceLevel(25)));
        Assert.True(Shows(27));
        Open(26);
        Assert.Equal(2, Has(41));

        // After leaving and re-entering 11, 26 is hidden again. Pressing 25 shows it once more and
        // leaves the new 63 untouched, so the payment is taken only once.
        U.ChangeGoods(63, 1);
        Do("click upBtn");
        Open(11);
        Assert.False(Shows(26));
        Open(25);
        Assert.True(Shows(26) && Has(63) == 1);
    }

    [Fact]
    public void FriendPlacesRecruitFreeAndTrainCompanions()
    {
        ToMap();
        // Friend 5 is added and set to state 1; friend 2 is only added.
        U.AddFriend(5);
        U.FriendStateChange(5, 1);
        U.AddFriend(2);
        // 22 recruits role 22 for 3 wine (52); 29 frees jailed friend 5 if one is held.
        Open(11, 22);
        Assert.Contains("需要 美酒 x3", Shown());
        Open(29);
        Assert.Contains("打点狱卒", Shown());
        // With three 52, opening 22 recruits role 22 at level 1 and uses all three, while friend 5
        // stays at state 1. With one 52 added, 29 sets friend 5 to 0 and the 52 is still held
        // afterwards.
        U.ChangeGoods(52, 3);
        Open(22);
        Assert.Equal((1, 0, 1), (U.FriendLevel(22), Has(52), U.FriendState(5)));
        U.ChangeGoods(52, 1);
        Open(29);
        Assert.Contains("重获自由", Shown());
        Assert.Equal((0, 1), (U.FriendState(5), Has(52)));

        // 47 shows while friend 5 is jailed and frees him free.
        U.FriendStateChange(5, 1);
        // With friend 5 back at state 1, place 47 on world map 2 sets the state to 0 without any
        // cost.
        Do("click topMapBtn", "click Btn2");
        Open(47);
        Assert.Equal(0, U.FriendState(5));

        // Back on world map 0, place 33 refuses before story 91. At 91 one press sets friend 2's
        // state to 10.
        Do("click topMapBtn", "click Btn0");
        // 33 raises friend 2 from story 91 on.
        Open(11, 33);
        Assert.Contains("俗世如浮云~", Shown());
        SetStory(91);
        Do("click mainBtn");
        Assert.Equal(10, U.FriendState(2));
    }

    [Fact]
    public void NpcTellsHisLinesAndGivesOnTheLastStep()
    {
        ToMap();
        // Selecting 8 offers a chat button, and its first line is shown.
        Select(8);
        Assert.Contains("addBtnText: 聊天", Shown());
        Do("click addBtn");
        Assert.Contains("desText: 村长：年轻人", Shown());
        // The first confirm raises 8 to level 1. The second line names a prize of two of goods 40,
        // which the second confirm gives along with level 2. After that, 8 offers no chat button.
        Do(Sure, "click addBtn");
        Assert.Equal((1, 0), (U.PlaceLevel(8), Has(40)));
        Assert.Contains("desText: 村长：后山", Shown());
        Assert.Contains("prizeText: 强身丹 +2", Shown());
        Do(Sure);
        Assert.Equal((2, 2), (U.PlaceLevel(8), Has(40)));
        Select(8);
        Assert.Null(Game.Find("addBtn"));
    }

    [Fact]
    public void NpcQuestStepsTakeTheirCostOrRefuse()
    {
        // 20: 2 flowers a step, 41 at the end; 21: 60 x1 then x2, goods 2 each step.
        ToMap();
        // Confirming step one at 20 without flowers shows the cost and changes nothing. The same
        // dialog's confirm succeeds once four of goods 51 are held. Each step takes two, and the
        // last step gives goods 41.
        Select(20);
        Do("click addBtn", Sure);
        Assert.Contains("需要 2 鲜花", Shown());
        Assert.Equal((0, 0), (U.PlaceLevel(20), Has(41)));
        U.ChangeGoods(51, 4);
        Do(Sure, "click addBtn");
        Assert.Equal((2, 0), (Has(51), Has(41)));
        Do(Sure);
        Assert.Equal((0, 1), (Has(51), Has(41)));

        // Place 21's first step takes one 60 and gives an iron sword, goods 2. The second step
        // wants two 60 while one is held, so it refuses. After one more is added, Sure takes both,
        // and the player ends with two swords and 21 at level 2.
        U.ChangeGoods(60, 2);
        Select(21);
        Do("click addBtn", Sure);
        Assert.Contains("Content: 得到一把铁剑", Shown());
        Assert.Equal((1, 1), (Has(60), Has(2)));
        Do("click addBtn", Sure);
        Assert.Contains("需要 2 山贼令牌", Shown());
        Assert.Equal(1, Has(60));
        U.ChangeGoods(60, 1);
        Do(Sure);
        Assert.Equal((0, 2, 2), (Has(60), Has(2), U.PlaceLevel(21)));
    }

    [Fact]
    public void StoryTasksOnTheMapMoveTheStoryOnWithThePrize()
    {
        // Story 7: a name typed at 12; 8 (story end) at 15 and 9 (movie) at 11 pay 50 and 100.
        SetStory(7);
        // At story 7 an empty answer at 12 is refused and the story stays at 7. A typed name is
        // saved as the horse name, the story moves to 8, and two of goods 52 are given. Closing
        // the prize and waiting returns to Main.
        ToMap();
        Select(12);
        Do("click taskBtn", "click SureBtn");
        Assert.Contains("不能为空！", Shown());
        Assert.Equal(7, Story);
        Do("type InputText 赤兔", "click SureBtn");
        Assert.Equal("赤兔", PlayerPrefs.GetString("playerhorsename"));
        Assert.Equal((8, 2), (Story, Has(52)));
        Do("click PrizeGet(Clone)/sureBtn", "wait 1");
        Assert.Equal("Main", EngineHost.CurrentScene);

        // The tasks at 15 and then 11 take the story from 8 to 10 and together pay 150 copper.
        Do("click mapBtn", "wait 1");
        Select(15);
        Do("click taskBtn");
        Select(11);
        Do("click taskBtn");
        Assert.Equal((10, 150), (Story, Pref("playermoney")));

        // 3: role at 8; 6: a token 61 each from 8 and 20; 38: story end adding friend 51.
        SetStory(3);
        // At story 3, place 8's task moves the story to 4 and gives one goods 40, and the prize
        // panel closes on confirm.
        Select(8);
        Do("click taskBtn");
        Assert.Equal((4, 1), (Story, Has(40)));
        Assert.Contains("prizeText: 强身丹 +1", Shown());
        Do("click PrizeGet(Clone)/sureBtn", "wait 1");
        Assert.Null(Game.Find("PrizeGet(Clone)"));

        // At story 6, 8 gives one token 61 and then offers no task button. The token from 20 makes
        // two, and the story stays at 6.
        SetStory(6);
        Select(8);
        Do("click taskBtn");
        // One who answered does not answer again.
        Select(8);
        Assert.Null(Game.Find("taskBtn"));
        Assert.Equal(1, Has(61));
        Select(20);
        Do("click taskBtn");
        Assert.Equal((6, 2), (Story, Has(61)));

        // At story 38, 8's task moves it to 39 and adds friend 51 at level 1.
        SetStory(38);
        Select(8);
        Do("click taskBtn");
        Assert.Equal((39, 1), (Story, U.FriendLevel(51)));

        // 60 and 94 run on selecting 133 (movie, story on) and 201 (TenYears, the end).
        SetStory(60);
        // Selecting 133 alone moves the story from 60 to 61. Selecting 201 at story 94 opens
        // TenYears and leaves the story unchanged.
        Do("click topMapBtn", "click Btn1");
        Select(133);
        Assert.Equal(61, Story);
        SetStory(94);
        Do("click topMapBtn", "click Btn4");
        Select(201);
        Assert.NotNull(Game.Find("TenYears(Clone)"));
        Assert.Equal(94, Story);
    }
}
