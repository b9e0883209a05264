/*
 * Fills a character detail panel from the role table in FileC.instance and from saved player data,
 * then lets the player befriend the character, raise the friendship level, view skills, play a
 * voice line, start a one-on-one fight or close the panel. InitView must run first, because it
 * stores the role id in ids and the friendship level in level, and every later handler reads those
 * fields. The panel takes one of three layouts: friendship upgrade when level is above zero,
 * befriending requirements when the role has a nonzero friendNeed, or no friendship controls at
 * all. Upgrading spends wine or flower goods, raises level and redraws skills, properties and
 * costs in place, while befriending ends by destroying the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Data;
using Mono.Data.Sqlite;
using DG.Tweening;

public class RoleDetailOC : MonoBehaviour
{
    public Image portraitImg;
    public Text nameText;
    public Button skillBtn0;
    public Text skillBtn0Text;
    public Button skillBtn1;
    public Text skillBtn1Text;
    public Button skillBtn2;
    public Text skillBtn2Text;
    public Text skillText;

    public Text groupText;
    public Text desText;
    public Text propText;

    public Text relativeText;
    public Image relativeImg;

    public Image levelImg;
    public Text levelText;
    public Image needImg;
    public Text needText;
    public Text needNumText;
    public Image haveImg;
    public Text haveText;
    public Text haveNumText;
    public Button doingBtn;
    public Text doingBtnText;
    public Button closeBtn;
    public Button fightBtn;
    public Button CVbtn;
    public Text snText;

    /// <summary>
    /// Role id stored by InitView; the click handlers read it after the panel is shown.
    /// </summary>
    int ids=0;
    int level = 0;//0为未结交
    int sex = 0;//0为女
    /// <summary>
    /// Meant to run once per panel, since each call adds listeners to fightBtn, CVbtn, closeBtn and
    /// doingBtn without removing earlier ones.
    /// </summary>
    public void InitView(int roleID)
    {
        ids = roleID;
        Role role = FileC.instance.jsonRoleArr[roleID];
        sex = role.sex;
        portraitImg.sprite = Resources.Load("Images/Role/role" + roleID+"m", typeof(Sprite)) as Sprite;
        // A non-empty saved name, written by the naming dialog in InputSureTip, replaces the
        // role's own name, and only for the WORDS.ID_role_xiaobai role.
        bool xiaobai = PlayerPrefs.GetString("playerxiaobainame")!=string.Empty;
        if (role.ids==WORDS.ID_role_xiaobai&&xiaobai)
        {
            nameText.text = PlayerPrefs.GetString("playerxiaobainame");
        }
        else
        {
            nameText.text = role.name;
        }
        groupText.text = UtilityFunc.GroupName(role.group);
        
        desText.text = role.des;

        // level is set before SkillData and the layout branch below, because both read it.
        level = UtilityFunc.FriendLevel(roleID);
        //属性初始化
        propText.text = UtilityFunc.RoleProp(ids, level);
        //技能
        SkillData(role);
        if (level>0)
        {
            levelText.text = UtilityFunc.FriendLevel(roleID).ToString();
            ShowFriendUpData(role, level);
            // The upgrade handler reads level and sex from fields, so this listener captures
            // nothing.
            doingBtn.onClick.AddListener(UpFriendLevel);
        }
        else if (role.friendNeed!=0)
        {
            // Not befriended yet, but the role has a requirement: hide the level display and show
            // what befriending costs.
            levelImg.gameObject.SetActive(false);
            levelText.gameObject.SetActive(false);
            ToBeFriendNeedText(role.friendNeed, role.friendNeedNum);
        }
        else
        {
            
            // Neither befriended nor befriendable, so every friendship, requirement and relation
            // widget is hidden.
            levelImg.gameObject.SetActive(false);
            levelText.gameObject.SetActive(false);
            needImg.gameObject.SetActive(false);
            needNumText.gameObject.SetActive(false);
            needText.gameObject.SetActive(false);
            haveImg.gameObject.SetActive(false);
            haveNumText.gameObject.SetActive(false);
            haveText.gameObject.SetActive(false);
            doingBtn.gameObject.SetActive(false);
            relativeImg.gameObject.SetActive(false);
            relativeText.gameObject.SetActive(false);
        }
        fightBtn.onClick.AddListener(FightOneVOne);
        CVbtn.onClick.AddListener(() =>
        {
            UtilityFunc.PlayRoleSayingSound(ids);
        });
        closeBtn.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
    }
    void FightOneVOne()
    {
        // For the WORDS.ID_role_dugushuai role, once FightWinRound1V1 returns 3, a prefab is shown
        // under this panel instead of a fight starting.
        if (ids==WORDS.ID_role_dugushuai&&UtilityFunc.FightWinRound1V1(ids)==3)
        {
            Movie1V1();
        }
        else
        {
            // The fight call takes a ten-slot role list; only the first slot holds this role and
            // the others stay 0.
            int[] roleListID = { ids, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
            UtilityFunc.GoToFight(roleListID,-2,-1,-1);
        }
    }
    void Movie1V1()
    {
        GameObject prefab = Resources.Load("Prefabs/DuGuShuai") as GameObject;
        Instantiate(prefab.transform,transform);
    }
    /// <summary>
    /// Runs from InitView and again after each upgrade, so it first re-enables the three skill
    /// buttons that an earlier call may have hidden.
    /// </summary>
    void SkillData(Role role)
    {
        skillBtn0.gameObject.SetActive(true);
        skillBtn1.gameObject.SetActive(true);
        skillBtn2.gameObject.SetActive(true);
        // The listeners of an earlier call hold the old skill levels.
        skillBtn0.onClick.RemoveAllListeners();
        skillBtn1.onClick.RemoveAllListeners();
        skillBtn2.onClick.RemoveAllListeners();
        int roleID = role.ids;
        // A null parse result is handled in both branches by showing no skills.
        int[] skillArr = UtilityFunc.StringToIntArray(role.skillList);
        // Before befriending, the buttons stay hidden and skill names are appended to skillText,
        // each preceded by a space.
        if (level<=0)
        {
            skillBtn0.gameObject.SetActive(false);
            skillBtn1.gameObject.SetActive(false);
            skillBtn2.gameObject.SetActive(false);
            
            if (skillArr != null)
            {
                for (int i = 0; i < skillArr.Length; i++)
                {
                    skillText.text += " " + FileC.instance.jsonSkillArr[skillArr[i]].name;
                }
            }
        }
        else if (skillArr!=null)
        {
            // The second and third skill levels fall back to 0 when the list is shorter.
            int skill0Level = UtilityFunc.FriendSkillLevel(roleID, skillArr[0]);
            int skill1Level = skillArr.Length>1? UtilityFunc.FriendSkillLevel(roleID, skillArr[1]):0;
            int skill2Level = skillArr.Length > 2 ? UtilityFunc.FriendSkillLevel(roleID, skillArr[2]): 0;
            skillBtn0Text.text = FileC.instance.jsonSkillArr[skillArr[0]].name +"["+ skill0Level + "]";
            skillBtn0.onClick.AddListener(()=> {
                ShowSkillDetail(skillArr[0],skill0Level);
            });
            // Shown only when its skill level is above zero; for example, a one-skill list gives
            // skill1Level 0 and hides the button.
            if (skill1Level > 0)
            {
                skillBtn1Text.text = FileC.instance.jsonSkillArr[skillArr[1]].name+"["+ skill1Level + "]";
                skillBtn1.onClick.AddListener(() => {
                    ShowSkillDetail(skillArr[1], skill1Level);
                });
            }
            else
            {
                skillBtn1.gameObject.SetActive(false);
            }
            // The third button depends on the friend state rather than its level and reads
            // skillArr[2] directly.
            if (UtilityFunc.FriendState(roleID) == WORDS.Friend_State_Great)
            {
                skillBtn2Text.text = FileC.instance.jsonSkillArr[skillArr[2]].name+"["+ skill2Level + "]";
                skillBtn2.onClick.AddListener(() => {
                    ShowSkillDetail(skillArr[2], skill2Level);
                });
            }
            else
            {
                skillBtn2.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// The cost and relation text use the friendLevel parameter, while the top-level checks read
    /// the level field; both callers pass the current level.
    /// </summary>
    void ShowFriendUpData(Role role,int friendLevel)
    {
        // Shows how many goods the next level costs, or a top-level message once level reaches
        // WORDS.Top_friend_level.
        needNumText.text = (level<WORDS.Top_friend_level)? UtilityFunc.FriendUpLevelExp(friendLevel).ToString():"不需要了,已至顶级";
        if (level>= WORDS.Top_friend_level)
        {
            needImg.gameObject.SetActive(false);
            needText.gameObject.SetActive(false);
            needNumText.gameObject.SetActive(false);
            haveImg.gameObject.SetActive(false);
            haveText.gameObject.SetActive(false);
            haveNumText.gameObject.SetActive(false);
            doingBtn.gameObject.SetActive(false);
            snText.text = "好友等级已至顶级";
        }
        else
        {
            // The item follows the role's sex: 0 uses wine and any other value uses flowers, the
            // same choice UpFriendLevel makes from the sex field.
            if (role.sex == 0)
            {

                needImg.sprite = Resources.Load("Images/Goods/goods" + WORDS.ID_wine+ "m", typeof(Sprite)) as Sprite;
                haveImg.sprite = Resources.Load("Images/Goods/goods" + WORDS.ID_wine + "m", typeof(Sprite)) as Sprite;
                haveNumText.text = UtilityFunc.GoodsAmount(WORDS.ID_wine).ToString();
            }
            else
            {
                needImg.sprite = Resources.Load("Images/Goods/goods" + WORDS.ID_flower + "m", typeof(Sprite)) as Sprite;
                haveImg.sprite = Resources.Load("Images/Goods/goods" + WORDS.ID_flower + "m", typeof(Sprite)) as Sprite;
                haveNumText.text = UtilityFunc.GoodsAmount(WORDS.ID_flower).ToString();
            }
            doingBtnText.text = "升级";
        }
        // The relation text and background are set after both branches, so they update even at the
        // top level.
        relativeText.text = UtilityFunc.FriendRelativeString(ids, friendLevel);
        relativeImg.sprite = Resources.Load("Images/Bg/bg_relative" + UtilityFunc.FriendRelativeLevel(level), typeof(Sprite)) as Sprite;
    }
    /// <summary>
    /// need is a requirement code: -4 compares the saved playerlove value, -3 shows no counts, -2
    /// and -1 use playergold and playermoney, and positive values are a goods id; AskBeFriend
    /// checks the same codes.
    /// </summary>
    void ToBeFriendNeedText(int need,int needNum)
    {
        relativeImg.gameObject.SetActive(false);
        relativeText.gameObject.SetActive(false);
        needText.text = "结交需要:";
        haveText.text = "当前拥有:";
        needNumText.text = needNum.ToString();
        if (need==-4)
        {
            needImg.gameObject.SetActive(false);
            needText.text = "需要异性缘：";
            haveText.text = "当前异性缘：";
            haveImg.gameObject.SetActive(false);
            haveNumText.text = PlayerPrefs.GetInt("playerlove").ToString();
        }
        else if (need == -3)
        {
            needImg.gameObject.SetActive(false);
            needNumText.gameObject.SetActive(false);
            needText.gameObject.SetActive(false);
            haveImg.gameObject.SetActive(false);
            haveNumText.gameObject.SetActive(false);
            haveText.gameObject.SetActive(false);
        }
        else if (need == -2)
        {
            needImg.sprite = Resources.Load("Images/Utility/gold", typeof(Sprite)) as Sprite;
            haveImg.sprite = Resources.Load("Images/Utility/gold", typeof(Sprite)) as Sprite;
            haveNumText.text = PlayerPrefs.GetInt("playergold").ToString();
        }
        else if (need == -1)
        {
            needImg.sprite = Resources.Load("Images/Utility/money", typeof(Sprite)) as Sprite;
            haveImg.sprite = Resources.Load("Images/Utility/money", typeof(Sprite)) as Sprite;
            haveNumText.text = PlayerPrefs.GetInt("playermoney").ToString();
        }
        else if (need>0)
        {
            needImg.sprite = Resources.Load("Images/Goods/goods" +need+"m", typeof(Sprite)) as Sprite;
            haveImg.sprite = Resources.Load("Images/Goods/goods" + need + "m", typeof(Sprite)) as Sprite;
            haveNumText.text = UtilityFunc.GoodsAmount(need).ToString();
        }
        // The button is wired for every code, including -3, whose requirement is handled by the
        // naming dialog instead.
        doingBtn.onClick.AddListener(AskBeFriend);
        doingBtnText.text = "结交";
    }

    /// <summary>
    /// Spends FriendUpLevelExp(level) units of the sex-matched item to raise friendship by one,
    /// then redraws every part of the panel that depends on level.
    /// </summary>
    void UpFriendLevel()
    {
        if (level>=WORDS.Top_friend_level)
        {
            UtilityFunc.ShowTip("已至顶级","无需再升啦~", GameObject.Find("View").transform);
            return;
        }
        // The same number is both the item cost and, for a role of the other sex, the love gain.
        int getNum = UtilityFunc.FriendUpLevelExp(level);
        int goodsID = sex == 0 ? WORDS.ID_wine : WORDS.ID_flower;
        int goodsNum = UtilityFunc.GoodsAmount(goodsID);
        // Example: with a cost of 10 and 7 in stock, a tip is shown and nothing changes.
        if (goodsNum < getNum)
        {
            UtilityFunc.ShowTip("无法升级", UtilityFunc.GoodsName(goodsID) + "不足", GameObject.Find("View").transform);
            return;
        }
        // Goods are deducted before the level is saved, and level++ keeps the field in step with
        // FriendUpLevel so the redraws below use the new level.
        UtilityFunc.ChangeGoods(goodsID, -getNum);
        UtilityFunc.FriendUpLevel(ids, level);
        level++;
        // Love is granted only when the saved playersex differs from the role's sex.
        if (PlayerPrefs.GetInt("playersex")!=sex)
        {
            UtilityFunc.ChangeLove(getNum);
            UtilityFunc.ShowTipText("异性缘 +"+getNum);
        }

        ShowFriendUpData(FileC.instance.jsonRoleArr[ids],level);
        SkillData(FileC.instance.jsonRoleArr[ids]);
        propText.text = UtilityFunc.RoleProp(ids, level);
        levelText.text = level.ToString();
        // On the Friends screen its totals show the goods just spent, so it is told to redraw.
        FriendsSC friendsSC = GameObject.Find("Controller").GetComponent<FriendsSC>();
        if (friendsSC != null)
        {
            friendsSC.ShowUtilityData();
        }
        UtilityFunc.LevelUpGif();
    }
    /// <summary>
    /// Checks and spends the role's befriending requirement, then calls SuccessToBeFriend, which
    /// closes the panel; on a shortfall a tip appears and the panel stays open.
    /// </summary>
    void AskBeFriend()
    {
        Role role = FileC.instance.jsonRoleArr[ids];
        int goodsID = role.friendNeed;
        int goodsNum= role.friendNeedNum;
        int heavenGoldOrMoney = 0;
        if (goodsID == -4)
        {
            // The love requirement is only compared, never deducted.
            int friendLove = PlayerPrefs.GetInt("playerlove");
            if (friendLove >= goodsNum)
            {
                SuccessToBeFriend();
            }
            else
            {
                UtilityFunc.ShowTipText("异性缘不足！");
            }
        }
        else if (goodsID==-3)
        {
            // The naming dialog completes the befriending itself once a name is entered.
            InputSureTip("大家都叫我小白，可我没有真正的名字，给我取个名字吧！");
        }
        else if (goodsID==-2)
        {
            heavenGoldOrMoney = PlayerPrefs.GetInt("playergold");
            if (heavenGoldOrMoney>=goodsNum)
            {
                // Gold and money are written straight to PlayerPrefs and saved before the friend
                // is added.
                PlayerPrefs.SetInt("playergold",heavenGoldOrMoney-goodsNum);
                PlayerPrefs.Save();
                SuccessToBeFriend();
            }
            else
            {
                UtilityFunc.ShowTip("无法结交","元宝不足", GameObject.Find("View").transform);
            }
        }
        else if (goodsID==-1)
        {
            heavenGoldOrMoney = PlayerPrefs.GetInt("playermoney");
            if (heavenGoldOrMoney>=goodsNum)
            {
                PlayerPrefs.SetInt("playermoney", heavenGoldOrMoney - goodsNum);
                PlayerPrefs.Save();
                SuccessToBeFriend();
            }
            else
            {
                UtilityFunc.ShowTip("无法结交","铜钱不足", GameObject.Find("View").transform);
            }
        }
        else if (goodsID > 0)
        {
            // Ordinary goods go through GoodsAmount and ChangeGoods instead of PlayerPrefs keys.
            heavenGoldOrMoney = UtilityFunc.GoodsAmount(goodsID);
            if (heavenGoldOrMoney >= goodsNum)
            {
                UtilityFunc.ChangeGoods(goodsID, -goodsNum);
                SuccessToBeFriend();
            }
            else
            {
                UtilityFunc.ShowTip("无法结交",UtilityFunc.GoodsName(goodsID)+"不足", GameObject.Find("View").transform);
            }
        }
        
    }
    /// <summary>
    /// Records the friendship, shows a tip parented to the View object so it outlives this panel,
    /// then destroys the panel.
    /// </summary>
    void SuccessToBeFriend()
    {
        UtilityFunc.AddFriend(ids);
        if ( ids == 93)
        {
            UtilityFunc.ShowTip("忘年之交！", "来来来~一起唱歌去~", GameObject.Find("View").transform);
        }
        else
        {
            UtilityFunc.ShowTip("恭喜结交！", "从此江湖不再寂寞", GameObject.Find("View").transform);
        }
        Destroy(gameObject);
    }
    void ShowSkillDetail(int skillID,int skillLevel)
    {
        GameObject prefab = Resources.Load("Prefabs/SkillDetail") as GameObject;
        // The detail view is parented to View rather than to this panel, so it stays open if the
        // panel closes.
        Transform toSkillDetail = Instantiate(prefab.transform, GameObject.Find("View").transform);
        SkillDetailOC skillDetailOC = toSkillDetail.GetComponent<SkillDetailOC>();
        skillDetailOC.InitView(skillID, skillLevel ,false);
    }
    /// <summary>
    /// Builds a name-entry dialog from the InputDialog prefab, which must contain CancelBtn,
    /// SureBtn, TipText and InputText children.
    /// </summary>
    void InputSureTip(string tipString)
    {
        Transform canvasTransform = GameObject.Find("View").transform;
        GameObject prefab = Resources.Load("Prefabs/InputDialog") as GameObject;
        Transform dialog = Instantiate(prefab.transform,new Vector3(0,0,0),Quaternion.identity,canvasTransform);
        Button cancel = dialog.Find("CancelBtn").GetComponent<Button>();
        Button sure = dialog.Find("SureBtn").GetComponent<Button>();
        Text tipText = dialog.Find("TipText").GetComponent<Text>();
        tipText.text = tipString;
        cancel.onClick.AddListener(() =>
        {
            Destroy(dialog.gameObject);
        });
        sure.onClick.AddListener(() =>
        {
            InputField inputField = dialog.Find("InputText").GetComponent<InputField>();
            // An empty name keeps the dialog open; a non-empty one is saved under the key InitView
            // reads, then the dialog closes and befriending completes.
            if (inputField.text!=string.Empty)
            {
                PlayerPrefs.SetString("playerxiaobainame", inputField.text);
                PlayerPrefs.Save();
                Destroy(dialog.gameObject);
                SuccessToBeFriend();
            }
            else
            {
                UtilityFunc.ShowTipText("请取名~");
            }                       
        });
    }
    /// <summary>
    /// Does the same work as the CVbtn listener added in InitView.
    /// </summary>
    void CVbtnDoing()
    {
        UtilityFunc.PlayRoleSayingSound(ids);
    }
    /// <summary>
    /// Does the same work as the closeBtn listener added in InitView.
    /// </summary>
    void CloseBtnDoing()
    {
        Destroy(gameObject);
    }
}
