using UnityEngine;
using System.IO;

/// <summary>
/// Wrapper shape JsonUtility expects for a data file: a version number plus the array of records
/// under "content".
/// </summary>
[System.Serializable]
public class JsonTeam
{
    public int version;
    public Team[] content;
}
[System.Serializable]
public class Team
{
    public int ids;
    public string name;
    public int star;
    public int limit;
    public TeamWorkType workType;

    public int skillType;
    public int basic;

    public int add;
    public int need;
    public int needNum;

}
[System.Serializable]
public class JsonTxdy
{
    public int version;
    public Txdy[] content;
}
[System.Serializable]
public class Txdy
{
    public int ids;
    public string name;

    public string fighters;
    public int topGoods;
    public string des;
}

public class LoadJson
{
    /// <summary>
    /// Reads StreamingAssets/JsonFile/&lt;jsonFile&gt; and parses it as T; an empty file yields
    /// default(T), which is null for these classes.
    /// </summary>
    private static T JsonType<T>(string jsonFile)
    {
        string path = Application.streamingAssetsPath + "/JsonFile/" + jsonFile;

        StreamReader sr = new StreamReader(path);
        if (sr == null)
        {
            Debug.Log("数据流错误");
            return default(T);
        }
        string jsonStr = sr.ReadToEnd();
        if (jsonStr.Length > 0)
        {
            return JsonUtility.FromJson<T>(jsonStr);
        }
        return default(T);//返回一个类型的默认值。
    }
}
