/*
 * Loads every json data table once, when its object wakes, into public arrays that other code
 * reads through the static instance. It keeps that object alive across scene loads, so the tables
 * and the three audio sources persist. Awake ends by setting the background source to loop and
 * asking UtilityFunc to play the "bg" track.
 */
using UnityEngine;
/*
 * 游戏数据与声音：在 PreLoad 场景中加载全部 json 数据，跨场景保留
 */
public class FileC : MonoBehaviour
{
    public static FileC instance;

    public Born[] jsonBornArr;
    public Goods[] jsonGoodsArr;
    public Menpai[] jsonMenpaiArr;
    public Place[] jsonPlaceArr;
    public Role[] jsonRoleArr;
    public Skill[] jsonSkillArr;
    public Story[] jsonStoryArr;
    public Team[] jsonTeamArr;
    public Txdy[] jsonTxdyArr;
    public Relative[] jsonRelativeArr;
    public CV[] jsonCVArr;

    public AudioSource bgMusic;//背景音乐
    public AudioSource gameSound;//游戏音效
    public AudioSource roleSaySound;//人物说话

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);

        jsonBornArr = LoadJson.LoadBorn();
        jsonGoodsArr = LoadJson.LoadGoods();
        jsonMenpaiArr = LoadJson.LoadMenpai();
        jsonPlaceArr = LoadJson.LoadPlace();
        jsonRoleArr = LoadJson.LoadRole();
        jsonSkillArr = LoadJson.LoadSkill();
        jsonStoryArr = LoadJson.LoadStory();
        jsonTeamArr = LoadJson.LoadTeam();
        jsonTxdyArr = LoadJson.LoadTxdy();
        jsonRelativeArr = LoadJson.LoadRelative();
        jsonCVArr = LoadJson.LoadCV();

        bgMusic.loop = true;
        UtilityFunc.PlayBgMusic("bg");
    }
}
