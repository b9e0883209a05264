/*
 * Shows the player's character sheet. Name, level, honor, sect, faction and fight stats are read
 * from PlayerPrefs into texts, and the four equipment slots get their item images and star
 * backgrounds. The slot keys such as "playerWeapon" are PlayerPrefs keys holding the equipped
 * goods id, where 0 means none, and they also select the background index. Clicking a slot opens
 * an EquipDoing panel for that key. The public ReloadEquips redraws all four slots, calls
 * UtilityFunc.FightDataRefresh and then shows the properties again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class InfoSC : MonoBehaviour
{
    #region 组件
    public Text hpText;
    public Text mpText;
    public Text attackText;//伤害
    public Text defendText;//防护
    public Text avoidText;//身法
    public Text hitOkText;//精准
    public Text drugOutText;//御毒
    public Text useDrugText;//带毒
    public Text luckText;//运气
    public Text bloodText;//嗜血
    public Text reboundText;//反伤

    public Text nameText;
    public Text levelText;
    public Text honorText;
    public Text menpaiText;
    public Text groupText;

    public Button mapBtn;
    public Button JHBtn;
    public Button skillBtn;
    public Button infoBtn;
    public Button friendsBtn;
    public Button toHomeBtn;
    #endregion
    #region 数据
    //装备背景图片
    string equipBgDownPath = "View/EquipBg/Down";
    #endregion
    // Start is called before the first frame update
    void Start()
    {
        UtilityWork();
        MenuBtnWork();
        ShowProp();
    }

    //各个功能的具体操作
    void UtilityWork()
    {
        // The name is set here, and ShowProp fills all other texts.
        nameText.text = PlayerPrefs.GetString("playername");
        //装备
        EquipBtnSet("playerWeapon", "View/Equip/Weapon");
        EquipBtnSet("playerClothes", "View/Equip/Clothes");
        EquipBtnSet("playerTreasure1", "View/Equip/Treasure1");
        EquipBtnSet("playerTreasure2", "View/Equip/Treasure2");
    }
    void MenuBtnWork()
    {
        mapBtn.onClick.AddListener(() =>
        {
          
            SceneManager.LoadScene("Map");
        });
        JHBtn.onClick.AddListener(() =>
        {
          
            SceneManager.LoadScene("JiangHu");
        });
        skillBtn.onClick.AddListener(() =>
        {
          
            SceneManager.LoadScene("Skill");
        });
        friendsBtn.onClick.AddListener(() =>
        {
          
            SceneManager.LoadScene("Friends");
        });
        toHomeBtn.onClick.AddListener(() =>
        {
          
            SceneManager.LoadScene("Main");
        });
    }
    //游戏属性显示
    void ShowProp()
    {
        int level = PlayerPrefs.GetInt("playerlevel");
        int menpai = PlayerPrefs.GetInt("playermenpai");
        // Below the top level it shows the level with current and needed experience. At or above
        // it, a fixed top-level line is shown.
        levelText.text = (level < WORDS.Top_role_level) ?
            "等级: " + level + " ("+ PlayerPrefs.GetInt("playerexp") + "/"
            +UtilityFunc.UpLevelNeedExp(level) + ")"
            : "等级：500 (已至顶级，你还想再活500年？！）";
        int honor = PlayerPrefs.GetInt("playerhonor");
        // The raw honor is first mapped to a level, then to its title, with the number shown after
        // it.
        honorText.text = "声望: " + UtilityFunc.HonorName(UtilityFunc.HonorLevel(honor)) + " (" +
            honor + ")";
        menpaiText.text = "门派: "
          + ((menpai == 0) ? "无" :
         FileC.instance.jsonPlaceArr[menpai].name);
        groupText.text = "势力：" + UtilityFunc.GroupName(PlayerPrefs.GetInt("playergroup"));

        hpText.text = "气血: " + PlayerPrefs.GetInt("playerhp");
        mpText.text = "内力: " + PlayerPrefs.GetInt("playermp");

        attackText.text = "伤害: " + PlayerPrefs.GetInt("playerattack");
        defendText.text = "防护: " + PlayerPrefs.GetInt("playerdefend");
        avoidText.text = "身法: " + PlayerPrefs.GetInt("playeravoid");
        hitOkText.text = "精准: " + PlayerPrefs.GetInt("playerhitOk");
        drugOutText.text = "御毒: " + PlayerPrefs.GetInt("playerdrugOut");
        useDrugText.text = "带毒: " + PlayerPrefs.GetInt("playeruseDrug");
        luckText.text = "运气: " + PlayerPrefs.GetInt("playerluck");
        bloodText.text = "嗜血: " + PlayerPrefs.GetInt("playerblood");
        reboundText.text = "反伤: " +PlayerPrefs.GetInt("playerrebound");

    }
    /// <summary>
    /// Adds a click listener, so it runs once per scene load. ReloadEquips uses EquipBtnChangeImage
    /// so listeners aren't added twice.
    /// </summary>
    void EquipBtnSet(string equipTypeKey, string btnPath)
    {
        int equipID = PlayerPrefs.GetInt(equipTypeKey);
        Button btn = GameObject.Find(btnPath).GetComponent<Button>();

        Image btnImage = GameObject.Find(btnPath).GetComponent<Image>();

        // An empty slot keeps its scene image and background, since EquipBgImage isn't called.
        if (equipID != 0)
        { //0为没有装备
            btnImage.sprite = Resources.Load("Images/Goods/goods" + equipID + "m",
               typeof(Sprite)) as Sprite;
            EquipBgImage(equipTypeKey, equipID);
        }
        btn.onClick.AddListener(() =>
        {
            AddEquipDoing(equipTypeKey);
        });
    }
    void EquipBtnChangeImage(string equipTypeKey, string btnPath)
    {
        int equipID = PlayerPrefs.GetInt(equipTypeKey);
        Image btnImage = GameObject.Find(btnPath).GetComponent<Image>();

        // Unlike EquipBtnSet, an empty slot is reset to its placeholder art, with both treasure
        // slots sharing btn_treasure.
        if (equipID != 0)
        {
            btnImage.sprite = Resources.Load("Images/Goods/goods" + equipID + "m",
                typeof(Sprite)) as Sprite;
        }
        else
        { //0为没有装备,更换未装备时的图片
            string imageName = string.Empty;
            switch (equipTypeKey)
            {
                case "playerWeapon":
                    imageName = "btn_weapon";
                    break;
                case "playerClothes":
                    imageName = "btn_clothes";
                    break;
                case "playerTreasure1":
                    imageName = "btn_treasure";
                    break;
                case "playerTreasure2":
                    imageName = "btn_treasure";
                    break;
                default:
                    break;
            }

            btnImage.sprite = Resources.Load("Images/Btn/" + imageName,
                typeof(Sprite)) as Sprite;
        }
        // Always called here, so an emptied slot gets the goodsNone background.
        EquipBgImage(equipTypeKey, equipID);
    }
    void EquipBgImage(string equipTypeKey, int equipID)
    {
        // An unknown key falls back to index 0, the weapon background.
        int bgTypeIndex = 0;
        switch (equipTypeKey)
        {
            case "playerWeapon":
                bgTypeIndex = 0;
                break;
            case "playerClothes":
                bgTypeIndex = 1;
                break;
            case "playerTreasure1":
                bgTypeIndex = 2;
                break;
            case "playerTreasure2":
                bgTypeIndex = 3;
                break;
            default:
                break;
        }

        Image bgInage = GameObject.Find(equipBgDownPath + bgTypeIndex).GetComponent<Image>();
        if (equipID > 0)
        {
             Goods goods = FileC.instance.jsonGoodsArr[equipID];
            // The background follows the item's star value, so a 3-star item loads
            // "Images/Bg/goods3bg".
            bgInage.sprite = Resources.Load("Images/Bg/goods" + goods.star + "bg", 
                typeof(Sprite)) as Sprite;
        }
        else
        {
            bgInage.sprite = Resources.Load("Images/Bg/goodsNone", 
                typeof(Sprite)) as Sprite;
        }
    }
    
    //重新加载装备图
    public void ReloadEquips()
    {
        EquipBtnChangeImage("playerWeapon", "View/Equip/Weapon");
        EquipBtnChangeImage("playerTreasure1", "View/Equip/Treasure1");
        EquipBtnChangeImage("playerTreasure2", "View/Equip/Treasure2");
        EquipBtnChangeImage("playerClothes", "View/Equip/Clothes");

        // FightDataRefresh runs after the slot images and before ShowProp, which reads the fight
        // stats from PlayerPrefs.
        UtilityFunc.FightDataRefresh();
        ShowProp();
    }
    void AddEquipDoing(string equipTypeKey)
    {
        Transform viewTrans = GameObject.Find("View").transform;
        GameObject prefab = Resources.Load<GameObject>("Prefabs/EquipDoing");
        Transform trans = Instantiate(prefab.transform, viewTrans);
        EquipDoingOC eqOC = trans.GetComponent<EquipDoingOC>();
        // The panel is told which slot key it is editing.
        eqOC.InitView(equipTypeKey);
    }
}
