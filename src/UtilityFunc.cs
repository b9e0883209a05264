/*
 * Static helpers for a Unity game that read and write player state in PlayerPrefs and in a
 * per-save SQLite file, play clips through audio sources held by FileC.instance, and spawn UI
 * prefabs under the scene object named "View". Each database helper opens a DbAccess on
 * PreDbPathName(), which picks the file from the "playerfileindex" pref, then reads or writes and
 * closes the connection before returning, so that pref must be set first. Static game data (goods,
 * skills, roles, born, relatives) comes from FileC.instance JSON arrays indexed directly by ID.
 * FightDataRefresh merges prefs, JSON data and the skill table into derived combat prefs, and
 * UpSkillLevel calls it again after a heart-type skill changes. Many list queries return null
 * rather than an empty collection when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Mono.Data.Sqlite;
/*
 * 常用的功能函数
 */
public class UtilityFunc : MonoBehaviour
{

    #region PlayGameSound 播放游戏音效
    /* 播放游戏音效
     * soundName：音效的名称
     */
    public static void PlayGameSound(string soundName)
    {
        // Playback only happens when the "gameMusicOn" pref holds exactly WORDS.Pref_Bool_True;
        // any other stored value skips the clip silently.
        if(BoolValueOfPref("gameMusicOn")){
            // The single shared gameSound source is reused, so assigning a new clip and calling
            // Play cuts off whatever effect that source was already playing.
            AudioSource aus = FileC.instance.gameSound;
            string path = "Sound/" + soundName;
            // Clips load from Resources/Sound/<soundName>; a name with no matching asset leaves
            // the source holding a null clip, so nothing is heard.
            aus.clip = (AudioClip)Resources.Load(path, typeof(AudioClip));
            aus.loop = false;
            // Fixed effect volume; PlayGameSoundWithConfig follows the same path but takes the
            // volume from the caller.
            aus.volume = 0.42F;
            aus.Play();
        }

    }
    #endregion 

    #region PlayBgmMusic 播放背景音乐
    /* 播放背景音乐
     * soundName：音效的名称
     */
    public static void PlayBgMusic(string soundName)
    {
        // Gated by "bgMusicOn"; loop and volume are not touched here, so the bgMusic source keeps
        // whatever settings it already has, and a new call replaces the current track.
        if(BoolValueOfPref("bgMusicOn")){
            FileC.instance.bgMusic.clip = (AudioClip)Resources.Load("Sound/" + soundName, typeof(AudioClip));
            FileC.instance.bgMusic.Play();
        }

    }
    #endregion 

    #region PlayRoleSayingSound 播放游戏人物说话音效
    /* 播放游戏人物说话音效
     * roleID：人物的角色id(其实就是人物说话音效的文套件名称)
     */
    public static void PlayRoleSayingSound(int roleID)
    {
        // Gated by "roleSoundOn"; the numeric role id becomes the clip name, e.g. roleID 12 loads
        // Resources "Sound/cv/12".
        if(BoolValueOfPref("roleSoundOn")){
            // Voice lines use their own roleSaySound source, so they can overlap a game effect
            // instead of interrupting it.
            AudioSource aus = FileC.instance.roleSaySound;
            string path = "Sound/cv/" + roleID;
            aus.clip = (AudioClip)Resources.Load(path, typeof(AudioClip));
            aus.loop = false;
            // Voice volume is set above the 0.42 used for ordinary effects.
            aus.volume = 0.88F;
            aus.Play();
        }

    }
    #endregion

    #region PlayGameConfigSound
    /**
    *   播放音效，可以自定义音量大小
    */
    public static void PlayGameSoundWithConfig(string soundName, float volume)
    {
        //开启音乐
        if (BoolValueOfPref("gameMusicOn"))
        {
            // Same shared gameSound source as PlayGameSound, so either call interrupts a clip
            // started by the other.
            AudioSource aus = FileC.instance.gameSound;
            string path = "Sound/" + soundName;
            aus.clip = (AudioClip)Resources.Load(path, typeof(AudioClip));
            aus.loop = false;
            // The caller's volume is applied as given, with no range check here.
            aus.volume = volume;
            aus.Play();
        }
    }
    #endregion 

    #region StringTransform 字符串替换函数
    /**
    * 将含有特殊标志的字符串设定为游戏内置字符
    * 格式：#sex#
    * 例子：划船不用浆#sex#，用桨行#sex#
    */
    public static string StringTransform(string oldString)
    {
        // Both the literal text "null" and an empty string return null rather than a string, so
        // callers that display the result must cope with null.
        if (oldString == "null" || oldString == string.Empty) return null;
        // 特殊字符串
        /*
        * 性别替换
        */
        string[] oldStringArr = oldString.Split('#');
        // Splitting on '#' puts marker names in their own pieces; the loop replaces any piece that
        // exactly equals a known token, wherever it sits, and concatenates everything back with
        // the '#' characters dropped. Example: "hi #name#!" splits into "hi ", "name", "!" and
        // becomes "hi " + the stored player name + "!". An unmatched single '#' is simply removed.
        string retString = string.Empty;
        for (int i = 0; i < oldStringArr.Length; i++)
        {
            if (oldStringArr[i] == "sex")
            {
                // A "playersex" value of 0 selects the first form and any other value the second;
                // the xiaozi and couple tokens follow the same rule.
                oldStringArr[i] = PlayerPrefs.GetInt("playersex") == 0 ? "少侠" : "女侠";
            }
            else if (oldStringArr[i] == "xiaozi")
            {
                oldStringArr[i] = PlayerPrefs.GetInt("playersex") == 0 ? "小子" : "小丫头片子";
            }
            else if (oldStringArr[i] == "name")
            {
                // The name and xiaobai tokens come straight from string prefs; an unset key gives
                // an empty string, so the token vanishes from the text.
                oldStringArr[i] = PlayerPrefs.GetString("playername");
            }
            else if (oldStringArr[i] == "couple")
            {
                oldStringArr[i] = PlayerPrefs.GetInt("playersex") == 0 ? "小姑娘" : "小伙子";
            }
            else if (oldStringArr[i] == "xiaobai")
            {
                oldStringArr[i] = PlayerPrefs.GetString("playerxiaobainame");
            }
            // Unchanged pieces are appended as they are, so ordinary text between markers is kept
            // in order.
            retString += oldStringArr[i];
        }

        return retString;
    }
   
    #endregion

    #region BoolValueOfPref bool型的值和PlayerPrefs.GetInt转换
    /*
     * bool的boolValue 转为 int，放入PlayerPrefs
     (boolValue 为 true则存1，为false则存0)
     */
    public static void SetBoolValueOfPref(string prefKey, bool boolValue)
    {
        // Booleans are stored as the WORDS constants so that BoolValueOfPref compares against the
        // same values. No Save is called here; the value reaches disk on the next PlayerPrefs.Save
        // or normal application exit.
        if (boolValue)
        {
            PlayerPrefs.SetInt(prefKey, WORDS.Pref_Bool_True);
        }
        else
        {
            PlayerPrefs.SetInt(prefKey, WORDS.Pref_Bool_False);
        }
    }

    /*
     * int 的boolValue 转为 bool
     (boolValue 为 1则返回true，为0则返回false)
     */
    public static bool BoolValueOfPref(string prefKey)
    {
        // Only an exact match with Pref_Bool_True reads as true; every other stored integer reads
        // as false.
        return PlayerPrefs.GetInt(prefKey) == WORDS.Pref_Bool_True;
    }
    #endregion


    #region LevelUpGif 人物升级
    // 人物升级
    /**
     * 人物升级
     */
    public static void LevelUpGif()
    {
        // The level-up sound is subject to the "gameMusicOn" setting like every other effect.
        PlayGameSound("upgrade");//播放人物升级的声音
        GameObject BigGifPrefab = Resources.Load<GameObject>("Prefabs/BigGif");
        // Requires an active object named "View" in the scene; GameObject.Find returns null
        // otherwise and the .transform access fails.
        Transform bigGifTrans = Instantiate(BigGifPrefab.transform, GameObject.Find("View").transform);
        BigGifOC gifOC = bigGifTrans.GetComponent<BigGifOC>();
        // The spawned BigGifOC runs the animation on its own; this helper keeps no reference to
        // it.
        gifOC.UpLevelGif(); //人物升级动画
    }
    #endregion

    #region ShowPrizeWithRole 显示获得道具的窗口(带人物)
    /**
    * 战斗后获得奖励
    */
    public static void ShowPrizeWithRole(int roleID,string contentString, int goodsID, int goodsNum)
    {
        // The prize panel is parented under "View" like the other popups in this class.
        Transform viewParent = GameObject.Find("View").transform;
        GameObject PrizeBgPrefab = Resources.Load<GameObject>("Prefabs/PrizeGet");
        Transform prizeBgTrans = Instantiate(PrizeBgPrefab.transform, viewParent);
        PrizeGetOC prizeBgOC = prizeBgTrans.GetComponent<PrizeGetOC>();
        // The content text passes through StringTransform first so #sex#, #name# and similar
        // tokens are filled in; "null" or empty content reaches the panel as null.
        prizeBgOC.InitViewFree(roleID, StringTransform(contentString), goodsID, goodsNum);
    }
    #endregion

    #region ShowIceBoxGif 显示冰柜破损动画
    public static void ShowIceBoxGif(){
        // Fixed preset: frame prefix "iceBox", 5 frames over 1.5 seconds, sound "ice_crash", not
        // looped.
        ShowFullScreenGif("iceBox", 5, 1.5F, "ice_crash");
    }
    #endregion 

    #region ShowFullScreenGif 显示全屏的gif动画
    /// <summary>
    /// All parameters are forwarded unchanged to FullScreenGifOC.InitView; playSoundName defaults
    /// to null and loop to false.
    /// </summary>
    public static void ShowFullScreenGif(string imagePreString, int imageAmount, float playTime, string playSoundName = null,bool loop = false)
    {
        GameObject fullScreenGifPrefab = Resources.Load<GameObject>("Prefabs/FullScreenGif");
        Transform fullScreenTrans = Instantiate(fullScreenGifPrefab.transform, GameObject.Find("View").transform);
        FullScreenGifOC fullScreenOC = fullScreenTrans.GetComponent<FullScreenGifOC>();
        fullScreenOC.InitView(imagePreString, imageAmount, playTime, playSoundName,loop);
    }
    #endregion 

    #region ShowFullScreenMovie 显示全屏的Movie动画
    /// <summary>
    /// Same spawn-under-View pattern as ShowFullScreenGif, using the FullScreenMovie prefab and its
    /// own component.
    /// </summary>
    public static void ShowFullScreenMovie(string imgString, string soundString)
    {
        GameObject fullScreenMoviePrefab = Resources.Load<GameObject>("Prefabs/FullScreenMovie");
        Transform fullScreenTrans = Instantiate(fullScreenMoviePrefab.transform, GameObject.Find("View").transform);
        FullScreenMovieOC fullScreenOC = fullScreenTrans.GetComponent<FullScreenMovieOC>();
        fullScreenOC.InitView(imgString, soundString);
    }
    #endregion 



    #region DeleteAllChildren 删除parent下面的所有child物体
    /**
    删除一个parent下面的所有child物体 
    */
    public static void DeleteAllChildren(Transform parent)
    {
        // Children are collected first and destroyed in a second pass. Destroy is deferred to the
        // end of the frame, so a caller that rebuilds children in the same frame will still see
        // the old ones counted in childCount until then.
        List<Transform> childList = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            childList.Add(parent.GetChild(i));
        }
        for (int j = 0; j < childList.Count; j++)
        {
            Destroy(childList[j].gameObject);//销毁所有的子物体
        }
    }

    #endregion

    #region FightDataRefresh
    /**
    * 刷新战斗数据
    * 战斗数据分为：血量、内力、攻击、防御、身法......
    * 战斗数据计算公式： 战斗数据=初始载入+（等级加成）+心法加成+装备加成
    * Born 初始载入
    * lv等级加成
    * equip装备加成(武器、衣服、首饰1，首饰2)
    */
    public static void FightDataRefresh()
    {
        // All eleven stats start at zero; hp, mp, attack and defend get born and level bonuses,
        // while the other seven come only from the four equipment slots.
        int hp = 0, mp = 0, attack = 0, defend = 0, avoid = 0, hitOk = 0, drugOut = 0, useDrug = 0, luck = 0, blood = 0, rebound = 0;
        // 初始载入
        Born nowBorn = FileC.instance.jsonBornArr[PlayerPrefs.GetInt("playerborn")];
        hp += nowBorn.hp;
        mp += nowBorn.mp;
        attack += nowBorn.attack;
        defend += nowBorn.defend;

        // 等级加成
        int level = PlayerPrefs.GetInt("playerlevel");
        // Level bonuses per level; e.g. level 10 adds 400 hp, 100 mp, 50 attack and 30 defend. hp
        // and mp receive nothing from equipment or skills below, so they end as born value plus
        // these terms.
        hp += level * 40;
        mp += level * 10;
        attack += level * 5;
        defend += level * 3;

        //属性加成
        int weaponID = PlayerPrefs.GetInt("playerWeapon");
        // Each slot pref is used as an index into jsonGoodsArr without checks, so every slot, even
        // an empty one, must map to a valid entry; an unset pref reads 0 and adds whatever entry 0
        // holds.
        int treasure1 = PlayerPrefs.GetInt("playerTreasure1");
        int treasure2 = PlayerPrefs.GetInt("playerTreasure2");
        int clothesID = PlayerPrefs.GetInt("playerClothes");
        Goods[] allGoods = FileC.instance.jsonGoodsArr;
        // 属性加成
        attack += allGoods[weaponID].attack + allGoods[treasure1].attack + allGoods[treasure2].attack + allGoods[clothesID].attack;
        // Equipment bonuses are plain sums over weapon, both treasures and clothes; the same goods
        // ID placed in two slots counts twice.
        defend += allGoods[weaponID].defend + allGoods[treasure1].defend + allGoods[treasure2].defend + allGoods[clothesID].defend;
        avoid += allGoods[weaponID].avoid + allGoods[treasure1].avoid + allGoods[treasure2].avoid + allGoods[clothesID].avoid;
        hitOk += allGoods[weaponID].hitOk + allGoods[treasure1].hitOk + allGoods[treasure2].hitOk + allGoods[clothesID].hitOk;
        drugOut += allGoods[weaponID].drugOut + allGoods[treasure1].drugOut + allGoods[treasure2].drugOut + allGoods[clothesID].drugOut;
        useDrug += allGoods[weaponID].useDrug + allGoods[treasure1].useDrug + allGoods[treasure2].useDrug + allGoods[clothesID].useDrug;
        luck += allGoods[weaponID].luck + allGoods[treasure1].luck + allGoods[treasure2].luck + allGoods[clothesID].luck;
        blood += allGoods[weaponID].blood + allGoods[treasure1].blood + allGoods[treasure2].blood + allGoods[clothesID].blood;
        rebound += allGoods[weaponID].rebound + allGoods[treasure1].rebound + allGoods[treasure2].rebound + allGoods[clothesID].rebound;

        // 考虑装备增伤
        if (weaponID == WORDS.ID_goods_wushuangdao)
        {
            // With this weapon, attack gains 40 per honor level; e.g. honor 3000 is level 3,
            // giving +120, and honor -2000 is level -2, giving -80. This runs before the
            // heart-skill multipliers, so they scale it too.
            attack += HonorLevel(PlayerPrefs.GetInt("playerhonor")) * 40;
        }
        // 先不考虑内功心法增加血量、内力。

        
        // 内功心法修改伤害和防御
        int[] skillArr = UtilityFunc.SkillList();
        // SkillList returns null when the skill table is empty, which is why null is checked
        // before the length.
        if (skillArr != null && skillArr.Length > 0)
        {
            for (int i = 0; i < skillArr.Length; i++)
            {
                int tmpSkillID = skillArr[i];
                // Learned skill IDs index jsonSkillArr directly; only heart-type skills affect the
                // stats here.
                Skill tmpSkill = FileC.instance.jsonSkillArr[tmpSkillID];
                if (tmpSkill.type == SkillType.SkillTypeHeart)
                {
                    // 计算内功提升的属性数值
                    int skillLevel = PlayerSkillLevel(tmpSkillID);
                    // 内功提升的属性数值
                    float skillIncreaseNum = tmpSkill.baseNum + tmpSkill.addNum * skillLevel;
                    // The skill's percentage is baseNum + addNum * level. Example: base 10, add 2,
                    // level 3 gives 16, so attack 200 becomes (int)(200 * 116 / 100) = 232.
                    // Several heart skills compound, because each multiplies the value already
                    // raised by the previous one.
                    SkillFightType skillFightType = tmpSkill.fightType;
                    if (skillFightType == SkillFightType.SkillAddAttack)
                    {
                        // The int cast truncates toward zero, so fractional gains are dropped at
                        // every multiplication step.
                        attack = (int)(attack * (100 + skillIncreaseNum) / 100F);
                    }
                    else if (skillFightType == SkillFightType.SkillFTAddDefend)
                    {
                        // Defend is scaled the same way as attack; other fight types leave both
                        // unchanged.
                        defend = (int)(defend * (100 + skillIncreaseNum) / 100F);
                    }
                }
            }
        }
        // 计算出玩家的战斗数值
        PlayerPrefs.SetInt("playerhp", hp);
        // Every derived stat is overwritten on each call and rebuilt from its sources, so
        // repeating the call with unchanged inputs gives the same values. No Save is called here.
        PlayerPrefs.SetInt("playermp", mp);
        PlayerPrefs.SetInt("playerattack", attack);
        PlayerPrefs.SetInt("playerdefend", defend);

        // 身法相关
        PlayerPrefs.SetInt("playeravoid", avoid); //身法
        PlayerPrefs.SetInt("playerhitOk", hitOk); //命中
        PlayerPrefs.SetInt("playerdrugOut", drugOut); //御毒
        PlayerPrefs.SetInt("playeruseDrug", useDrug); //用毒
        PlayerPrefs.SetInt("playerluck", luck); //幸运
        PlayerPrefs.SetInt("playerblood", blood); //吸血
        PlayerPrefs.SetInt("playerrebound", rebound); //反伤
    }
    /**
    * 特殊装备对增加心法攻击的影响
    * 返回改变的百分比
    * 仅装备93有效
    */
    public static int EquipSpecialChangeRate(int equipID)
    {
        // Only the special weapon yields a rate: honor / 100 with integer division, capped at
        // 1000. E.g. honor 25,000 gives 250 and honor 150,000 gives the 1000 cap; any other
        // equipID returns 0.
        int retRate = 0;
        if (equipID == WORDS.ID_goods_wushuangdao)
        {
            int playerHonor = PlayerPrefs.GetInt("playerhonor");
            retRate += playerHonor / 100;//声望每增加100心法攻击增加一个百分点
            // The cap is written as 10 * 100, i.e. a maximum of 1000.
            if (retRate > 10 * 100)
            {
                retRate = 10 * 100; //最多增加1000%
            }
        }
        return retRate;
    }
    #endregion


    #region NumToChinese
    /**
    *   数字转成大写
    */
    public static string NumToChinese(int num)
    {
        // 0 returns its own character, any value of 100 or more returns a fixed "hundreds" phrase,
        // and 1 to 99 are spelled from the tens and units digits.
        string retString = string.Empty;
        if (num == 0)
        {
            return "零";
        }
        else if (num >= 100)
        {
            return "上百";
        }
        // Example 25: oneNum 5, tenNum 2, giving 二十五. For 10–19 the tens part includes 一, so 12
        // gives 一十二.
        int oneNum = num % 10;//个位
        int tenNum = num / 10;//十位
        string tenString = tenNum == 0 ? string.Empty : AloneNumToChinese(tenNum) + "十";
        // A units digit of 0 adds nothing, so 20 gives just 二十.
        string oneString = oneNum == 0 ? string.Empty : AloneNumToChinese(oneNum);
        retString = tenString + oneString;
        return retString;
    }

    /**
     * 某个独立数字转换成大写
     */
    private static string AloneNumToChinese(int num)
    {
        string retString = string.Empty;
        // Values of 10 and above, and anything outside 1–9 that falls through the switch, give an
        // empty string.
        if (num >= 10)
        {
            return retString;
        }
        switch (num)
        {
            case 0:
                retString = string.Empty;
                break;
            case 1:
                retString = "一";
                break;
            case 2:
                retString = "二";
                break;
            case 3:
                retString = "三";
                break;
            case 4:
                retString = "四";
                break;
            case 5:
                retString = "五";
                break;
            case 6:
                retString = "六";
                break;
            case 7:
                retString = "七";
                break;
            case 8:
                retString = "八";
                break;
            case 9:
                retString = "九";
                break;
        }
        return retString;
    }

    #endregion
      


    #region NSArray数组和字符串转换
    /*
    * int数组转换成字符串供数据库储存
    */
    public static string IntArrayToString(int[] arr)
    {
        // Elements are joined with the full-width comma '，', the same separator StringToIntArray
        // splits on; e.g. {3, 7} gives "3，7". A null or empty array gives an empty string, which
        // parses back to null rather than an empty array.
        string retString = string.Empty;
        if (arr == null || arr.Length == 0) return retString;
        retString += arr[0].ToString();
        for (int i = 1; i < arr.Length; i++)
        {
            retString += "，" + arr[i].ToString();
        }
        return retString;
    }

    // 将字符串转换成整形数组
    public static int[] StringToIntArray(string stringValue)
    {
        // "null" or an empty string returns null. int.Parse throws on any piece that is not an
        // integer, such as text joined with an ASCII comma or a trailing separator that leaves an
        // empty piece.
        if (stringValue == "null" || stringValue == string.Empty) return null;
        List<int> retList = new List<int>();
        string[] oldStringArr = stringValue.Split('，');
        for (int i = 0; i < oldStringArr.Length; i++)
        {
            retList.Add(int.Parse(oldStringArr[i]));
        }
        return retList.ToArray();
    }

    // 将字符串转换成字符串数组
    public static string[] StringToStringArray(string stringValue)
    {
        if (stringValue == "null" || stringValue == string.Empty) return null;
        // Splits on the full-width semicolon '；', not on the comma used for int arrays; text with
        // no separator yields a one-element array.
        string[] oldStringArr = stringValue.Split('；');
        return oldStringArr;
    }


    /*
    * 计算真实screen宽度
    * 以高度1024爲基準
    */
    public static float RealScreenW()
    {
        float screenW = Screen.width;
        float screenH = Screen.height;
        // Width is scaled to a reference height of 1024; e.g. a 1920 × 1080 screen gives 1024 ×
        // 1920 / 1080 ≈ 1820.4.
        float realW = (1024F * screenW) / screenH;
        return realW;
    }

    #endregion


    #region GotoFight 进入战斗
    /**
     *进入战斗场景
     */
    public static void GoToFight(int[] enemies, int prePlace = -1, int preChapter = -1, int preLevel = -1)
    {
        //两种进战斗的方式(-2为非主角传参，其余为主角传参)
        if (prePlace == -2)
        {
            // For prePlace -2 the team becomes a fixed ten-slot array with -1 first and 0 in the
            // other nine slots, instead of being rebuilt by UpdatePlayerTeam.
            UtilityC.instance.playerTeam = new int[] { -1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
        }
        else //为主角传参
        {
            UtilityC.instance.UpdatePlayerTeam();
        }

        // The fight parameters are stored on the UtilityC singleton before the scene load, which
        // is how the Fighting scene receives them; the -1 defaults pass through unchanged.
        UtilityC.instance.enemyTeam = enemies;
        UtilityC.instance.prePlace = prePlace;
        UtilityC.instance.preChapter = preChapter;
        UtilityC.instance.preLevel = preLevel;

        // LoadScene by name in the default single mode replaces the current scene, so the
        // "Fighting" scene must be included in the build.
        SceneManager.LoadScene("Fighting");
    }

    /**
    * 根据地点等级获取战斗台词
    */
    public static string FightSayingByPlaceLevel(int level)
    {
        // Specific counts get fixed lines; any other value above 1 falls through to a random line,
        // and 1 or below with no fixed line returns an empty string.
        string retString = string.Empty;
        switch (level)
        {
            case 2:
                retString = "你咋又来打我们？！";
                break;
            case 3:
                retString = "还打？！告诉师傅去！";
                break;
            case 4:
                retString = "告诉妈妈去！你们欺负人！";
                break;
            case 5:
                retString = "确定还要揍我们？是不是搞错了！";
                break;
            case 6:
                retString = "打6次了，你们很6嘛！";
                break;
            case 9:
                retString = "揍我们9次了，有本事上两位数！";
                break;
            case 22:
                retString = "揍我们22次了，我觉得你们很2！";
                break;
            case 23:
                retString = "23333333";
                break;
            case 99:
                retString = "揍了我们99次，求再来一次，给满分！";
                break;
            case 100:
                retString = "揍了我们100次，100分拿去！哎~~";
                break;
            case 30:
                retString = "挨揍30次了，纪念一下";
                break;
            case 40:
                retString = "挨揍40次了，纪念一下";
                break;
            case 50:
                retString = "挨揍50次了，纪念一下";
                break;
            case 60:
                retString = "揍了我们60次，算及格吧~";
                break;
            case 66:
                retString = "揍了我们66次，送你们6666666";
                break;
            case 88:
                retString = "打了88次，靠揍我们能发财？！";
                break;
        }
        if (retString == string.Empty && level > 1)
        {
            // Random.Range with integer bounds excludes the maximum, so 0–7 covers each of the
            // eight cases exactly.
            int ran = Random.Range(0, 8);
            switch (ran)
            {
                case 0:
                    retString = "哎~被揍得麻木了~";
                    break;
                case 1:
                    retString = "妈妈问我为什么脸肿得像猪头？！";
                    break;
                case 2:
                    retString = "大侠~下手轻点啊~";
                    break;
                case 3:
                    retString = "来吧~来吧~皮糙肉厚~";
                    break;
                case 4:
                    retString = "不要总是揍我们啊！";
                    break;
                case 5:
                    retString = "我们会发飙的！！！";
                    break;
                case 6:
                    retString = "大侠们，送你们大饼吃，放过我们吧";
                    break;
                case 7:
                    retString = "挨揍是一种时尚~~";
                    break;
            }
        }
        return retString;
    }


    #endregion

    #region UpdateEnemiesFightData 根据敌方玩家id刷新战斗数据
    /// <summary>
    /// Requires a non-empty string other than "null" holding at least one ID. The result always has
    /// exactly ten entries: missing positions are filled with 0 and IDs beyond the tenth are
    /// dropped; e.g. "5，8" gives {5, 8, 0, 0, 0, 0, 0, 0, 0, 0}.
    /// </summary>
    public static int[] EnemyTeamSort(string enemiesArrString)
    {
        int[] enemyIDArr = UtilityFunc.StringToIntArray(enemiesArrString);
        List<int> retList = new List<int>();
        // 生成10个位置，不足的位置补0
        for (int i = 0; i < 10; i++)
        {
            if (i < enemyIDArr.Length)
            {
                retList.Add(enemyIDArr[i]);
            }
            else
            {
                retList.Add(0);
            }
        }
        return retList.ToArray();
    }
    #endregion

    #region PrizeGoodsFromEnemy 从敌人身上获取装备（随机获取）

    // 全部装备
    private List<int> AllEquips()
    {
        List<int> retList = new List<int>();
        Goods[] goodsArr = FileC.instance.jsonGoodsArr;
        for (int i = 0; i < goodsArr.Length; i++)
        {
            if (goodsArr[i].type == GoodsType.GoodsTypeEquip)
            {
                retList.Add(goodsArr[i].ids);
            }
        }
        return retList;
    }

    // 指定星级可用的装备
    private static List<int> EquipByStar(int star)
    {
        // Scans the whole goods array on each call and returns the ids field (not array positions)
        // of equipment with exactly the given star; the list is empty when none match.
        List<int> retList = new List<int>();
        Goods[] goodsArr = FileC.instance.jsonGoodsArr;
        foreach (Goods goods in goodsArr)
        {
            if (goods.type == GoodsType.GoodsTypeEquip && goods.star == star)
            {
                retList.Add(goods.ids);
            }
        }
        return retList;
    }
    /*
     * allLevel当前敌方的等级总和
     * topLevel当前敌方10人里面最高等级
     * 掉落装备：分别根据总等级和最高等级随机出一件装备，再随机取其一
     */
    public static int PrizeIDByEnemyData(int allLevel, int topLevel)
    {
        /**
         根据敌方10人总等级计算装备星级：
         1-15     0星装备
         16-49    1星装备
         50-149   2星装备
         150-279  3星装备
         280-无穷 4星装备

         根据最高等级计算装备星级：
         1-8     0星装备
         9-20    1星装备
         21-40   2星装备
         41-60   3星装备
         61-无穷 4星装备
         **/
        int retGoodsID = 1;//返回值

        // goodsStar starts at 0, so a total level of 0 or below also lands in the 0-star tier.
        int goodsStar = 0;

        if (allLevel >= 1 && allLevel < 16)
        {
            goodsStar = 0;
        }
        else if (allLevel >= 16 && allLevel < 50)
        {
            goodsStar = 1;
        }
        else if (allLevel >= 50 && allLevel < 150)
        {
            goodsStar = 2;
        }
        else if (allLevel >= 150 && allLevel < 280)
        {
            goodsStar = 3;
        }
        else if (allLevel >= 280)
        {
            goodsStar = 4;
        }

        //根据装备星级获取武器
        List<int> equipStarList = EquipByStar(goodsStar);
        // Each star tier reached here must contain at least one equipment entry; with an empty
        // list, Random.Range(0, 0) returns 0 and the index lookup throws.
        int ran1 = UnityEngine.Random.Range(0, equipStarList.Count);

        int allLevelRandomEquip = equipStarList[ran1];

        int goodsStar2 = 0;

        // Top-level bands include their upper bound (8, 20, 40, 60), while total-level bands
        // include their lower bound (16, 50, 150, 280). E.g. allLevel 49 with topLevel 20 gives
        // star 1 for both; allLevel 50 already gives star 2.
        if (topLevel > 0 && topLevel <= 8)
        {
            goodsStar2 = 0;
        }
        else if (topLevel > 8 && topLevel <= 20)
        {
            goodsStar2 = 1;
        }
        else if (topLevel > 20 && topLevel <= 40)
        {
            goodsStar2 = 2;
        }
        else if (topLevel > 40 && topLevel <= 60)
        {
            goodsStar2 = 3;
        }
        else if (topLevel > 60)
        {
            goodsStar2 = 4;
        }

        //根据装备星级获取武器
        List<int> equipStarList2 = EquipByStar(goodsStar2);
        int ran2 = UnityEngine.Random.Range(0, equipStarList2.Count);

        int topLevelRandomEquip = equipStarList2[ran2];


        // A coin flip between the two candidates: 1 picks the top-level item and 0 the total-level
        // one; the initial value 1 is always overwritten.
        int ran = UnityEngine.Random.Range(0, 2);
        retGoodsID = ran == 1 ? topLevelRandomEquip : allLevelRandomEquip;

        return retGoodsID;
    }
    #endregion

    #region ProperityExchange 属性数值数字和文字之间转换
    /*
    * 根据声望等级获取声望名
    * 
    * 该等级划分表：
    * 
    * -6   绝世魔头       -∞~-10万
    * -5   恶名昭彰       -10万~-5万
    * -4   小魔头         -5万~-1万
    * -3   坏事做尽       -1万~-5000
    * -2   江湖败类       -5000~-1000
    * -1   有点小坏       -1000~0
    * 0    初出茅庐       0~100
    * 1    少年不羁       100~500
    * 2    崭露头角       500~1000
    * 3    名声远扬       1000~5000
    * 4    武林霸主       5000~1万
    * 5    世外高人       1万~+∞
    */
    public static string HonorName(int honorLevel)
    {
        // Levels -6 to 5 map to fixed names; levels above 5 use the top name and below -6 the
        // bottom name, so any HonorLevel result has a name.
        string retName = string.Empty;
        switch (honorLevel)
        {
            case -6:
                retName = "绝世魔头";
                break;
            case -5:
                retName = "恶名昭彰";
                break;
            case -4:
                retName = "小魔头";
                break;
            case -3:
                retName = "坏事做尽";
                break;
            case -2:
                retName = "江湖败类";
                break;
            case -1:
                retName = "有点小坏";
                break;
            case 0:
                retName = "初出茅庐";
                break;
            case 1:
                retName = "少年不羁";
                break;
            case 2:
                retName = "崭露头角";
                break;
            case 3:
                retName = "名声远扬";
                break;
            case 4:
                retName = "武林霸主";
                break;
            case 5:
                retName = "世外高人";
                break;
        }
        // 扩充
        if (honorLevel > 5)
        {
            retName = "世外高人";
        }
        if (honorLevel < -6)
        {
            retName = "绝世魔头";
        }
        return retName;
    }
    /**
    * 根据声望值获取声望等级
    */
    public static int HonorLevel(int honorValue)
    {
        int retLevel = 0;
        //(-无穷，-10万]
        if (honorValue <= -100000)
        {
            retLevel = -6;
        }
        //(-10万，-5万]
        else if (honorValue > -100000 && honorValue <= -50000)
        {
            retLevel = -5;
        }
        //(-5万，-1万]
        else if (honorValue > -50000 && honorValue <= -10000)
        {
            retLevel = -4;
        }
        //(-1万，-5千]
        else if (honorValue > -10000 && honorValue <= -5000)
        {
            retLevel = -3;
        }
        //(-5千，-1千]
        else if (honorValue > -5000 && honorValue <= -1000)
        {
            retLevel = -2;
        }
        //(-1千，-1]
        else if (honorValue > -1000 && honorValue <= -1)
        {
            retLevel = -1;
        }
        //(-1，100]
        else if (honorValue > -1 && honorValue <= 100)
        {
            retLevel = 0;
        }
        //(100，500]
        else if (honorValue > 100 && honorValue <= 500)
        {
            retLevel = 1;
        }
        //(500，1000]
        else if (honorValue > 500 && honorValue <= 1000)
        {
            retLevel = 2;
        }
        //(1000，5000]
        else if (honorValue > 1000 && honorValue <= 5000)
        {
            retLevel = 3;
        }
        //(5000，10000]
        else if (honorValue > 5000 && honorValue <= 10000)
        {
            retLevel = 4;
        }
        //(10000，+无穷)
        else
        {
            // Anything above 10,000 ends up in level 5.
            retLevel = 5;
        }

        return retLevel;
    }
    /*
     * 根据阵营Id获取阵营名称
     */
    public static string GroupName(int groupID)
    {
        // IDs 0–6 have names; any other ID returns an empty string.
        string retString = string.Empty; ;
        switch (groupID)
        {
            case 0:
                retString = "游侠";
                break;
            case 1:
                retString = "正派";
                break;
            case 2:
                retString = "魔教";
                break;
            case 3:
                retString = "中立门派";
                break;
            case 4:
                retString = "皇族";
                break;
            case 5:
                retString = "外族";
                break;
            case 6:
                retString = "普通江湖人";
                break;
        }

        return retString;
    }

    //改变身上的声望数值
    public static void ChangeHonor(int changeNum)
    {
        // Read, add and write back, then Save immediately; changeNum may be negative and the total
        // is not clamped.
        int playerHonor = PlayerPrefs.GetInt("playerhonor");
        PlayerPrefs.SetInt("playerhonor", playerHonor + changeNum);
        PlayerPrefs.Save();
    }
    //改变暧昧值数值
    public static void ChangeLove(int changeNum)
    {
        // Same read-add-save pattern as ChangeHonor, applied to the "playerlove" pref.
        int playerLove = PlayerPrefs.GetInt("playerlove");
        PlayerPrefs.SetInt("playerlove", playerLove + changeNum);
        PlayerPrefs.Save();
    }

    /**
     * 武学点升级需要的武学点
     */
    public static int WXDtoUpSkill(int skillID, int preLevel)
    {
        // Cost = (star + 1) × (2 × preLevel + 1) × 20, doubled for skills that act on all targets.
        // E.g. star 2, preLevel 3 gives 3 × 7 × 20 = 420, or 840 when toAll is set.
        int retPrice = 0;
        Skill curSkill = FileC.instance.jsonSkillArr[skillID];
        // 作用于全体的技能价格翻倍
        int toAllNum = (!curSkill.toAll) ? 1 : 2;
        retPrice = (curSkill.star + 1) * (1 + 2 * preLevel) * 20 * toAllNum;
        return retPrice;
    }
    #endregion 

    #region BodyFunc 体格方法

    /*
    * 体格提升的属性值
    */
    public static string BodySN(int bodyLevel, int bodyType)
    {
        // The percentage comes from BodyUpForSkill; e.g. level 5 reports 20.
        string retString = string.Empty;
        retString += "当前体格可提升" + BodyUpForSkill(bodyLevel, bodyType) + "% 伤害效果.";
        return retString;
    }
    /**
    * 增加体格提升经验(功能函数)
    * 每次提升经验是，玩家体格级别最多增加一个级别
    */
    public static bool AddBodyExp(int addExp)
    {
        bool retBool = false;

        // Body level and body experience are both kept in PlayerPrefs and written back at the end
        // with a Save.
        int curBodyLevel = PlayerPrefs.GetInt("playerbodyLevel");
        int curExp = PlayerPrefs.GetInt("playerbodyValue");

        // 玩家这次还需升级的熟练度(由于经验分级制，不能一次性增加两个级别)
        int leftLevelNeedExp = BodyUpExp(curBodyLevel) - curExp;

        // A single call raises body level by at most one. Example: level 2 needs BodyUpExp(2) =
        // 500; with 300 stored, 200 remain. Adding 250 moves to level 3 with 50 carried. Adding
        // 1000 leaves 800, which exceeds BodyUpExp(3) = 700, so experience is set to 699, one
        // short of the next level.
        int newExp = 0;
        if (addExp >= leftLevelNeedExp)
        {
            PlayerPrefs.SetInt("playerbodyLevel", curBodyLevel + 1);
            // 玩家这次获得的经验数值过高，即使该级别修满也不能再修下一级，剩余经验按照一级的上限
            if (addExp - leftLevelNeedExp > BodyUpExp(curBodyLevel + 1))
            {
                newExp = BodyUpExp(curBodyLevel + 1) - 1;
            }
            else // 玩家这次获得的经验数值没超过两个级别，可以正常升级
            {
                newExp = addExp - leftLevelNeedExp;
            }
        }
        else // 未达到升级经验，级别不变
        {
            // Below the threshold, experience simply accumulates; adding exactly the remaining
            // amount takes the level-up branch with 0 carried.
            newExp = curExp + addExp;
        }
        PlayerPrefs.SetInt("playerbodyValue", newExp);
        PlayerPrefs.Save();
        return retBool;
    }
    /*
     * 体格提升所提升的数值
     */
    public static int BodyUpForSkill(int bodyLevel, int bodyType)
    {
        // The bonus is 4 per body level, e.g. level 13 gives 52.
        int retNum = 0;
        retNum = bodyLevel * 4;

        return retNum;
    }

    // 提升一级体格级别需要的熟练度
    /* 
     * Y = 200X + 100；
     */
    public static int BodyUpExp(int preBodyLevel)
    {
        // (2x + 1) × 100, the same as 200x + 100; level 0 needs 100 and level 4 needs 900.
        return (2 * preBodyLevel + 1) * 100;
    }

    #region BodyLevelString 得到体格级别突破名称
    /*
    * 体格类型转换函数
    */
    public static string BodyTypeString(int bodyType)
    {
        // Types 0–2 have names; any other type returns an empty string.
        string retString = string.Empty;
        switch (bodyType)
        {
            case 0:
                retString = "纯阳";
                break;
            case 1:
                retString = "纯阴";
                break;
            case 2:
                retString = "刚柔并济";
                break;
        }
        return retString;
    }

    /*
    * 体格级别转换函数
    */
    public static string BodyLevelString(int bodyLevel, int bodyType)
    {
        string retString = string.Empty;
        //str是提升体格、体格突破前缀
        string str = string.Empty;
        // An unknown bodyType leaves the prefix empty, so levels 5–12 then produce only the
        // numeral and 重.
        switch (bodyType)
        {
            case 0:
                str = "阳刚之气第";
                break;
            case 1:
                str = "阴柔之气第";
                break;
            case 2:
                str = "太极之气第";
                break;
        }
        // Levels 0–4 have fixed names, 5–12 become prefix + numerals 一 to 八 + 重 (e.g. type 0,
        // level 7 gives the yang prefix + 三 + 重), and 13 picks a per-type final name; any level
        // outside 0–13 returns an empty string.
        switch (bodyLevel)
        {
            case 0:
                retString = "弱不禁风";
                break;
            case 1:
                retString = "勉勉强强";
                break;
            case 2:
                retString = "体格正常";
                break;
            case 3:
                retString = "神采奕奕";
                break;
            case 4:
                retString = "习武根骨";
                break;
            case 5:
                retString = str + NumToChinese(1) + "重";
                break;
            case 6:
                retString = str + NumToChinese(2) + "重";
                break;
            case 7:
                retString = str + NumToChinese(3) + "重";
                break;
            case 8:
                retString = str + NumToChinese(4) + "重";
                break;
            case 9:
                retString = str + NumToChinese(5) + "重";
                break;
            case 10:
                retString = str + NumToChinese(6) + "重";
                break;
            case 11:
                retString = str + NumToChinese(7) + "重";
                break;
            case 12:
                retString = str + NumToChinese(8) + "重";
                break;
            case 13:
                if (bodyType == 0)
                {
                    retString = "至刚至阳";
                }
                else if (bodyType == 1)
                {
                    retString = "至阴至柔";
                }
                else if (bodyType == 2)
                {
                    retString = "阴阳太极";
                }
                break;
        }

        return retString;
    }
    #endregion 

    #endregion 


    #region SkillType2ToName 技能小类与名称转换
    /// <summary>
    /// 技能小类转换成字符串
    /// </summary>
    public static string SkillType2Name(int skillID){
        // Looks up the skill's type2 in the JSON skill array, so skillID must be a valid index;
        // enum values without a case return an empty string.
        string retString = string.Empty;
        Skill curSkill = FileC.instance.jsonSkillArr[skillID];
        switch (curSkill.type2)
        {
            case SkillType2.SkillType2AnQi:
                retString = "暗器";
                break;
            case SkillType2.SkillType2BianFa:
                retString = "鞭法";
                break;
            case SkillType2.SkillType2DianXue:
                retString = "点穴术";
                break;
            case SkillType2.SkillType2Finger:
                retString = "指法";
                break;
            case SkillType2.SkillType2Fist:
                retString = "拳法";
                break;
            case SkillType2.SkillType2Hand:
                retString = "掌法";
                break;
            case SkillType2.SkillType2Heart:
                retString = "内功心法";
                break;
            case SkillType2.SkillType2Knife:
                retString = "刀法";
                break;
            case SkillType2.SkillType2Leg:
                retString = "腿法";
                break;
            case SkillType2.SkillType2Moon:
                retString = "纯阴内功";
                break;
            case SkillType2.SkillType2QiangFa:
                retString = "枪法";
                break;
            case SkillType2.SkillType2QingGong:
                retString = "轻功";
                break;
            case SkillType2.SkillType2Sun:
                retString = "纯阳内功";
                break;
            case SkillType2.SkillType2SunAndMoon:
                retString = "内功-阴阳结合";
                break;
            case SkillType2.SkillType2Sword:
                retString = "剑法";
                break;
            case SkillType2.SkillType2YiRong:
                retString = "易容术";
                break;
            case SkillType2.SkillType2Axe:
                retString = "斧法";
                break;
            case SkillType2.SkillType2Stick:
                retString = "棍法";
                break;
            case SkillType2.SkillType2Fan:
                retString = "扇法";
                break;
        }
        return retString;
    }
    #endregion

    #region PlayerExpAdd 增加玩家经验
    // 增加玩家的经验(返回bool代表玩家是否升级)
    public static bool AddPlayerExp(int addExp)
    {
        // The level is checked before any experience is added, so at or above WORDS.Top_role_level
        // the call changes nothing.
        if (PlayerPrefs.GetInt("playerlevel") >= WORDS.Top_role_level) return false;//达到500级后不再增加经验
        int curExp = PlayerPrefs.GetInt("playerexp");
        bool upLevel = false;
        // 达到升级经验
        if (curExp + addExp > UpLevelNeedExp(PlayerPrefs.GetInt("playerlevel")))
        {
            // Leveling needs strictly more than the threshold; experience resets to 0 and the
            // surplus is discarded, so at most one level per call. E.g. level 1 needs 66: with 60
            // stored, adding 10 gives level 2 with 0 experience, while adding 6 reaches exactly 66
            // and does not level up.
            PlayerPrefs.SetInt("playerexp", 0);
            int curLevel = PlayerPrefs.GetInt("playerlevel");
            PlayerPrefs.SetInt("playerlevel", curLevel + 1);
            upLevel = true;
        }
        else // 经验值增加
        {
            PlayerPrefs.SetInt("playerexp", curExp + addExp);
        }
        PlayerPrefs.Save();
        return upLevel;
    }

    // 升级需要的经验数据
    /*
     * y = 12 * (x^2 + 2x + 5) - 30
     */
    public static int UpLevelNeedExp(int preLevel)
    {
        // Level 0 needs 30, level 1 needs 66 and level 10 needs 12 × 125 − 30 = 1470.
        return 12 * (preLevel * preLevel + 2 * preLevel + 5) - 30;
    }

    #endregion 

    #region DbPath Db方法
    // 数据库的路径
    /*
     *Sqlite3数据库文件位置
     * IPhone 
        data source=<persistentDataPath>/<dbName>.db
     * Android 
        URI=file:" + Application.persistentDataPath + "/<dbName>.db
     * Other:(Windows,Mac,Linux) 
        data source=<dbName>.db
     */
    public static string DbPathName(int playerFileIndex)
    {
        // The default is a relative "data source" path used on desktop; Android uses a "URI=file:"
        // string and iPhone a "data source" path, both under persistentDataPath. The file name
        // ends with the slot index, e.g. index 2 gives a name ending in "2.db".
        string pymDbPathString = "data source=thathero" + playerFileIndex + ".db";
        if (Application.platform == RuntimePlatform.Android)
        {
            pymDbPathString = "URI=file:" + Application.persistentDataPath + "/thathero" + playerFileIndex + ".db";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            pymDbPathString = "data source=" + Application.persistentDataPath + "/thathero" + playerFileIndex + ".db";
        }
        return pymDbPathString;
    }

    // 当前数据库文件,PlayerPrefs.GetInt("playerfileindex")返回值为1~4之间
    public static string PreDbPathName()
    {
        // The pref is read on every call, so changing the save slot redirects all later database
        // helpers; an unset pref reads as 0.
        return DbPathName(PlayerPrefs.GetInt("playerfileindex"));
    }
    #endregion 

    #region SkillTypeName 技能大类转换成字符串
    public static string SkillTypeName(SkillType type){
        // Skill types without a case return an empty string.
        string retString = string.Empty;
        switch (type)
        {
            case SkillType.SkillTypeHeart:
                retString = "内功心法";
                break;
            case SkillType.SkillTypeIn:
                retString = "内功";
                break;
            case SkillType.SkillTypeOut:
                retString = "外功";
                break;
        }
        return retString;
    }

    #endregion 


    #region 弹出对话框总方法
    /**
    * 显示消息提醒
    */
    /// <summary>
    /// 最基础的显示提示文字的方法
    /// </summary>
    /// <param name="tipString"></param>
    public static void ShowTipText(string tipString)
    {
        // The prefab root is parented under "View" and its child "Tip" is animated. The sequence
        // moves Tip to world y 0 and fades it in over 0.3 s, holds for 1 s, moves it to y 1 over
        // 0.5 s while fading out over 0.3 s, then destroys the whole popup, about 1.8 s in all.
        GameObject tipPrefab = (GameObject)Resources.Load("Prefabs/ShowTipText");
        Transform showTrans = Instantiate(tipPrefab.transform, GameObject.Find("View").transform);
        Transform tipObj = showTrans.Find("Tip");
        Text tipText = tipObj.GetComponent<Text>();
        tipText.text = tipString;
        // DOTween sequences start playing automatically, and each Join runs together with the
        // tween appended just before it.
        Sequence tipSequence = DOTween.Sequence();
        tipSequence.Append(tipObj.DOMoveY(0, 0.3F));
        tipSequence.Join(tipText.DOFade(1, 0.3F));
        tipSequence.AppendInterval(1);
        tipSequence.Append(tipObj.DOMoveY(1, 0.5F));
        tipSequence.Join(tipText.DOFade(0, 0.3F));
        tipSequence.AppendCallback(() =>
        {
            Destroy(showTrans.gameObject);
        });
    }

    /// <summary>
    /// 最基础的显示提示文字的方法
    /// </summary>
    /// <param name="tipString"></param>
    public static void ShowTipTextNobg(string tipString)
    {
        // Same timing as ShowTipText, but the Text component and the movement are on the prefab
        // root rather than on a child.
        GameObject tipPrefab = (GameObject)Resources.Load("Prefabs/TimeTipNobg");
        Transform showTrans = Instantiate(tipPrefab.transform, GameObject.Find("View").transform);
        Text tipText = showTrans.GetComponent<Text>();
        tipText.text = tipString;
        Sequence tipSequence = DOTween.Sequence();
        tipSequence.Append(showTrans.DOMoveY(0, 0.3F));
        tipSequence.Join(tipText.DOFade(1, 0.3F));
        tipSequence.AppendInterval(1);
        tipSequence.Append(showTrans.DOMoveY(1, 0.5F));
        tipSequence.Join(tipText.DOFade(0, 0.3F));
        tipSequence.AppendCallback(() =>
        {
            Destroy(showTrans.gameObject);
        });
    }

    //自定义提示时间（速度随时间共享）
    public static void ShowTimeTipText(string tipString, float allTime)
    {
        // The total time is split 20% in, 60% hold, 20% out; e.g. allTime 5 gives 1 s, 3 s and 1
        // s.
        float preTime = allTime * 0.2F;
        float keepTime = allTime * 0.6F;


        GameObject tipPrefab = (GameObject)Resources.Load("Prefabs/TimeTip");
        Transform showTrans = Instantiate(tipPrefab.transform, GameObject.Find("View").transform);
        Text tipText = showTrans.GetComponent<Text>();
        tipText.text = tipString;
        Sequence tipSequence = DOTween.Sequence();
        tipSequence.Append(showTrans.DOMoveY(0, preTime));
        tipSequence.Join(tipText.DOFade(1, preTime));
        tipSequence.AppendInterval(keepTime);
        tipSequence.Append(showTrans.DOMoveY(1, preTime));
        tipSequence.Join(tipText.DOFade(0, preTime));
        tipSequence.AppendCallback(() =>
        {
            Destroy(showTrans.gameObject);
        });
    }

    // 初始化和弹出窗体样式
    public static void ShowTip(string titleString, string contentString, Transform parentView)
    {
        // The dialog is created at the world origin under parentView; the left button is hidden
        // and the right button becomes the only close control.
        GameObject dialogTip = (GameObject)Resources.Load("Prefabs/Dialog");
        UnityEngine.Transform dialog = UnityEngine.Object.Instantiate(dialogTip.transform, new Vector3(0, 0, 0), Quaternion.identity, parentView);
        GameObject leftBtn = dialog.Find("LeftBtn").gameObject;
        leftBtn.SetActive(false);
        //右边按钮居中，点击关闭对话框
        Button rightBtn = dialog.Find("RightBtn").GetComponent<Button>();
        // SetPositionAndRotation works in world space: x is set to 0, y and z are kept, and the
        // rotation is reset.
        rightBtn.transform.SetPositionAndRotation(new Vector3(0, rightBtn.transform.position.y, rightBtn.transform.position.z), Quaternion.identity);
        rightBtn.onClick.AddListener(() =>
        {
            // The listener destroys the whole dialog object, not just the button.
            UnityEngine.Object.Destroy(dialog.gameObject);
        });
        //对话框附加控件设置
        Text titleT = dialog.Find("Title").GetComponent<Text>();
        Text contentT = dialog.Find("Content").GetComponent<Text>();
        //设置文本内容
        titleT.text = titleString;
        contentT.text = contentString;
        PlayGameSound("dialog2");
    }

    static public void ShowMsg(string message)
    {
        // The message prefab is parented under "View", and TextMsgOC handles the display from
        // there.
        GameObject msgPrefab = (GameObject)Resources.Load("Prefabs/TextMsg");
        UnityEngine.Transform msgTrans = UnityEngine.Object.Instantiate(msgPrefab.transform, GameObject.Find("View").transform);
        TextMsgOC msgOC = msgTrans.GetComponent<TextMsgOC>();
        msgOC.InitView(message);
    }

    // 初始化和弹出窗体样式
    public static void ShowDialog(Transform parent, string titleString, string contentString, UnityAction leftBtnMethod, UnityAction rightBtnMethod)
    {
        // Both button actions come from the caller, and nothing here closes the dialog, so the
        // callbacks must destroy it if it should go away.
        GameObject dialogTip = (GameObject)Resources.Load("Prefabs/Dialog");
        Transform dialog = Instantiate(dialogTip.transform, new Vector3(0, 0, 0), Quaternion.identity, parent);
        /*************************设置对话框构件基本属性****************************/
        //配置对话框按钮功能
        Button leftBtn = dialog.Find("LeftBtn").GetComponent<Button>();
        Button rightBtn = dialog.Find("RightBtn").GetComponent<Button>();
        leftBtn.onClick.AddListener(leftBtnMethod);
        rightBtn.onClick.AddListener(rightBtnMethod);

        //对话框附加控件设置
        Text titleT = dialog.Find("Title").GetComponent<Text>();
        Text contentT = dialog.Find("Content").GetComponent<Text>();
        //设置文本内容
        titleT.text = titleString;
        contentT.text = contentString;
        PlayGameSound("dialog2");
    }
    /**
    * 带确定功能，可以确定并传递方法的对话框，
    */
    public static void SureTip(Transform parent, string titleString, string contentString, UnityAction funcBtnMethod)
    {
        // Layout and button wiring are left to DialogOC.InitView; the wrapper lambda calls
        // funcBtnMethod whenever DialogOC invokes the callback it was given.
        GameObject dialogPrefab = (GameObject)Resources.Load("Prefabs/Dialog");
        Transform dialog = Instantiate(dialogPrefab.transform, new Vector3(0, 0, 0), Quaternion.identity, parent);
        DialogOC dialogOC = dialog.GetComponent<DialogOC>();
        dialogOC.InitView(titleString, contentString, () =>
        {
            funcBtnMethod();
        });
        PlayGameSound("dialog2");
    }

    #endregion


    #region GoodsMethod 道具物品相关


    // 显示得到物品的窗口
    public static void ShowGoodsGet(int goodsID, int goodsNum)
    {
        // This popup plays "dialog", while the dialog helpers above play "dialog2".
        GameObject goodsGetPrefab = (GameObject)Resources.Load("Prefabs/GoodsGet");
        Transform goodsGetTrans = Instantiate(goodsGetPrefab.transform, GameObject.Find("View").transform);
        GoodsGetOC goodsGetOC = goodsGetTrans.GetComponent<GoodsGetOC>();
        goodsGetOC.InitView(goodsID, goodsNum);
        PlayGameSound("dialog");
    }

    // 清除所有的AddThing标签的暂时物体
    public static void ClearAddThing()
    {
        // FindGameObjectsWithTag returns only active objects and throws if the "AddThing" tag is
        // not defined; destruction happens at the end of the frame.
        GameObject[] gameObjArr = GameObject.FindGameObjectsWithTag("AddThing");
        foreach (GameObject gameObj in gameObjArr)
        {
            Destroy(gameObj);
        }
    }
    #endregion 

    #region UtilityFunc2 重写的几个公用方法 
    // 重写一个角色详情窗口方法
    public static void ShowRoleDetail(int roleID)
    {
        // Requires the "View" object; RoleDetailOC fills itself from the role ID.
        Transform bgView = GameObject.Find("View").transform;
        GameObject roleDetailPrefab = (GameObject)Resources.Load("Prefabs/RoleDetail");
        Transform roleDetailTrans = Instantiate(roleDetailPrefab.transform, bgView);
        RoleDetailOC roleDetailOC = roleDetailTrans.GetComponent<RoleDetailOC>();
        roleDetailOC.InitView(roleID);
    }
    #endregion

    #region Goods物品系统
    // 根据goodsID获取物品名称
    public static string GoodsName(int goodsID)
    {
        // Positive IDs read the JSON name, -2 and -1 return the two currency names (the same codes
        // GoodsAmount and ChangeGoods use), and 0 or any other negative ID returns an empty
        // string.
        string retString = string.Empty;
        if (goodsID > 0)
        {
            retString = FileC.instance.jsonGoodsArr[goodsID].name;
        }
        else if (goodsID == -2)
        {
            retString = "元宝";
        }
        else if (goodsID == -1)
        {
            retString = "铜币";
        }
        return retString;
    }

    // 获取该装备可用的货币类型
    public static string GoodsPriceTypeName(int goodsIds)
    {
        // "铜钱" is the default, so any priceType without a case still reports that currency.
        string retString = "铜钱";
        Goods goods = FileC.instance.jsonGoodsArr[goodsIds];
        switch (goods.priceType)
        {
            case PriceType.PriceTypeGold:
                retString = "元宝";
                break;
            case PriceType.PriceTypeMoney:
                retString = "铜钱";
                break;
        }
        return retString;
    }

    // 所有的道具的描述（除去数量为0的）
    public static List<DbGoods> GoodsAll()
    {
        // Only rows with num > 0 are returned, ordered by ids; the list stays null when no row
        // matches.
        List<DbGoods> goodsList = null;
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        SqliteDataReader sqlReader = dbAccess.SelectWhereByOrder("goods", new string[] { "num" }, new string[] { ">" }, new string[] { "0" }, new string[] { "ids" }, true);
        while (sqlReader.Read())
        {
            if (goodsList == null)
            {
                goodsList = new List<DbGoods>();
            }
            DbGoods goods = new DbGoods();
            // Columns are read by name through GetOrdinal, so the table's column order does not
            // matter here.
            goods.ids = sqlReader.GetInt32(sqlReader.GetOrdinal("ids"));
            goods.num = sqlReader.GetInt32(sqlReader.GetOrdinal("num"));
            goods.type = sqlReader.GetInt32(sqlReader.GetOrdinal("type"));
            goods.type2 = sqlReader.GetInt32(sqlReader.GetOrdinal("type2"));
            goods.type3 = sqlReader.GetInt32(sqlReader.GetOrdinal("type3"));

            goods.star = sqlReader.GetInt32(sqlReader.GetOrdinal("star"));
            goodsList.Add(goods);
        }
        dbAccess.CloseSqlConnection();
        return goodsList;

    }

    //根据道具Id获取个数
    public static int GoodsAmount(int goodsID)
    {
        int num = 0;
        // -2 reads "playergold" and -1 reads "playermoney"; any other negative ID returns 0
        // without touching the database.
        if (goodsID < 0)
        {
            if (goodsID == -2)
            {
                num = PlayerPrefs.GetInt("playergold");
            }
            else if (goodsID == -1)
            {
                num = PlayerPrefs.GetInt("playermoney");
            }
        }
        else
        {
            DbAccess dbAccess = new DbAccess(PreDbPathName());
            SqliteDataReader sqlReader = dbAccess.SelectWhereByOrder("goods", new string[] { "ids" }, new string[] { "=" }, new string[] { goodsID.ToString() }, new string[] { "ids" }, true);
            // If several rows share the ID, the last one read wins; no row leaves the count at 0.
            while (sqlReader.Read())
            {
                num = sqlReader.GetInt32(sqlReader.GetOrdinal("num"));
            }
            dbAccess.CloseSqlConnection();
        }
        return num;


    }

    //根据道具类型获取所有该类型的道具
    public static List<DbGoods> GoodsByType(GoodsType type, int type2, int type3)
    {
        List<DbGoods> retList = null;

        int goodsType = (int)type;

        DbAccess dbAccess = new DbAccess(PreDbPathName());
        // Filters on type, type2 and type3 with num > 0 and orders by star; returns null when
        // nothing matches.
        SqliteDataReader sqlReader = dbAccess.SelectWhereByOrder("goods", new string[] { "type", "type2", "type3", "num" }, new string[] { "=", "=", "=", ">" }, new string[] { goodsType.ToString(), type2.ToString(), type3.ToString(), "0" }, new string[] { "star" }, false);
        while (sqlReader.Read())
        {
            if (retList == null)
            {
                retList = new List<DbGoods>();
            }
            DbGoods goods = new DbGoods();
            goods.ids = sqlReader.GetInt32(sqlReader.GetOrdinal("ids"));
            goods.num = sqlReader.GetInt32(sqlReader.GetOrdinal("num"));
            goods.type = sqlReader.GetInt32(sqlReader.GetOrdinal("type"));
            goods.type2 = sqlReader.GetInt32(sqlReader.GetOrdinal("type2"));
            goods.type3 = sqlReader.GetInt32(sqlReader.GetOrdinal("type3"));

            goods.star = sqlReader.GetInt32(sqlReader.GetOrdinal("star"));
            retList.Add(goods);
        }
        dbAccess.CloseSqlConnection();

        return retList;
    }

    public static List<DbGoods> GoodsByType(GoodsType type, int type2)
    {
        List<DbGoods> retList = null;

        int goodsType = (int)type;

        DbAccess dbAccess = new DbAccess(PreDbPathName());
        // Same as the three-filter overload, but without the type3 condition.
        SqliteDataReader sqlReader = dbAccess.SelectWhereByOrder("goods", new string[] { "type", "type2", "num" }, new string[] { "=", "=", ">" }, new string[] { goodsType.ToString(), type2.ToString(), "0" }, new string[] { "star" }, false);
        while (sqlReader.Read())
        {
            if (retList == null)
            {
                retList = new List<DbGoods>();
            }
            DbGoods goods = new DbGoods();
            goods.ids = sqlReader.GetInt32(sqlReader.GetOrdinal("ids"));
            goods.num = sqlReader.GetInt32(sqlReader.GetOrdinal("num"));
            goods.type = sqlReader.GetInt32(sqlReader.GetOrdinal("type"));
            goods.type2 = sqlReader.GetInt32(sqlReader.GetOrdinal("type2"));
            goods.type3 = sqlReader.GetInt32(sqlReader.GetOrdinal("type3"));

            goods.star = sqlReader.GetInt32(sqlReader.GetOrdinal("star"));
            retList.Add(goods);
        }
        dbAccess.CloseSqlConnection();

        return retList;
    }



    //根据装备类型获取所有该类型的道具
    public static List<DbGoods> GoodsByType(GoodsType type)
    {
        List<DbGoods> retList = null;

        int goodsType = (int)type;

        DbAccess dbAccess = new DbAccess(PreDbPathName());
        // Filters on type alone with num > 0, ordered by star; returns null when empty.
        SqliteDataReader sqlReader = dbAccess.SelectWhereByOrder("goods", new string[] { "type", "num" }, new string[] { "=", ">" }, new string[] { goodsType.ToString(), "0" }, new string[] { "star" }, false);
        while (sqlReader.Read())
        {
            if (retList == null)
            {
                retList = new List<DbGoods>();
            }
            DbGoods goods = new DbGoods();
            goods.ids = sqlReader.GetInt32(sqlReader.GetOrdinal("ids"));
            goods.num = sqlReader.GetInt32(sqlReader.GetOrdinal("num"));
            goods.type = sqlReader.GetInt32(sqlReader.GetOrdinal("type"));
            goods.type2 = sqlReader.GetInt32(sqlReader.GetOrdinal("type2"));
            goods.type3 = sqlReader.GetInt32(sqlReader.GetOrdinal("type3"));

            goods.star = sqlReader.GetInt32(sqlReader.GetOrdinal("star"));
            retList.Add(goods);
        }
        dbAccess.CloseSqlConnection();

        return retList;
    }

    //根据类型和星级获取道具
    public static List<DbGoods> GoodsByStar(GoodsType type, int star)
    {
        List<DbGoods> retList = null;

        int goodsType = (int)type;

        DbAccess dbAccess = new DbAccess(PreDbPathName());
        // Filters on type and exact star with num > 0; ordering by star has no effect within a
        // single star.
        SqliteDataReader sqlReader = dbAccess.SelectWhereByOrder("goods", new string[] { "type", "star", "num" }, new string[] { "=", "=", ">" }, new string[] { goodsType.ToString(), star.ToString(), "0" }, new string[] { "star" }, false);
        while (sqlReader.Read())
        {
            if (retList == null)
            {
                retList = new List<DbGoods>();
            }
            DbGoods goods = new DbGoods();
            goods.ids = sqlReader.GetInt32(sqlReader.GetOrdinal("ids"));
            goods.num = sqlReader.GetInt32(sqlReader.GetOrdinal("num"));
            goods.type = sqlReader.GetInt32(sqlReader.GetOrdinal("type"));
            goods.type2 = sqlReader.GetInt32(sqlReader.GetOrdinal("type2"));
            goods.type3 = sqlReader.GetInt32(sqlReader.GetOrdinal("type3"));

            goods.star = sqlReader.GetInt32(sqlReader.GetOrdinal("star"));
            retList.Add(goods);
        }
        dbAccess.CloseSqlConnection();

        return retList;
    }

    /*
          * 获取该物品的属性加成信息
          * 
          战斗属性：气血、伤害、防御
         身体属性：身法、命中、毒性
         其他属性：幸运、吸血、反击
    
          * 
          */
    public static string GoodsProp(int goodsIds)
    {
        // Equipment lists only non-zero stats in a fixed order; when attack is 0 the text starts
        // with a space. Books give an empty string, and utility goods with type2 1 reuse the
        // attack field as the constitution bonus.
        string retString = string.Empty;
        Goods goods = FileC.instance.jsonGoodsArr[goodsIds];
        if (goods.type == GoodsType.GoodsTypeEquip)
        {
            retString = (goods.attack == 0 ? string.Empty : "伤害：" + goods.attack) + (goods.defend == 0 ? string.Empty : " 防御：" + goods.defend) + (goods.avoid == 0 ? string.Empty : " 身法：" + goods.avoid) + (goods.hitOk == 0 ? string.Empty : " 命中：" + goods.hitOk) + (goods.drugOut == 0 ? string.Empty : " 御毒：" + goods.drugOut) + (goods.useDrug == 0 ? string.Empty : " 带毒：" + goods.useDrug) + (goods.luck == 0 ? string.Empty : " 幸运：" + goods.luck) + (goods.blood == 0 ? string.Empty : " 吸血：" + goods.blood) + (goods.rebound == 0 ? string.Empty : " 反伤：" + goods.rebound);
        }
        else if(goods.type == GoodsType.GoodsTypeBook)
        {
        }
        else if (goods.type == GoodsType.GoodsTypeUtility)
        {
            if (goods.type2 == 1)
            {
                retString = "体质+" + goods.attack;
            }
        }
        return retString;
    }

    // 计算该物品的出售价格
    public static int GoodsSellPrice(int goodsIds)
    {
        // Equipment sells for (star + 1) × Equip_perStar_price; other goods sell for half their
        // price with integer division, e.g. price 15 sells for 7.
        int retNum = 0;
        Goods goods = FileC.instance.jsonGoodsArr[goodsIds];
        if (goods.type == GoodsType.GoodsTypeEquip)
        {
            retNum = (goods.star + 1) * WORDS.Equip_perStar_price;
        }
        else
        {
            retNum = goods.price / 2;
        }
        return retNum;
    }

    // 计算该物品的购买价格
    public static int GoodsBuyPrice(int goodsIds)
    {
        // Equipment costs twice its sell price; other goods cost their full price, so their sell
        // price is half of this, rounded down.
        int retNum = 0;
        Goods goods = FileC.instance.jsonGoodsArr[goodsIds];
        if (goods.type == GoodsType.GoodsTypeEquip)
        {
            retNum = (goods.star + 1) * WORDS.Equip_perStar_price * 2;
        }
        else
        {
            retNum = goods.price;
        }
        return retNum;
    }


    //系统直接使用道具（金钱、武学点）
    public static void ChangePointGoods(PointGoodsType pointGoodsType, int GoodsNum)
    {
        // The enum picks which pref to change; the sum is written without clamping, so a negative
        // change can make the balance negative, and the result is saved at once.
        string playerPreString = string.Empty;
        switch (pointGoodsType)
        {
            case PointGoodsType.PointGoodsGold:
                playerPreString = "playergold";
                break;
            case PointGoodsType.PointGoodsMoney:
                playerPreString = "playermoney";
                break;
            case PointGoodsType.PointGoodsWXD:
                playerPreString = "playerWXD";
                break;
        }
        int oldValue = PlayerPrefs.GetInt(playerPreString);
        PlayerPrefs.SetInt(playerPreString, oldValue + GoodsNum);
        PlayerPrefs.Save();
    }

    // 改变人物的物品（带value为负数)
    public static bool ChangeGoods(int goodsID, int changeNum)
    {
        // IDs -2, -1 and -3 change prefs through ChangePointGoods and always return true, even
        // when the balance drops below zero; any other negative ID does nothing and also returns
        // true.
        bool retBool = true;
        // 判断是否是特殊物品（金钱、武学点）
        if (goodsID < 0)
        {
            if (goodsID == -2)
            {
                ChangePointGoods(PointGoodsType.PointGoodsGold, changeNum);
            }
            else if (goodsID == -1)
            {
                ChangePointGoods(PointGoodsType.PointGoodsMoney, changeNum);
            }
            else if (goodsID == -3)
            {
                ChangePointGoods(PointGoodsType.PointGoodsWXD, changeNum);
            }
            return retBool;
        }
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        int newValue = 0;
        // Looks up the whole row for this goods ID; Read returning true means the player already
        // has a record for it.
        SqliteDataReader sqlReader = dbAccess.SelectWhere("goods", null, new string[] { "ids" }, new string[] { "=" }, new string[] { goodsID.ToString() });
        if (sqlReader.Read())
        {
            Debug.Log("已经拥有！");
            // An update is written only when the result stays at 0 or above; otherwise the row is
            // unchanged and false is returned. E.g. owning 3, a change of -5 fails, while -3
            // leaves a row with num 0, which the list queries then filter out through num > 0.
            newValue = sqlReader.GetInt32(sqlReader.GetOrdinal("num")) + changeNum;

            // 仍然有数量（不小于0）
            if (newValue >= 0)
            {
                dbAccess.UpdateInto("goods", new string[] { "num" }, new string[] { newValue.ToString() }, "ids", goodsID.ToString());
            }
            else
            {
                retBool = false;
            }
        }
        else // 没有该物品,新增
        {
            Debug.Log("xinzeng！");
            // A new row needs a valid entry in jsonGoodsArr. The insert is positional (ids, num,
            // type, type2, type3, star) and must match the table's column order; a zero change
            // still inserts a row with num 0, and a negative change returns false.
            Goods targetGoods = FileC.instance.jsonGoodsArr[goodsID];
            int type = (int)targetGoods.type;
            if (changeNum >= 0)
            {
                dbAccess.InsertInto("goods", new string[] { goodsID.ToString(), changeNum.ToString(), type.ToString(), targetGoods.type2.ToString(), targetGoods.type3.ToString(), targetGoods.star.ToString() });
            }
            else
            {
                retBool = false;
            }
        }
        dbAccess.CloseSqlConnection();
        return retBool;
    }

    //改变某星级装备武器的数量为0
    public static void ChangeEquipToZero(int star)
    {
        // Uses 0 as the type value in the filter and sets num to 0 for every row of that type and
        // star; the rows themselves remain.
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        int equipType = 0;
        dbAccess.UpdateWhere("goods", new string[] { "num" }, new string[] { "0" }, new string[] { "type", "star" }, new string[] { "=", "=" }, new string[] { equipType.ToString(), star.ToString() });
        dbAccess.CloseSqlConnection();
    }
    #endregion 

    #region Role人物系统

    // 人物特有的属性
    public static string RoleProp(int roleID, int level)
    {
        string retString = string.Empty;
        Role role = FileC.instance.jsonRoleArr[roleID];
        // Only hp, mp, attack and defend grow with level through FriendUpAddProp; e.g. level 10
        // adds 400 hp, 50 mp, 50 attack and 30 defend. The remaining stats are shown from the JSON
        // role as they are, on a second line.
        retString += "气血:" + (role.hp + level * FriendUpAddProp("hp")).ToString() + "  ";
        retString += "内力:" + (role.mp + level * FriendUpAddProp("mp")).ToString() + "  ";
        retString += ("伤害:" + (role.attack + level * FriendUpAddProp("attack")).ToString() + "  ");	
        retString += "防御:" + (role.defend + level * FriendUpAddProp("defend")).ToString() + "  ";
        retString += "\n";
        retString += "身法:" + role.avoid.ToString() + "  ";
        retString += "命中:" + role.hitOk.ToString() + "  ";
        retString += "用毒:" + role.useDrug.ToString() + "  ";
        retString += "御毒:" + role.drugOut.ToString() + "  ";
        retString += "运气:" + role.luck.ToString() + "  ";
        retString += "吸血:" + role.blood.ToString() + "  ";
        retString += "反击:" + role.rebound.ToString() + "  ";
        return retString;
    }

    // 人物亲昵度的表达方式（通过角色信息和亲昵等级）
    public static string FriendRelativeString(int friendID, int level)
    {
        string retString = string.Empty;
        int sex = FileC.instance.jsonRoleArr[friendID].sex;
        int playerSex = PlayerPrefs.GetInt("playersex");

        // The relative entry is chosen by level / 10, e.g. level 35 uses index 3.
        Relative relative = FileC.instance.jsonRelativeArr[FriendRelativeLevel(level)];

        // For a same-sex companion the man or woman form is chosen by the player's sex; otherwise
        // the womanSex or manSex form is used.
        if (playerSex == 0)
        {
            retString = (sex == playerSex) ? relative.man : relative.womanSex;
        }
        else
        {
            retString = (sex == playerSex) ? relative.woman : relative.manSex;
        }
        return retString;
    }

    // 人物亲昵度的等级（通过亲昵等级）
    public static int FriendRelativeLevel(int level)
    {
        // Integer division, so levels 0–9 share tier 0.
        return level / 10;
    }

    // 人物提升的show属性和生存、战斗属性相差值
    public static int FriendUpAddProp(string propString)
    {
        // Unknown keys return 0, so a misspelled key adds no growth.
        int retNum = 0;
        switch (propString)
        {
            case "hp":
                retNum = 40;
                break;
            case "mp":
                retNum = 5;
                break;
            case "attack":
                retNum = 5;
                break;
            case "defend":
                retNum = 3;
                break;
        }
        return retNum;
    }
    // 人物级别每次升级增加的经验
    public static int FriendUpLevelExp(int preLevel)
    {
        // (2x − 1) × 5; level 1 gives 5 and level 10 gives 95.
        return (2 * preLevel - 1) * 5;
    }

    // 人物升级
    public static void FriendUpLevel(int friendID, int oldLevel)
    {
        // The row is updated only when oldLevel is above 0; the new level is computed from the
        // argument rather than read from the database, and the connection is still opened and
        // closed when nothing is written.
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        int newLevel = oldLevel + 1;
        if (oldLevel > 0)
        {
            dbAccess.UpdateWhere("friend", new string[] { "level" }, new string[] { newLevel.ToString() }, new string[] { "ids" }, new string[] { "=" }, new string[] { friendID.ToString() });
        }
        dbAccess.CloseSqlConnection();
    }

    //根据人物Id与等级获取可进入战斗的技能数字数组
    public static int[] FriendSkillList(int friendID)
    {
        List<int> retList = new List<int>();
        Role role = FileC.instance.jsonRoleArr[friendID];
        // The role's skill list must hold at least one ID, because the first entry is always added
        // without a level check.
        int[] skillList = StringToIntArray(role.skillList);
        int level = FriendLevel(friendID);
        // The companion's level is read once, but FriendState opens a new connection for each
        // locked skill checked in the loop.
        retList.Add(skillList[0]);
        for (int i = 1; i < skillList.Length; i++)
        {
            // Skill i is unlocked from level 5*i on. Example with level 12: skills 1 and 2 are
            // added. Locked skills are still added when the companion's state is 10.
            int addNum = level / (WORDS.Friend_upSkill_Levels * i);
            if (addNum > 0)
            {
                retList.Add(skillList[i]);
            }
            else if (FriendState(friendID) == WORDS.Friend_State_Great)
            {

                retList.Add(skillList[i]);
            }
        }
        return retList.ToArray();
    }

    // 根据人物Id和技能Id获取人物掌握技能的级别（亲昵等级每5级提升一级，技能在列表中越靠后级别越低，最高9级）
    public static int FriendSkillLevel(int friendID, int skillID)
    {
        //拳脚武功
        if (skillID == 39)
        {
            // This skill ID returns a fixed level of 1 before any database or JSON lookup.
            return 1;
        }

        int retNum = 0;
        int level = FriendLevel(friendID);
        Role role = FileC.instance.jsonRoleArr[friendID];
        int[] skillList = StringToIntArray(role.skillList); ;
        // If skillID is not in the role's list, the index stays 0 and the skill gets the level of
        // the first slot.
        int indexInSkill = 0;
        for (int k = 0; k < skillList.Length; k++)
        {
            if (skillID == skillList[k])
            {
                indexInSkill = k;
                break;
            }
        }
        // The level is level / Friend_upSkill_Levels − index + 1, capped at Top_skill_level. With
        // divisor d and companion level 2d, the skill at index 1 gets level 2. There is no lower
        // bound, so later entries can come out as 0 or negative.
        retNum = level / WORDS.Friend_upSkill_Levels - indexInSkill + 1;
        if (retNum > WORDS.Top_skill_level)
        {
            retNum = WORDS.Top_skill_level;//技能等级最高为9级
        }
        return retNum;
    }

    // 根据人物信息获取该人物亲昵等级
    public static int FriendLevel(int roleID)
    {
        // Returns 0 when the role has no friend row; with several rows the last one wins.
        int value = 0;
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        SqliteDataReader sqlReader = dbAccess.SelectWhere("friend", new string[] { "level" }, new string[] { "ids" }, new string[] { "=" }, new string[] { roleID.ToString() });
        while (sqlReader.Read())
        {
            value = sqlReader.GetInt32(sqlReader.GetOrdinal("level"));
            Debug.Log("friendsLevel:" + value);
        }
        dbAccess.CloseSqlConnection();
        return value;
    }

    // 根据人物信息获取该人物亲昵（友好：5看到，亲近：10跟随）状态
    public static int FriendState(int roleID)
    {
        // Same lookup as FriendLevel but for the state column; 0 when there is no row.
        int value = 0;
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        SqliteDataReader sqlReader = dbAccess.SelectWhere("friend", new string[] { "state" }, new string[] { "ids" }, new string[] { "=" }, new string[] { roleID.ToString() });
        while (sqlReader.Read())
        {
            value = sqlReader.GetInt32(sqlReader.GetOrdinal("state"));
            Debug.Log("friendsLevel:" + value);
        }
        dbAccess.CloseSqlConnection();
        return value;
    }

    // 改变指定人物的状态
    public static void FriendStateChange(int roleID, int newState)
    {
        // The level check also rejects roles with no friend row, since FriendLevel returns 0 for
        // them.
        if (UtilityFunc.FriendLevel(roleID) <= 0)
        {
            Debug.Log("人物改变状态错误");
            return;
        }
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        dbAccess.UpdateWhere("friend", new string[] { "state" }, new string[] { newState.ToString() }, new string[] { "ids" }, new string[] { "=" }, new string[] { roleID.ToString() });
        dbAccess.CloseSqlConnection();
    }

    // 增加人物
    public static void AddFriend(int roleID)
    {
        // The values are positional and must line up with the friend table's column order; no
        // existing-row check is made before inserting.
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        dbAccess.InsertInto("friend", new string[] { roleID.ToString(), 1.ToString(), 0.ToString(), 0.ToString() });
        dbAccess.CloseSqlConnection();
    }

    // 将角色放入team中
    public static void PutRoleToTeam(int roleID, int teamPoint)
    {
        // Role -1 stores its slot in the "playerteampoint" pref instead of the database; every
        // other role updates its friend row's teamPoint.
        if (roleID == -1)
        {
            PlayerPrefs.SetInt("playerteampoint", teamPoint);
            Debug.Log("teamPoint:" + teamPoint + " real:" + PlayerPrefs.GetInt("playerteampoint"));
        }
        else
        {
            DbAccess dbAccess = new DbAccess(PreDbPathName());
            Debug.Log("Put db:" + PreDbPathName() + " roleID:" + roleID + " stand:" + teamPoint);

            // teamPoint 0 is treated as "not in team" by FriendsNotInTeam, and values above 0 by
            // FriendsInTeam.
            dbAccess.UpdateInto("friend", new string[] { "teamPoint" }, new string[] { teamPoint.ToString() }, "ids", roleID.ToString());
            dbAccess.CloseSqlConnection();
        }

    }
    public static int[] FriendsNotInTeam()
    {
        // Returns null rather than an empty array when every friend row has a non-zero teamPoint;
        // rows of any level are included.
        int[] retValue = null;
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        SqliteDataReader sqlReader = dbAccess.SelectWhere("friend", new string[] { "ids" }, new string[] { "teamPoint" }, new string[] { "=" }, new string[] { "0" });

        List<int> idList = new List<int>();
        while (sqlReader.Read())
        {
            idList.Add(sqlReader.GetInt32(sqlReader.GetOrdinal("ids")));
        }
        if (idList.Count != 0)
        {
            retValue = idList.ToArray();
        }
        dbAccess.CloseSqlConnection();

        return retValue;
    }
    // 根据人物性别获取目前拥有人物
    public static List<DbFriend> FriendsBySex(int sex)
    {
        // Only rows with level > 0 are read, then filtered by the sex stored in the JSON role
        // data; the list is null when none match.
        List<DbFriend> returnFriends = null;
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        SqliteDataReader sqlReader = dbAccess.SelectWhere("friend", null, new string[] { "level" }, new string[] { ">" }, new string[] { "0" });
        while (sqlReader.Read())
        {
            int tmpID = sqlReader.GetInt32(sqlReader.GetOrdinal("ids"));
            Role tmpRole = FileC.instance.jsonRoleArr[tmpID];
            if (tmpRole.sex == sex)
            {
                if (returnFriends == null)
                {
                    returnFriends = new List<DbFriend>();
                }
                DbFriend friend = new DbFriend();

                friend.ids = tmpID;
                friend.teamPoint = sqlReader.GetInt32(sqlReader.GetOrdinal("teamPoint"));
                friend.level = sqlReader.GetInt32(sqlReader.GetOrdinal("level"));
                friend.state = sqlReader.GetInt32(sqlReader.GetOrdinal("state"));

                returnFriends.Add(friend);
            }
        }
        dbAccess.CloseSqlConnection();
        return returnFriends;
    }

    // 所有的人物
    public static List<DbFriend> FriendsAll()
    {
        List<DbFriend> returnFriends = null;
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        // All friend rows with level > 0, in the database's order; null when there are none.
        SqliteDataReader sqlReader = dbAccess.SelectWhere("friend", null, new string[] { "level" }, new string[] { ">" }, new string[] { "0" });
        while (sqlReader.Read())
        {
            if (returnFriends == null)
            {
                returnFriends = new List<DbFriend>();
            }
            DbFriend friend = new DbFriend();

            friend.ids = sqlReader.GetInt32(sqlReader.GetOrdinal("ids"));
            friend.teamPoint = sqlReader.GetInt32(sqlReader.GetOrdinal("teamPoint"));
            friend.level = sqlReader.GetInt32(sqlReader.GetOrdinal("level"));
            friend.state = sqlReader.GetInt32(sqlReader.GetOrdinal("state"));

            returnFriends.Add(friend);
        }
        dbAccess.CloseSqlConnection();
        return returnFriends;
    }

    // 当前team位置的所有人物
    public static List<DbFriend> FriendsInTeam()
    {
        List<DbFriend> returnFriends = null;
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        // Selects rows with teamPoint > 0; the player's own slot lives in a pref and is never part
        // of this list.
        SqliteDataReader sqlReader = dbAccess.SelectWhere("friend", null, new string[] { "teamPoint" }, new string[] { ">" }, new string[] { "0" });
        while (sqlReader.Read())
        {
            if (returnFriends == null)
            {
                returnFriends = new List<DbFriend>();
            }
            DbFriend friend = new DbFriend();

            friend.ids = sqlReader.GetInt32(sqlReader.GetOrdinal("ids"));
            friend.teamPoint = sqlReader.GetInt32(sqlReader.GetOrdinal("teamPoint"));
            friend.level = sqlReader.GetInt32(sqlReader.GetOrdinal("level"));
            friend.state = sqlReader.GetInt32(sqlReader.GetOrdinal("state"));

            returnFriends.Add(friend);
        }
        dbAccess.CloseSqlConnection();
        return returnFriends;
    }

    #endregion

    #region Place地方系统

    // 看地方的等级（级别越高，提升的等级越高）
    public static int PlaceLevel(int placeId)
    {
        // Returns 0 for a place with no row; with several rows the last one wins.
        int value = 0;

        DbAccess dbAccess = new DbAccess(PreDbPathName());

        SqliteDataReader sqlReader = dbAccess.SelectWhere("place", null, new string[] { "ids" }, new string[] { "=" }, new string[] { placeId.ToString() });
        while (sqlReader.Read())
        {
            value = sqlReader.GetInt32(sqlReader.GetOrdinal("level"));
        }
        dbAccess.CloseSqlConnection();

        return value;
    }

    // 提高指定地图等级
    public static bool PlaceLevelAdd(int placeID)
    {
        // An existing row's level goes up by one; a missing row is inserted positionally as (ids,
        // level) with level 1.
        bool retBool = true;
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        int newValue = 0;
        SqliteDataReader sqlReader = dbAccess.SelectWhere("place", null, new string[] { "ids" }, new string[] { "=" }, new string[] { placeID.ToString() });
        if (sqlReader.Read())
        {
            Debug.Log("已经拥有！");
            newValue = sqlReader.GetInt32(sqlReader.GetOrdinal("level")) + 1;

            if (newValue >= 0)
            {
                dbAccess.UpdateInto("place", new string[] { "level" }, new string[] { newValue.ToString() }, "ids", placeID.ToString());
            }
            else
            {
                retBool = false;
            }
        }
        else
        {
            Debug.Log("xinzeng！");
            newValue = 1;

            if (newValue >= 0)
            {
                dbAccess.InsertInto("place", new string[] { placeID.ToString(), newValue.ToString() });
            }
            else
            {
                retBool = false;
            }
        }
        dbAccess.CloseSqlConnection();
        return retBool;
    }

    #endregion 

    #region Skill 技能系统 武功技能系统

    // 根据技能Id获取玩家自己掌握技能的级别
    public static int PlayerSkillLevel(int skillID)
    {
        // Returns 0 for a skill the player has not learned; otherwise the stored level.
        int retNum = 0;
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        SqliteDataReader sqlReader = dbAccess.SelectWhere("skill", null, new string[] { "ids" }, new string[] { "=" }, new string[] { skillID.ToString() });
        while (sqlReader.Read())
        {
            retNum = sqlReader.GetInt32(sqlReader.GetOrdinal("level"));
        }
        dbAccess.CloseSqlConnection();
        return retNum;
    }
    // 根据敌方人物Id和技能Id获取敌人掌握技能的级别
    public static int EnemySkillLevel(int enemyID, int skillID)
    {
        // Enemy skill level is role level / 9 + 1, capped at 10: levels 0–8 give 1, level 20 gives
        // 3, and 81 or above gives 10.
        int retNum = 0;
        // 用最高级作为武功上限
        int mostSkillLevel = 10;
        // 每多少人物级别提升一级武功
        int mostRoleLevel = 9;

        Role enemyRole = FileC.instance.jsonRoleArr[enemyID];
        retNum = enemyRole.level / mostRoleLevel + 1;
        if (retNum > mostSkillLevel)
        {
            retNum = mostSkillLevel;
        }
        return retNum;
    }



    // 根据技能类型获取该技能类型的技能表
    public static List<DbSkill> SkillByType(SkillType type)
    {
        // Rows of one skill type ordered by star; null when none exist.
        List<DbSkill> retList = null;
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        int skillType = (int)type;
        SqliteDataReader sqlReader = dbAccess.SelectWhereByOrder("skill", new string[] { "type" }, new string[] { "=" }, new string[] { skillType.ToString() }, new string[] { "star" }, false);
        while (sqlReader.Read())
        {
            if (retList == null)
            {
                retList = new List<DbSkill>();
            }
            DbSkill skill = new DbSkill();
            skill.ids = sqlReader.GetInt32(sqlReader.GetOrdinal("ids"));
            skill.level = sqlReader.GetInt32(sqlReader.GetOrdinal("level"));
            skill.type = sqlReader.GetInt32(sqlReader.GetOrdinal("type"));
            skill.type2 = sqlReader.GetInt32(sqlReader.GetOrdinal("type2"));
            skill.star = sqlReader.GetInt32(sqlReader.GetOrdinal("star"));
            retList.Add(skill);
        }
        dbAccess.CloseSqlConnection();
        return retList;
    }

    // 提升技能等级（未学会则新增）
    public static void UpSkillLevel(int SkillID)
    {
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        SqliteDataReader sqlReader = dbAccess.SelectWhere("skill", null, new string[] { "ids" }, new string[] { "=" }, new string[] { SkillID.ToString() });
        // The JSON skill is fetched before branching so it is available for both the insert and
        // the heart-type check after the connection closes.
        Skill skill = FileC.instance.jsonSkillArr[SkillID];
        if (sqlReader.Read())
        {
            // An existing skill's level goes up by one with no cap here.
            int newLevel = sqlReader.GetInt32(sqlReader.GetOrdinal("level")) + 1;

            dbAccess.UpdateWhere("skill", new string[] { "level" }, new string[] { newLevel.ToString() }, new string[] { "ids" }, new string[] { "=" }, new string[] { SkillID.ToString() });
        }
        else
        {
            int type = (int)skill.type;
            int type2 = (int)skill.type2;
            // A newly learned skill is inserted positionally with level 1 and a trailing 0,
            // following the skill table's column order.
            dbAccess.InsertInto("skill", new string[] { SkillID.ToString(), 1.ToString(), type.ToString(), type2.ToString(), skill.star.ToString(), 0.ToString() });
        }

        dbAccess.CloseSqlConnection();
        //由于修改了内功技能，需重新计算数据
        if (skill.type == SkillType.SkillTypeHeart)
        {
            // FightDataRefresh opens its own connections through SkillList and PlayerSkillLevel,
            // so it runs only after this connection is closed and sees the new level.
            FightDataRefresh();
        }
    }

    // 获取所有可启用的技能(类型不为2,且未启用)
    public static List<DbSkill> SkillCanUse()
    {
        List<DbSkill> retList = null;
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        // Selects rows whose type differs from 2 and whose use flag is 0, ordered by star; null
        // when none.
        int skillType = 2;
        SqliteDataReader sqlReader = dbAccess.SelectWhereByOrder("skill", new string[] { "type", "use" }, new string[] { "!=", "=" }, new string[] { skillType.ToString(), "0" }, new string[] { "star" }, false);
        while (sqlReader.Read())
        {
            if (retList == null)
            {
                retList = new List<DbSkill>();
            }
            DbSkill skill = new DbSkill();
            skill.ids = sqlReader.GetInt32(sqlReader.GetOrdinal("ids"));
            skill.level = sqlReader.GetInt32(sqlReader.GetOrdinal("level"));
            skill.type = sqlReader.GetInt32(sqlReader.GetOrdinal("type"));
            skill.type2 = sqlReader.GetInt32(sqlReader.GetOrdinal("type2"));

            skill.star = sqlReader.GetInt32(sqlReader.GetOrdinal("star"));
            retList.Add(skill);
        }
        dbAccess.CloseSqlConnection();
        return retList;
    }

    // 获取用户已经启用的技能
    public static int[] SkillUsing()
    {
        int[] retArr = null;
        List<int> tmpList = null;
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        // Selects rows whose use flag is 1; returns null rather than an empty array when none are
        // enabled.
        SqliteDataReader sqlReader = dbAccess.SelectWhereByOrder("skill", new string[] { "use" }, new string[] { "=" }, new string[] { "1" }, new string[] { "star" }, false);
        while (sqlReader.Read())
        {
            if (tmpList == null)
            {
                tmpList = new List<int>();
            }

            int skillID = sqlReader.GetInt32(sqlReader.GetOrdinal("ids"));
            tmpList.Add(skillID);
        }
        if (tmpList != null)
        {
            retArr = tmpList.ToArray();
        }
        dbAccess.CloseSqlConnection();
        return retArr;
    }

    // 使用技能-更改武功状态(oldSkillID是原来启用的技能Id，小于0表示没有；useSkillID是想要启用的武功的id）
    public static void UseSkill(int oldSkillID, int useSkillID)
    {

        DbAccess dbAccess = new DbAccess(PreDbPathName());
        // A negative oldSkillID skips the clearing step; the new skill is then marked in use
        // without checking that its row exists.
        if (oldSkillID >= 0)
        {
            dbAccess.UpdateInto("skill", new string[] { "use" }, new string[] { "0" }, "ids", oldSkillID.ToString());
        }
        dbAccess.UpdateInto("skill", new string[] { "use" }, new string[] { "1" }, "ids", useSkillID.ToString());
        dbAccess.CloseSqlConnection();
    }
    // 获取玩家已经学会的所有技能ID数组
    public static int[] SkillList()
    {
        // Every learned skill ID in table order; null when the table is empty, which
        // FightDataRefresh checks.
        int[] retArr = null;
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        SqliteDataReader sqlReader = dbAccess.ReadFullTable("skill");
        List<int> tmpList = null;
        while (sqlReader.Read())
        {
            if (tmpList == null)
            {
                tmpList = new List<int>();
            }

            int skillID = sqlReader.GetInt32(sqlReader.GetOrdinal("ids"));
            tmpList.Add(skillID);
        }
        if (tmpList != null)
        {
            retArr = tmpList.ToArray();
        }
        dbAccess.CloseSqlConnection();
        return retArr;
    }
    #endregion

    #region Place 地图系统

    // 获取指定地图的记录
    public static List<DbPlace> PlaceMap(int placeID)
    {
        // All rows for this place ID as DbPlace objects; null when the place has no row.
        List<DbPlace> retList = null;
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        SqliteDataReader sqlReader = dbAccess.SelectWhere("place", null, new string[] { "ids" }, new string[] { "=" }, new string[] { placeID.ToString() });
        while (sqlReader.Read())
        {
            if (retList == null)
            {
                retList = new List<DbPlace>();
            }
            DbPlace place = new DbPlace();
            place.ids = sqlReader.GetInt32(sqlReader.GetOrdinal("ids"));
            place.level = sqlReader.GetInt32(sqlReader.GetOrdinal("level"));
            retList.Add(place);
        }
        dbAccess.CloseSqlConnection();
        return retList;
    }

    #endregion

    #region Fight 战斗系统
    /**
	 * 获取玩家战斗胜利过的对手
	 */
    public static List<DbFight> FightOneVOneWinRoleList()
    {
        // Opponents with at least one recorded win; null when there are none.
        List<DbFight> returnFight = null;
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        SqliteDataReader sqlReader = dbAccess.SelectWhere("fight", null, new string[] { "win" }, new string[] { ">" }, new string[] { "0" });
        while (sqlReader.Read())
        {
            if (returnFight == null)
            {
                returnFight = new List<DbFight>();
            }
            DbFight fight = new DbFight();
            fight.ids = sqlReader.GetInt32(sqlReader.GetOrdinal("ids"));
            fight.gentle = sqlReader.GetInt32(sqlReader.GetOrdinal("gentle"));
            fight.lose = sqlReader.GetInt32(sqlReader.GetOrdinal("lose"));
            fight.win = sqlReader.GetInt32(sqlReader.GetOrdinal("win"));

            returnFight.Add(fight);
        }
        dbAccess.CloseSqlConnection();
        return returnFight;
    }
    /*
	 * 更新玩家胜利值
	 */
    public static void FightOneVOneResult(int enemyIds, int gentleRound, bool win)
    {
        Debug.Log("enemyIDs:" + enemyIds);
        // The alias ID is folded into ID_role_dugushuai so both share one record;
        // FightWinGentleRound and FightWinRound1V1 do not apply this mapping, so callers must pass
        // the mapped ID.
        if (enemyIds == WORDS.ID_role_dugushuai2)
        {
            enemyIds = WORDS.ID_role_dugushuai;
        }
        Debug.Log("enemyIDshehe:" + enemyIds);
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        SqliteDataReader sqlReader = dbAccess.SelectWhere("fight", null, new string[] { "ids" }, new string[] { "=" }, new string[] { enemyIds.ToString() });
        if (sqlReader.Read())
        {
            int oldGentle = sqlReader.GetInt32(sqlReader.GetOrdinal("gentle"));

            int oldLose = sqlReader.GetInt32(sqlReader.GetOrdinal("lose"));
            int oldWin = sqlReader.GetInt32(sqlReader.GetOrdinal("win"));

            // The stored gentle value keeps the larger round count; e.g. stored 3 and new 5 gives
            // 5.
            int ngentle = gentleRound <= oldGentle ? oldGentle : gentleRound;

            int nlose = !win ? oldLose + 1 : oldLose;
            int nwin = !win ? oldWin : oldWin + 1;
            // 仅胜利时更新记录
            if (win)
            {
                dbAccess.UpdateWhere("fight", new string[] { "gentle", "lose", "win" }, new string[] { ngentle.ToString(), nlose.ToString(), nwin.ToString() }, new string[] { "ids" }, new string[] { "=" }, new string[] { enemyIds.ToString() });
            }
        }
        else
        {
            // The first result against an enemy always inserts a row, win or loss; the values are
            // positional in the fight table's column order.
            int nlose = !win ? 0 : 1;
            int nwin = win ? 0 : 1;
            dbAccess.InsertInto("fight", new string[] { enemyIds.ToString(), gentleRound.ToString(), nwin.ToString(), nlose.ToString() });
        }
        dbAccess.CloseSqlConnection();
    }

    /// <summary>
    /// 获取玩家在指定敌方id战斗中最高回合级别（一次战斗两个人全部换人算一个回合)
    /// </summary>
    /// <returns>The win gentle round.</returns>
    /// <param name="enemyIds">Enemy identifier.</param>
    public static int FightWinGentleRound(int enemyIds)
    {
        // Returns 0 when there is no record for this enemy ID.
        int retNum = 0;
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        SqliteDataReader sqlReader = dbAccess.SelectWhere("fight", null, new string[] { "ids" }, new string[] { "=" }, new string[] { enemyIds.ToString() });
        if (sqlReader.Read())
        {
            retNum = sqlReader.GetInt32(sqlReader.GetOrdinal("gentle"));
        }
        dbAccess.CloseSqlConnection();

        return retNum;
    }

    /*
	 * （已知某敌人的ID，获取玩家在指定敌方id战斗中胜利的次数）
	 */
    public static int FightWinRound1V1(int enemyIds)
    {
        // Returns the stored win count, or 0 when there is no record for this enemy ID.
        int retNum = 0;
        DbAccess dbAccess = new DbAccess(PreDbPathName());
        SqliteDataReader sqlReader = dbAccess.SelectWhere("fight", null, new string[] { "ids" }, new string[] { "=" }, new string[] { enemyIds.ToString() });
        if (sqlReader.Read())
        {
            retNum = sqlReader.GetInt32(sqlReader.GetOrdinal("win"));
        }
        dbAccess.CloseSqlConnection();

        return retNum;
    }
    #endregion

    public delegate void BtnWork();

    public enum DialogType
    {
        DialogTypeTip = 0,
        DialogTypeYesNo = 1,
    }
}
