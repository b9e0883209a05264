/*
 * Checks the start of the game: the first launch loads every JSON data file into `FileC`, creates
 * the SQLite save tables and, once a name is typed, reaches Main. A second `Session` on the same
 * save resumes straight to Main, while an emptied data file stops the game in PreLoad with a load
 * error. The last test drives the goods rows of the save through `UtilityFunc`.
 */
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;
using Xunit;

// The data layer, the save layer and the start.
public class FoundationTests : GameTest
{
    [Fact]
    public void FirstLaunchLoadsDataCreatesSaveAndReachesMain()
    {
        // The first 3 s give the PreLoad scene time to fill the data arrays and create the save
        // database.
        Do("wait 3");
        FileC data = FileC.instance;
        Assert.Equal(94, data.jsonGoodsArr.Length);
        Assert.Equal(96, data.jsonRoleArr.Length);
        Assert.Equal(40, data.jsonSkillArr.Length);
        Assert.Equal(202, data.jsonPlaceArr.Length);
        Assert.Equal(95, data.jsonStoryArr.Length);
        Assert.Equal(16, data.jsonTxdyArr.Length);
        Assert.Equal(6, data.jsonRelativeArr.Length);
        Assert.NotEmpty(data.jsonBornArr);
        Assert.NotNull(data.jsonTeamArr);
        Assert.NotNull(data.jsonMenpaiArr);
        Assert.NotNull(data.jsonCVArr);
        List<string> tables = new List<string>();
        using (SqliteConnection db = new SqliteConnection(UtilityFunc.PreDbPathName()))
        {
            db.Open();
            SqliteCommand cmd = db.CreateCommand();
            // `sqlite_master` lists the database's tables, and sorting by name makes the
            // comparison below independent of creation order.
            cmd.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name";
            SqliteDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                tables.Add(reader.GetString(0));
            }
        }
        Assert.Equal(new[] { "fight", "friend", "goods", "place", "skill", "team" }, tables);

        Do("type NameInput 张三", "click StartBtn", "wait 15");
        Assert.Equal("Main", EngineHost.CurrentScene);
        Assert.Contains("roleNameText: 张三", Shown());
    }

    [Fact]
    public void SecondRunGoesOnToMain()
    {
        // A first session runs the whole naming start, and the new session then starts over on the
        // save that run left.
        Game.Run(new StringReader("wait 3\ntype NameInput 李四\nclick StartBtn\nwait 15\n"));
        Game = new Session(Output);
        Do("wait 3");
        Assert.Equal("Main", EngineHost.CurrentScene);
        Assert.Contains("roleNameText: 李四", Shown());
    }

    [Fact]
    public void EmptyDataFileShowsLoadError()
    {
        Game.Run(new StringReader("wait 3\ntype NameInput 李四\nclick StartBtn\nwait 15\n"));
        string file = Application.streamingAssetsPath + "/JsonFile/menpai.txt";
        string text = File.ReadAllText(file);
        // The file is blanked only for this test; the `finally` block writes the original text
        // back for the tests that follow.
        File.WriteAllText(file, "");
        try
        {
            Game = new Session(Output);
            Do("wait 3");
            Assert.Null(FileC.instance.jsonMenpaiArr);
            Assert.Contains("文件加载错误", Shown());
            Assert.Equal("PreLoad", EngineHost.CurrentScene);
        }
        finally
        {
            File.WriteAllText(file, text);
        }
    }

    [Fact]
    public void GoodsRowsAreInsertedUpdatedAndOrdered()
    {
        NewPlayer();
        Assert.Null(UtilityFunc.GoodsByType(GoodsType.GoodsTypeEquip, 0));
        Assert.True(UtilityFunc.ChangeGoods(1, 2));
        Assert.True(UtilityFunc.ChangeGoods(1, 3));
        Assert.Equal(5, UtilityFunc.GoodsAmount(1));
        // 5 − 6 would go below zero, so `ChangeGoods` returns false and the amount stays at 5.
        Assert.False(UtilityFunc.ChangeGoods(1, -6));
        Assert.Equal(5, UtilityFunc.GoodsAmount(1));
        UtilityFunc.ChangeGoods(3, 1);
        UtilityFunc.ChangeGoods(2, 1);
        List<DbGoods> weapons = UtilityFunc.GoodsByType(GoodsType.GoodsTypeEquip, 0);
        // Weapons come back sorted by star, highest first: ids 3, 2, 1 have stars 2, 1, 0.
        Assert.Equal(new[] { 2, 1, 0 }, weapons.ConvertAll(g => g.star).ToArray());
        Assert.Equal(new[] { 3, 2, 1 }, weapons.ConvertAll(g => g.ids).ToArray());
    }
}
