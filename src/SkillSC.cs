/*
 * Builds the skill screen when the scene starts: scene-switch buttons, the player's body level and
 * experience from PlayerPrefs, three skill panels stacked vertically, and four slots for the
 * skills in use. Each slot button's GameObject name is set to its skill ID. The click handler and
 * ReloadSkillBtn both read that name back to learn which skill the slot holds. Clicking a slot
 * opens a SkillChoose prefab that is given the old ID, and ReloadSkillBtn refreshes every slot
 * image from the names.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SkillSC : MonoBehaviour
{
    public Text bodyLevelText, bodySNText, bodyExpNumText;

    public Button mapBtn, JHBtn, skillBtn, infoBtn, friendsBtn, toHomeBtn;

    
    string skillBtnsPath = "View/UsingSkill";
    /// <summary>
    /// This is the panel height in pixels, divided by 100 below when panel offsets become world
    /// units.
    /// </summary>
    float skillViewH = 150; //宽高：1214X150
    /// <summary>
    /// A slot whose name equals this value holds no skill, and ReloadSkillBtn compares names
    /// against its string form "-1".
    /// </summary>
    int nonSkillID = -1; //-1:非技能  0:无学武草


    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("SkillSC");
        InitView();
    }


    private void InitView()
    {
        UtilityWork();
        MenuBtnWork();

        // GetInt returns 0 for keys never saved, so a new player passes 0 for both level and type.
        int bodyType =  PlayerPrefs.GetInt("playerbodyType"); //1内功，2外功
        int bodyLevel =  PlayerPrefs.GetInt("playerbodyLevel"); //1：春夏秋冬 2：天地玄黄 3：宇宙洪荒 4：混沌鸿蒙 5：阴阳两极
        var bodyExp =    PlayerPrefs.GetInt("playerbodyValue");

        bodyLevelText.text = UtilityFunc.BodyLevelString(bodyLevel,bodyType);
        bodySNText.text = UtilityFunc.BodySN(bodyLevel, bodyType);

        bodyExpNumText.text = bodyExp.ToString() + "/" + UtilityFunc.BodyUpExp(bodyLevel);

        Transform skillsParent = GameObject.Find("View").transform;
        GameObject skillsPrefab = ((GameObject)Resources.Load("Prefabs/Skills"));
        // Offsets are pixels over 100, so with a height of 150 the panels sit at y 0.15, -1.45 and
        // -3.025, each below the one before.
        AddSkillsView(skillsPrefab, new Vector3(0, skillViewH * 0.1f / 100, 0),  skillsParent, SkillType.SkillTypeOut);
        AddSkillsView(skillsPrefab, new Vector3(0, (-skillViewH * 0.9f - 10) / 100, 0), skillsParent, SkillType.SkillTypeIn);
        AddSkillsView(skillsPrefab, new Vector3(0, (-skillViewH * 1.95f - 10) / 100, 0), skillsParent, SkillType.SkillTypeHeart);

        SkillBtnSet();
    }


    void MenuBtnWork() //进入地图场景的按钮操作
    {
        infoBtn.onClick.AddListener(delegate {
            SceneManager.LoadScene("Info", LoadSceneMode.Single);
        });

        mapBtn.onClick.AddListener(delegate {
            SceneManager.LoadScene("Map", LoadSceneMode.Single);
        });

        JHBtn.onClick.AddListener(delegate
        {
            SceneManager.LoadScene("JiangHu", LoadSceneMode.Single);
        });

        friendsBtn.onClick.AddListener(delegate
        {
            SceneManager.LoadScene("Friends", LoadSceneMode.Single);
        });

        toHomeBtn.onClick.AddListener(delegate
        {
            SceneManager.LoadScene("Main", LoadSceneMode.Single);
        });
    }


    private void UtilityWork()
    {

    }


    /// <summary>
    /// 技能btn事件
    /// </summary>
    void SkillBtnSet()
    {
        int[] usingSkills = UtilityFunc.SkillUsing();
        // Slots are named Skill1 to Skill4 in the hierarchy and map to indices 0 to 3 of
        // usingSkills.
        for (var t = 1; t <= 4; t++)
        {
            var btn = GameObject.Find("View/UsingSkill/Skill" + t).GetComponent<Button>();

            //设置显示的skill
            int skillID = -1;
            if (usingSkills != null)
            {
                // With a null array or fewer than t entries, skillID stays -1 and the image is
                // left as it is, so two skills in use leave Skill3 and Skill4 named "-1".
                if(usingSkills.Length >= t)
                {
                    skillID = usingSkills[t - 1];

                    var img = btn.gameObject.transform.GetComponent<Image>();
                    img.sprite = Resources.Load("Images/Skill/skill" + skillID + "m", typeof(Sprite)) as Sprite;
                }
               
            }

            // After renaming, the object is no longer at View/UsingSkill/Skill plus t, so the
            // lookup above works only on this first pass.
            btn.gameObject.name = skillID.ToString(); //设置btn的名字为掌握的武功ID

            btn.onClick.AddListener(delegate {
                // The name is parsed at click time, not captured now, so a later rename of the
                // button sends the new ID.
                SkillChoose(int.Parse(btn.gameObject.name));
            });
        }

    }

    void SkillChoose(int oldSkillID)
    {
        Transform parent = GameObject.Find("View").transform;
        GameObject skillChoose = ((GameObject)Resources.Load("Prefabs/SkillChoose"));
        Transform skillChooseView = Instantiate(skillChoose.transform, parent).transform;
        SkillChooseOC skillChooeseOc = skillChooseView.GetComponent<SkillChooseOC>();
        skillChooeseOc.oldSkillID = oldSkillID;
    }

    public void ReloadSkillBtn()
    {
        // GetComponentsInChildren also returns an Image on UsingSkill itself if it has one, and it
        // skips inactive children because includeInactive is not passed.
        Image[] allbtns = GameObject.Find(skillBtnsPath).GetComponentsInChildren<Image>();

        for(int i=0;i< allbtns.Length; i++)
        {
            if(allbtns[i].name == nonSkillID.ToString()) //非技能btn,且为学艺草
            {
                allbtns[i].sprite = Resources.Load("Images/Btn/wuxuecao", typeof(Sprite)) as Sprite;
            }
            else
            {
                allbtns[i].sprite = Resources.Load("Images/Skill/skill" + allbtns[i].name + "m", typeof(Sprite)) as Sprite;
            }
        }
    }

    private void AddSkillsView(GameObject prefab, Vector3 position, Transform parent, SkillType type)
    {
        Transform skillsViewUp = Instantiate(prefab.transform, position, Quaternion.identity, parent);
        // The panel is named after the enum member, as returned by ToString.
        skillsViewUp.gameObject.name = type.ToString();
        SkillsOC skillsOc = skillsViewUp.GetComponent<SkillsOC>();
        skillsOc.InitSkillsView(type);

    }

}
