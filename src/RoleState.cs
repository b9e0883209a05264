/*
 * Holds one fighter's battle state and its on-screen card: portrait, name, health and mana bars,
 * and status icons. Hp and Mp are clamped between 0 and their origin values and rescale their
 * bars, and a role at 0 health is deactivated. The sleep, drug and shield counters remove status
 * icons when set to 0. AddState spawns a RoleStateImgOC icon as a child, and ReduceStateRound
 * counts those icons down by one round.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleState : MonoBehaviour {

    //元素站位1234  同侧56 同伙789 目前  0
    public int           standPosition;
    private int          sleeping;
    private int          druging;
    private int          shield;
    public int           drugHP;
    public int           reduceAttackedHP;
    public int           ids;
    public int           sex;
    public RoleType      type;
    public int           group; 
    public int[]         skillList;
    public int           attack;
    public int           defend;
    public int           avoid; //闪避率
    public int           hitOk; //命中率
    public int           drugOut; //药物输出
    public int           useDrug; //用药
    public int           luck; //额外奖励概率
    public int           blood; //额外吸血
    public int           rebound; //伤害反弹
    public int           originHP;
    public int           originMp;
    public int           originAttack;
    public int           originDefend;

    public Image         portraitImg;
    public Text          nameText;
    public Transform     mpLine;
    public Transform     hpLine;
    private int          hp;
    private int          mp;

    /// <summary>
    /// Setting 0 destroys only the first RoleStateImgOC found under this object, whatever state
    /// that icon shows; other values just store the count.
    /// </summary>
    public int Sleeping {
        get { return sleeping; }
        set
        {
            sleeping = value;
            if( value == 0 && gameObject.GetComponentInChildren<RoleStateImgOC>() != null)
            {               
                RoleStateImgOC stateImg =  gameObject.GetComponentInChildren<RoleStateImgOC>();
                Destroy(stateImg.gameObject);
            }
        }
    }

    public int Druging {
        get { return druging; }
        set
        {
            druging = value;
            if(value == 0 && gameObject.GetComponentInChildren<RoleStateImgOC>() != null)
            {
                Debug.Log("有特效啊啊啊 啊啊啊啊 啊啊  啊");
                RoleStateImgOC stateImg = gameObject.GetComponentInChildren<RoleStateImgOC>();
                Destroy(stateImg.gameObject);
            }
        }
    }

    public int Shield
    {
        get { return shield; }
        set
        {
            shield = value;
            // A shield reaching 0 clears every status and every icon, not only its own.
            if(value == 0 && gameObject.GetComponentInChildren<RoleStateImgOC>() != null)
            {
                Debug.Log("有shield特效啊啊啊 啊啊啊啊 啊啊  啊");
                ClearAllState();
            }
        }
    }

    /// <summary>
    /// 初始化角色显示形象
    /// </summary>
    /// <param name="roleID"></param> -1  即玩家自己
    public void InitView(int roleID)
    {
        if (roleID == -1)
        {
            // The player's portrait path is built from the birthplace and sex saved by the
            // character screen.
            portraitImg.sprite = Resources.Load("Images/born/born" + PlayerPrefs.GetInt("playerborn") + "sex" + PlayerPrefs.GetInt("playersex"), typeof(Sprite)) as Sprite;
        }
        else
        {
            portraitImg.sprite = Resources.Load("Images/Role/role" + roleID + "m", typeof(Sprite)) as Sprite;
        }
        
        nameText.text = roleID != -1 ? FileC.instance.jsonRoleArr[roleID].name : PlayerPrefs.GetString("playername");
        // This role's name comes from the saved "playerxiaobainame", replacing the table name set
        // just above.
        if(roleID == WORDS.ID_role_xiaobai)
        {
            nameText.text = PlayerPrefs.GetString("playerxiaobainame");
        }
    }

    public void AddState(AddStateType addStateType, int amount)
    {
        GameObject stateImg = (GameObject)Resources.Load("Prefabs/RoleStateImg");
        // Inactive roles, such as ones DeadWork has switched off, get no icon.
        if (gameObject.activeSelf)
        {
            Transform stayImage = Instantiate(stateImg.transform, transform);
            RoleStateImgOC stateOC = stayImage.GetComponent<RoleStateImgOC>();
            stateOC.InitView(addStateType, amount);
        }      
    }

    public void ReduceStateRound()
    {
        RoleStateImgOC[] stateImgOCs = transform.GetComponentsInChildren<RoleStateImgOC>();
        if(stateImgOCs != null)
        {
            foreach(RoleStateImgOC stateImgOC in stateImgOCs)
            {
                // This lowers the rounds field, not the Rounds property, so the property's destroy
                // check does not run here.
                stateImgOC.rounds--;
            }
        }
    }

    public void ClearAllState()
    {
        // The backing fields are written directly so the property setters, which destroy icons
        // themselves, do not run while the loop below destroys all of them.
        druging = 0;
        sleeping = 0;
        shield = 0;
        RoleStateImgOC[] stateImgOCs = transform.GetComponentsInChildren<RoleStateImgOC>();
        if (stateImgOCs != null)
        {
            foreach (RoleStateImgOC stateImgOC in stateImgOCs)
            {
                Destroy(stateImgOC.gameObject);
            }
        }
    }

    public void ShowChooseOutline()
    {
    }


    /// <summary>
    /// 玩家 magin 
    /// </summary>
    public int Hp {
        set
        {
            // Values are clamped to 0..originHP, so originHP must be set first: with originHP 100,
            // 130 stores 100 and -5 stores 0, which deactivates the role; with originHP 0 every
            // assignment gives 0.
            if (value < 0)
            {
                hp = 0;
            }
            else if (value > originHP)
            {
                hp = originHP;
            }
            else
            {
                hp = value;
            }
            HpChange(hp);
        }
        get { return hp;  } 
    }

    public int Mp
    {
        set
        {
            // Same clamping as Hp, against originMp.
            if(value < 0)
            {
                mp = 0;
            }else if(value > originMp)
            {
                mp = originMp;
            }
            else
            {
                mp = value;
            }
            MpChange(mp);
        }
        get { return mp; }
    }

    private void HpChange(int newHp)
    {
        if(newHp == 0)
        {
            DeadWork();
        }
        else
        {
            // The bar's x scale is the health fraction, so 25 of 100 gives 0.25; at 0 the bar is
            // left unchanged because the object is switched off.
            hpLine.localScale = new Vector3((float)newHp / originHP, 1, 1);
        }    
    }

    private void MpChange(int newMp)
    {
        if (newMp == 0)
        {
            // The mana bar is hidden at 0 and shown again once mana is restored.
            mpLine.gameObject.SetActive(false);
        }
        else
        {
            mpLine.gameObject.SetActive(true);
            // 30 of 60 mana, for example, scales the bar to 0.5 on x.
            mpLine.localScale = new Vector3((float)newMp / originMp, 1, 1);
        }
    }

    private void DeadWork()
    {
        Debug.Log(ids + "is dead");
        // Deactivation is all the death handling shown here; it also makes AddState skip this
        // role.
        gameObject.SetActive(false);
    }
}
