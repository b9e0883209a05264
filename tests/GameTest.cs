using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/*
 * Each test plays the game through the host in a fresh working folder.
 */
public abstract class GameTest : IDisposable
{
    readonly string oldDir = Environment.CurrentDirectory;
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter Output = new StringWriter();
    protected Session Game;

    protected GameTest()
    {
        Directory.CreateDirectory(Dir);
        Environment.CurrentDirectory = Dir;
        Game = new Session(Output);
        UnityEngine.Random.InitState(1);
    }

    protected void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            int start = Output.GetStringBuilder().Length;
            Game.Do(line);
            Assert.True(EngineHost.Errors.Count == 0, line + ": " + string.Join("\n", EngineHost.Errors));
            string said = Output.ToString().Substring(start);
            Assert.False(said.Contains("no object ") || said.Contains("nothing to click"), said);
        }
    }

    // A new player, from PreLoad to Main; sex 0 male, 1 female; born is the PlaceList index.
    protected void NewPlayer(string name = "张三", int born = 0, int sex = 0)
    {
        Do("wait 3", "type NameInput " + name, "choose PlaceList " + born, sex == 0 ? "click MaleBtn" : "click FemaleBtn", "click StartBtn", "wait 20");
        Assert.Equal("Main", EngineHost.CurrentScene);
    }

    // NAME#n of the first active NAME whose T has that id; NAME#0 (nothing) if none.
    protected string Nth<T>(string name, Func<T, int> ids, int id) where T : Component
    {
        GameObject go;
        for (int n = 1; (go = Game.Find(name + "#" + n)) != null; n++)
            if (ids(go.GetComponent<T>()) == id) return name + "#" + n;
        return name + "#0";
    }

    // Normal attacks on the player's turns until the fight's result shows.
    protected void FightToResult()
    {
        for (int i = 0; i < 100 && Game.Find("FightResult(Clone)") == null; i++)
        {
            if (Game.Find("Skills/Btn1") != null) Do("click Skills/Btn1");
            Do("wait 0.5");
        }
        Assert.NotNull(Game.Find("FightResult(Clone)"));
    }

    // The name of the sprite on the object's Image.
    protected string Sprite(string path)
    {
        return Game.Find(path).GetComponent<Image>().sprite?.name;
    }

    protected string Shown()
    {
        return Game.Show();
    }

    protected static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public void Dispose()
    {
        EngineHost.Reset();
        Environment.CurrentDirectory = oldDir;
        try { Directory.Delete(Dir, true); } catch (IOException) { }
    }
}
