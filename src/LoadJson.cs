/*
 * Declares the row types of the game's JSON tables and loads them. Each wrapper class pairs a
 * version with a content array, because JsonUtility needs an object at the root, and its public
 * field names must match the JSON keys. Each Load method reads the file named by a WORDS constant
 * from StreamingAssets/JsonFile through JsonType and returns the content array, or null when the
 * file is empty. The other files index arrays held by FileC by row id, so each row's position has
 * to match its ids.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class JsonTeam
{
    /// <summary>
    /// Read with the file, but the Load methods do not check it.
    /// </summary>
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

    /// <summary>
    /// ChapterDetailOC splits this with StringToStringArray into fighter groups and each group with
    /// StringToIntArray into role ids.
    /// </summary>
    public string fighters;
    public int topGoods;
    public string des;
}

[System.Serializable]
public class JsonBorn
{
    public int version;
    public Born[] content;
}
[System.Serializable]
public class Born
{
    public int ids;
    public string name;
    public string des;
    public string maleText;//开场白，'；'分隔
    public string femaleText;
    public int hp;
    public int mp;
    public int attack;
    public int defend;
    public int body;//初始体质经验
    public int goods;//初始物品
    public int goodsNum;
}
[System.Serializable]
public class JsonGoods
{
    public int version;
    public Goods[] content;
}
[System.Serializable]
public class Goods
{
    public int ids;
    public string name;
    public string des;
    /// <summary>
    /// JsonUtility reads enum fields as integers, so the JSON holds numbers here; BagOC filters on
    /// GoodsTypeEquip, GoodsTypeBook and GoodsTypeUtility.
    /// </summary>
    public GoodsType type;
    public int type2;//装备：0武器 1衣服 2宝物；道具：1体质丹 0谜题物品
    public int type3;
    public int star;
    /// <summary>
    /// Unit price, multiplied by the count in BuyGoodsOC.
    /// </summary>
    public int price;
    /// <summary>
    /// BuyGoodsOC deducts from gold or money according to this value.
    /// </summary>
    public PriceType priceType;
    public int attack;//秘籍：技能id；体质丹：体质经验
    public int defend;
    public int avoid;
    public int hitOk;
    public int drugOut;
    public int useDrug;
    public int luck;
    public int blood;
    public int rebound;
}
[System.Serializable]
public class JsonPlace
{
    public int version;
    public Place[] content;
}
[System.Serializable]
public class Place
{
    public int ids;
    public string name;
    public string des;
    public PlaceType type;
    public string typeList;
    /// <summary>
    /// BtnGoodsOC reads this as reward id, reward count and title, followed by pairs of expected
    /// goods id and slot label.
    /// </summary>
    public string typeNumList;
    public string goods;
    public int hide;//1为隐藏地点
    public int need;
    public int needNum;
    public int up;//上级地点，小于0为顶层
}
[System.Serializable]
public class JsonRole
{
    public int version;
    public Role[] content;
}
[System.Serializable]
public class Role
{
    public int ids;
    public string name;
    public string des;
    public RoleType type;
    public int sex;//0男 1女
    public int group;
    /// <summary>
    /// ChapterDetailOC multiplies this by Exp_get_per_level for sweep experience, and uses it for
    /// the prize choice.
    /// </summary>
    public int level;
    public int hp;
    public int mp;
    public int attack;
    public int defend;
    public int avoid;
    public int hitOk;
    public int drugOut;
    public int useDrug;
    public int luck;
    public int blood;
    public int rebound;
    public string skillList;
    public string saying;
    public int friendNeed;//-4魅力 -3起名 -2元宝 -1铜钱 >0物品id
    public int friendNeedNum;
}
[System.Serializable]
public class JsonSkill
{
    public int version;
    public Skill[] content;
}
[System.Serializable]
public class Skill
{
    public int ids;
    public string name;
    public string des;
    public SkillType type;
    public SkillType2 type2;
    public SkillFightType fightType;
    public int star;
    public int baseNum;
    public int addNum;
    public int mpNeed;
    public bool toAll;
    public bool toFriend;
}
[System.Serializable]
public class JsonStory
{
    public int version;
    public Story[] content;
}
[System.Serializable]
public class Story
{
    public int ids;
    public string name;
    public string des;
    public StoryTaskType taskType;
    public string taskNeed;
    public int taskNeedNum;
    public string button;
    public string replyContent;
    public StoryReplyType replyType;
    public int prizeType;//物品id，-1铜钱，-2元宝
    public int prizeNum;
}
[System.Serializable]
public class JsonMenpai
{
    public int version;
    public Menpai[] content;
}
[System.Serializable]
public class Menpai
{
    public int ids;
    public string name;
}
[System.Serializable]
public class JsonRelative
{
    public int version;
    public Relative[] content;
}
[System.Serializable]
public class Relative
{
    public int ids;
    public string man;
    public string woman;
    public string manSex;
    public string womanSex;
}
[System.Serializable]
public class JsonCV
{
    public int version;
    public CV[] content;
}
[System.Serializable]
public class CV
{
    public int ids;
    public string name;
    public string cv;
}

public class LoadJson
{
    /// <summary>
    /// Each Load method follows the same pattern: read the wrapper from its file, then return its
    /// content array, or null when the wrapper is null.
    /// </summary>
    public static Born[] LoadBorn()
    {
        JsonBorn json = JsonType<JsonBorn>(WORDS.Json_born);
        return json == null ? null : json.content;
    }

    public static Team[] LoadTeam()
    {
        JsonTeam json = JsonType<JsonTeam>(WORDS.Json_team);
        return json == null ? null : json.content;
    }

    public static Role[] LoadRole()
    {
        JsonRole json = JsonType<JsonRole>(WORDS.Json_role);
        return json == null ? null : json.content;
    }

    public static Skill[] LoadSkill()
    {
        JsonSkill json = JsonType<JsonSkill>(WORDS.Json_skill);
        return json == null ? null : json.content;
    }

    public static Goods[] LoadGoods()
    {
        JsonGoods json = JsonType<JsonGoods>(WORDS.Json_goods);
        return json == null ? null : json.content;
    }

    public static Place[] LoadPlace()
    {
        JsonPlace json = JsonType<JsonPlace>(WORDS.Json_place);
        return json == null ? null : json.content;
    }

    public static Story[] LoadStory()
    {
        JsonStory json = JsonType<JsonStory>(WORDS.Json_story);
        return json == null ? null : json.content;
    }

    public static Menpai[] LoadMenpai()
    {
        JsonMenpai json = JsonType<JsonMenpai>(WORDS.Json_menpai);
        return json == null ? null : json.content;
    }

    public static Txdy[] LoadTxdy()
    {
        JsonTxdy json = JsonType<JsonTxdy>(WORDS.Json_txdy);
        return json == null ? null : json.content;
    }

    public static Relative[] LoadRelative()
    {
        JsonRelative json = JsonType<JsonRelative>(WORDS.Json_relative);
        return json == null ? null : json.content;
    }

    public static CV[] LoadCV()
    {
        JsonCV json = JsonType<JsonCV>(WORDS.Json_cv);
        return json == null ? null : json.content;
    }

    /// <summary>
    /// Builds the full path from the streaming assets folder, reads the whole file as text, and
    /// parses it into T.
    /// </summary>
    private static T JsonType<T>(string jsonFile)
    {
        string path = Application.streamingAssetsPath + "/JsonFile/" + jsonFile;

        // The StreamReader constructor throws FileNotFoundException or DirectoryNotFoundException
        // when the path does not exist.
        StreamReader sr = new StreamReader(path);
        if (sr == null)
        {
            Debug.Log("数据流错误");
            return default(T);
        }
        string jsonStr = sr.ReadToEnd();
        sr.Close();
        // An empty file skips parsing and returns default(T), which is null for these classes.
        if (jsonStr.Length > 0)
        {
            // JsonUtility.FromJson throws ArgumentException on malformed JSON; keys with no
            // matching field are ignored, and fields with no matching key keep their defaults.
            return JsonUtility.FromJson<T>(jsonStr);
        }
        return default(T);//返回一个类型的默认值。
    }
}
