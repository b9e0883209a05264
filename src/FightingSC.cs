/*
 * Runs one turn-based battle: Start checks the team arrays in UtilityC, spawns a RoleState for
 * each usable slot, and picks the opening side by summed avoid. From there the turn loop moves
 * through each side in stand-position order. A player-side turn waits on buttons of a spawned
 * skill panel, while an enemy turn chooses a normal attack or a random skill and acts at once.
 * Each action changes HP and stats immediately and plays tweens and frame animations, then
 * RoundResult waits roundTime and either ends the battle or calls NextRound. attackRole and
 * defendRole are the shared state every damage, skill and animation method reads, so each turn
 * sets both before acting; GameOverView grants rewards and progress and hands NextLevel to the
 * result view.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one battle's roles in two lists ordered by stand position; NextRound depends on that order
/// to find the next actor, and NextLevel rebuilds both lists for each new fight.
/// </summary>
public class FightingSC : MonoBehaviour
{
    /// <summary>
    /// 英雄人物预制
    /// </summary>
    public Transform rolePrefab;
    /// <summary>
    /// 战斗区域
    /// </summary>
    public Transform fightPlaceTrans;
    /// <summary>
    /// 防御者击中文档
    /// </summary>
    public Image defenderDownImg;
    /// <summary>
    /// 攻击者
    /// </summary>
    private RoleState attackRole;
    /// <summary>
    /// 防守者
    /// </summary>
    private RoleState defendRole;
    /// <summary>
    /// 玩家方列表
    /// </summary>
    private List<RoleState> playersList=new List<RoleState>();
    /// <summary>
    /// 敌方列表
    /// </summary>
    private List<RoleState> enemiesList=new List<RoleState>();
    /// <summary>
    /// 回合数量
    /// </summary>
    private int fightRound;
    /// <summary>
    /// 服软次数
    /// </summary>
    private int gentleTimes;
    /// <summary>
    /// 异性服软次数
    /// </summary>
    private int gentleTimesSex;

    /// <summary>
    /// 每一回合的时间设定 也包括技能攻击动画时间
    /// </summary>
    private const float roundTime=1.5f;
    /// <summary>
    /// 技能选择面板
    /// </summary>
    private const string panelName="SkillPanel";

    // Use this for initialization
    void Start () {
        Debug.Log("FightingSC");
        //判断数据是否正确
        if (IsDataOK())
        {
            // InitRoles and StartFighting both index UtilityC's team arrays, so they run only when
            // IsDataOK passes; otherwise the field stays empty and only the place tip below can
            // appear.
            InitRoles();
            StartFighting();
        }
        UtilityWork();
    }
    /// <summary>
    /// 比如有些地点战斗前的提示，再如有些战斗简易度非常简单，战前效果明显
    /// </summary>
    private void UtilityWork()
    {
        // Only a positive prePlace has a place level; at level 2 or more a pre-battle line from
        // FightSayingByPlaceLevel is shown for 2 seconds.
        if (UtilityC.instance!=null&&UtilityC.instance.prePlace>0)
        {
            int placeLevel=UtilityFunc.PlaceLevel(UtilityC.instance.prePlace);
            if (placeLevel>1)
            {
                UtilityFunc.ShowTimeTipText(UtilityFunc.FightSayingByPlaceLevel(placeLevel),2);
            }
        }
    }
    #region InitData
    /// <summary>
    /// Accepts the data only when UtilityC exists and both team arrays are non-null with at most 10
    /// entries, matching the 10 stand positions RroleStandPlace lays out. Empty arrays pass this
    /// check.
    /// </summary>
    private bool IsDataOK()
    {
        bool isDataOK=true;
        if (UtilityC.instance!=null)
        {
            int[] playerTeam=UtilityC.instance.playerTeam;
            int[] enemyTeam=UtilityC.instance.enemyTeam;
            if (playerTeam==null||enemyTeam==null||playerTeam.Length>10||enemyTeam.Length>10)
            {
                isDataOK=false;
            }
        }
        else
        {
            isDataOK=false;
        }
        return isDataOK;
    }
    #region Role data init
    void InitRoles()
    {
        int[] playerTeam= UtilityC.instance.playerTeam;
        int[] enemyTeam= UtilityC.instance.enemyTeam;
        // Slot i of each team becomes stand position i + 1 and roles are appended in slot order,
        // so both lists stay sorted by standPosition, which NextRound and KnowTheDefendRole rely
        // on.
        for (int i = 0; i < playerTeam.Length; i++)
        {
            AddRole(playerTeam[i], false, i + 1);
        }
        for (int i = 0; i < enemyTeam.Length; i++)
        {
            AddRole(enemyTeam[i], true, 1 + i);
        }
    }
    /// <summary>
    /// 角色信息设置
    /// </summary>
    void AddRole(int roleID, bool isEnemy, int standPoint)
    {
        // An ID of 0 marks an empty slot and creates no role; an ID at or past the role table's
        // length is logged and skipped. The ID -1 passes both checks and is built from PlayerPrefs
        // in RoleStateSetting.
        Role[] roles = FileC.instance.jsonRoleArr;
        if (roleID == 0)
        {
            return;
        }
        if (roleID>=roles.Length)
        {
            Debug.Log("人物ID溢出");
            return;
        }
        // The role is parented to fightPlaceTrans, so NextLevel's DeleteAllChildren removes it
        // along with the rest of the field.
        Transform roleTrans = Instantiate(rolePrefab, RroleStandPlace(standPoint,isEnemy), Quaternion.identity,fightPlaceTrans);
        roleTrans.gameObject.name = "role"+roleID;
        RoleState roleState = roleTrans.GetComponent<RoleState>();
        roleState.InitView(roleID);//初始化位置
        RoleStateSetting(roleState, roleID, isEnemy, standPoint);
        if (isEnemy)
        {
            enemiesList.Add(roleState);
        }
        else
        {
            playersList.Add(roleState);
        }
    }
    /// <summary>
    /// 角色站位
    /// </summary>
    Vector3 RroleStandPlace(int standPoint,bool isEnemy)
    {
        // Positions fan out from the centre: stand positions 1 to 5 map to x offsets 0, -w/5,
        // +w/5, -2w/5 and +2w/5, and positions 6 to 10 repeat that on a second row. For example,
        // position 8 with a screen width of 1000 gives row 1, x = 200 and y = 206 + 150 = 356,
        // returned as (2, 3.56, 0) for an enemy and (2, -3.56, 0) for the player side.
        float width = UtilityFunc.RealScreenW();
        float dis1 =width/ 5;//第一步的距离
        float x = 0;
        float y = 0;
        int row = (standPoint - 1) / 5;
        float disRow = 50f;
        if (standPoint==2||standPoint==7)
        {
            x = -dis1;
        }
        if (standPoint == 3 || standPoint == 8)
        {
            x = dis1;
        }
        if (standPoint == 4 || standPoint == 9)
        {
            x = -2 * dis1;
        }
        if (standPoint == 5 || standPoint == 10)
        {
            x = 2 * dis1;
        }
        // Each row adds 100 plus disRow 50, so rows sit 150 units apart; enemies go above the
        // centre, the player side is mirrored below it, and the result is scaled down by 100.
        y = 206 + 100 * row + disRow * row;
        if (!isEnemy)
        {
            y=-y;
        }
        return new Vector3(x/100, y/100, 0);
    }
    /// <summary>
    /// 角色状态设置
    /// </summary>
    void RoleStateSetting(RoleState roleState, int roleID, bool isEnemy,int position)
    {
        // The ID -1 is the player, whose stats all come from PlayerPrefs; every other ID reads the
        // JSON role table.
        roleState.ids = roleID;
        roleState.standPosition=position;
        if (roleID == -1)
        {
            roleState.type = RoleType.RoleTyePlayer;
            roleState.sex = PlayerPrefs.GetInt("playersex");
            roleState.group = PlayerPrefs.GetInt("playergroup");
            roleState.sex = PlayerPrefs.GetInt("playersex");
            roleState.skillList = UtilityFunc.SkillUsing();
            roleState.originHP = PlayerPrefs.GetInt("playerhp");
            roleState.originMp = PlayerPrefs.GetInt("playermp");
            roleState.attack = PlayerPrefs.GetInt("playerattack");
            roleState.defend= PlayerPrefs.GetInt("playerdefend");
            roleState.avoid = PlayerPrefs.GetInt("playeravoid");
            roleState.hitOk = PlayerPrefs.GetInt("playerhitOk");
            roleState.drugOut = PlayerPrefs.GetInt("playerdrugOut");
            roleState.useDrug = PlayerPrefs.GetInt("playeruseDrug");
            roleState.luck = PlayerPrefs.GetInt("playerluck");
            roleState.blood = PlayerPrefs.GetInt("playerblood");
            roleState.rebound = PlayerPrefs.GetInt("playerrebound");
        }
        else
        {
            Role role = FileC.instance.jsonRoleArr[roleID];
            roleState.type = isEnemy ? RoleType.RoleTyeEnemy : RoleType.RoleTyeFriend;
            roleState.sex = role.sex;
            roleState.group = role.group;
            roleState.sex = role.sex;
            // Enemies drop heart-type skills through SkillListEnemy, while friends take whatever
            // UtilityFunc.FriendSkillList returns.
            roleState.skillList = isEnemy?SkillListEnemy(role.skillList):UtilityFunc.FriendSkillList(roleID);

            // Friends gain per-level bonuses on hp, mp, attack and defend, with level 1 adding
            // nothing; enemies keep the base values. For example, base hp 100, a per-level hp
            // bonus of 20 and friend level 3 give 100 + 20 * 2 = 140.
            int tempLevel = isEnemy ? 0 : UtilityFunc.FriendLevel(roleID)-1;
            roleState.originHP = role.hp+ UtilityFunc.FriendUpAddProp("hp") * tempLevel;
            roleState.originMp = role.mp+ UtilityFunc.FriendUpAddProp("mp") * tempLevel;
            roleState.attack = role.attack+ UtilityFunc.FriendUpAddProp("attack") * tempLevel;
            roleState.defend = role.defend+ UtilityFunc.FriendUpAddProp("defend") * tempLevel;
            roleState.avoid = role.avoid;
            roleState.hitOk = role.hitOk;
            roleState.drugOut = role.drugOut;
            roleState.useDrug = role.useDrug;
            roleState.luck = role.luck;
            roleState.blood = role.blood;
            roleState.rebound = role.rebound;
            // Two roles start with a built-in effect sized by a skill's baseNum: the huangdi role
            // begins with that many shield turns, and ID 88 takes that percent off every normal
            // hit it receives in HPChangeByNormal.
            if (roleState.ids==WORDS.ID_role_huangdi)
            {
                Skill tempSkill= FileC.instance.jsonSkillArr[WORDS.ID_skill_hulongzhenqi];
                roleState.Shield = tempSkill.baseNum;
                roleState.AddState(AddStateType.AddStateTypeShield, tempSkill.baseNum);
            }
            else if (roleState.ids ==88)
            {
                Skill tempSkill = FileC.instance.jsonSkillArr[WORDS.ID_skill_wanfaguizong];
                roleState.reduceAttackedHP = tempSkill.baseNum;
                roleState.AddState(AddStateType.AddStateTypeSpecial1, tempSkill.baseNum);
            }
        }
        // Current HP and MP start full, and the origin snapshots record stats after all bonuses;
        // SkillAddHP, rebound and SkillSpecial scale from originHP.
        roleState.Hp = roleState.originHP;
        roleState.Mp = roleState.originMp;
        roleState.originAttack = roleState.attack;
        roleState.originDefend = roleState.defend;
    }
    /// <summary>
    /// 除去心法等不需要释放
    /// 敌方没有技能
    /// </summary>
    int[] SkillListEnemy(string skillString)
    {
        // Returns the enemy's skill IDs without heart-type skills, or null when the string parses
        // to null or no skill is left; EnemyAutoAttack treats a null list as normal attacks only.
        int[] tempIntArr = UtilityFunc.StringToIntArray(skillString);
        if (tempIntArr == null)
        {
            return null;
        }
        List<int> tempList = new List<int>();
        for (int i = 0; i < tempIntArr.Length; i++)
        {
            Skill tempSkill= FileC.instance.jsonSkillArr[tempIntArr[i]];
            if (tempSkill.type != SkillType.SkillTypeHeart)
            {
                tempList.Add(tempIntArr[i]);
            }
        }
        if (tempList!=null&&tempList.Count>0)
        {
            return tempList.ToArray();
        }
        return null;
    }
    /// <summary>
    /// 阵法增益 暂时没有用
    /// </summary>
    void TeamOrgAdding(int teamID, int teamLevel, RoleState roleState)
    {
        Team tempTeam = FileC.instance.jsonTeamArr[teamID];
        switch (tempTeam.workType)
        {
            case TeamWorkType.teamWorkTypeAttack:
                roleState.attack = roleState.attack * (100 + tempTeam.basic + tempTeam.add * teamLevel) / 100;
                break;
            case TeamWorkType.teamWorkTypeDefend:
                roleState.defend = roleState.defend * (100 + tempTeam.basic + tempTeam.add * teamLevel) / 100;
                break;
            case TeamWorkType.teamWorkTypeHp:
                roleState.Hp = roleState.Hp * (100 + tempTeam.basic + tempTeam.add * teamLevel) / 100;
                break;
            case TeamWorkType.teamWorkTypeMp:
                roleState.Mp = roleState.Mp * (100 + tempTeam.basic + tempTeam.add * teamLevel) / 100;
                break;
        }
    }
    #endregion
    #endregion
    #region BattleFiled Logic.
    /// <summary>
    /// 武战斗的流程也相当于游戏的流程，现实的规则和 简介明了 那么面向所有年龄阶层
    /// </summary>
    void StartFighting()
    {
        // Sums avoid on each side, and the player side opens on a tie or better. Either way the
        // opening actor is the first role in slot order, picked without the sleep check that
        // NextRound applies.
        int avoidCountOfPlayer = 0;
        int avoidCountOfEnemy = 0;
        for (int i = 0; i < playersList.Count; i++)
        {
            avoidCountOfPlayer += playersList[i].avoid;
        }
        for (int i = 0; i < enemiesList.Count; i++)
        {
            avoidCountOfEnemy += enemiesList[i].avoid;
        }
        //玩家方为先手的条件为 玩家方回避力高于或者等同于 敌人方的回避力之和。
        bool playFirst= avoidCountOfPlayer >= avoidCountOfEnemy;

        if (playFirst)
        {
            Debug.Log("我方先手");
            PlayersRound(0);
        }
        else
        {
            Debug.Log("敌方先手");
            EnemiesRound(0);
        }
    }
    /// <summary>
    /// Sets the actor and its target, spawns the skill panel and returns; the turn goes on only
    /// when a panel button calls NormalAttack, UseSkill or GentelWork.
    /// </summary>
    void PlayersRound(int roleIndex)
    {
        attackRole = playersList[roleIndex];
        int[] skills = attackRole.skillList;
        KnowTheDefendRole(true);
        AddSkillPanel(skills);
    }
    /// <summary>
    /// 敌方出手 模拟出手流程
    /// </summary>
    void EnemiesRound(int roleIndex)
    {
        // Unlike PlayersRound, the enemy acts immediately, with no input.
        Debug.Log("敌方回合!");
        attackRole = enemiesList[roleIndex];
        KnowTheDefendRole(false);
        EnemyAutoAttack();
    }
    /**
     * 敌方出手时的某些模拟出手规则
     */
    void EnemyAutoAttack()
    {
        // Random.Range with int bounds excludes the maximum, so ram is 1 to 4 and ram > 2 is a
        // half chance. A skill is tried only when fightRound is 0, 4, 8 and so on and the enemy
        // has skills; otherwise it attacks normally.
        int ram = Random.Range(1, 5);
        Debug.Log("敌方回合!2:::" + ram+" fightround:"+ fightRound);
        if (attackRole.skillList != null && fightRound % 4 == 0 && ram > 2)
        {
            int[] skillArr = attackRole.skillList;
            // Picks uniformly among all listed skills, index 0 to Length - 1.
            int index = Random.Range(0, skillArr.Length);
            int skillID = skillArr[index];
            Skill skill = FileC.instance.jsonSkillArr[skillID];
            Debug.Log("敌方回合!3");
            // This compares the raw skill.mpNeed, not the MpNeed total, and SkillWork does not
            // deduct Mp from enemies, so the comparison stays against the enemy's unspent Mp.
            if (skill.mpNeed <= attackRole.Mp)
            {
                UseSkill(skillID);
            }
            else
            {
                NormalAttack();
            }
        }
        else
        {
            Debug.Log("敌方回合!4");
            NormalAttack();
        }
    }
    /// <summary>
    /// 判断防守者
    /// </summary>
    void KnowTheDefendRole(bool isPlayerRound)
    {
        // A front-row attacker at stand position 1 to 5 faces the living opponent at the same
        // stand position when that slot is filled. A back-row attacker, an empty opposite slot or
        // a dead opponent falls back to the first living opponent in list order. For example, a
        // player at position 2 hits enemy slot 2 while it lives, then the first surviving enemy.
        int standPos = attackRole.standPosition;
        bool exist = false;
        if (isPlayerRound)
        {
            // The length check keeps standPos - 1 inside the opposing team array before its slot
            // is read.
            if (standPos <= 5 && standPos <= UtilityC.instance.enemyTeam.Length && UtilityC.instance.enemyTeam[standPos - 1] != 0)
            {
                for (int i = 0; i < enemiesList.Count; i++)
                {
                    if (enemiesList[i].standPosition == standPos && enemiesList[i].Hp > 0)
                    {
                        defendRole = enemiesList[i];
                        exist = true;
                        break;
                    }
                }
                if (!exist)
                {
                    defendRole = AliveRole(enemiesList);
                }
            }
            else
            {
                defendRole = AliveRole(enemiesList);
            }
        }
        else
        {
            if (standPos <= 5 && standPos <= UtilityC.instance.playerTeam.Length && UtilityC.instance.playerTeam[standPos - 1] != 0)//永远在判断
            {
                for (int i = 0; i < playersList.Count; i++)
                {
                    if (playersList[i].standPosition == standPos && playersList[i].Hp > 0)
                    {
                        defendRole = playersList[i];
                        Debug.Log(defendRole.name);
                        exist = true;
                        break;
                    }
                }

                if (!exist)
                {
                    defendRole = AliveRole(playersList);
                }
            }
            else
            {
                defendRole = AliveRole(playersList);
            }
        }
        // Moves the target marker just below the chosen defender; AliveRole gives null when the
        // whole side is dead.
        defenderDownImg.gameObject.transform.position = new Vector3(defendRole.gameObject.transform.position.x,
            defendRole.gameObject.transform.position.y-0.1f) ;

    }
    /// <summary>
    /// Returns the first role in list order with Hp above 0, or null when none is alive.
    /// </summary>
    RoleState AliveRole(List<RoleState> roleList)
    {
        RoleState rs = null;
        Debug.Log("roles:"+roleList.Count);
        for (int i = 0; i < roleList.Count; i++)
        {
            if (roleList[i].Hp > 0)
            {
                rs = roleList[i];
                break;
            }
        }
        return rs;
    }

    #endregion
    #region Skill panel
    void AddSkillPanel(int[] skills)
    {
        // The panel is loaded from Resources on every player-side turn and named panelName, so the
        // normal-attack handler and UseSkill can find and destroy it with GameObject.Find.
        GameObject skillPanelPrefab=(GameObject)Resources.Load("Prefabs/SkillPanel");
        Transform skillPanel = Instantiate(skillPanelPrefab.transform, 
            new Vector3(0, -2.56f,0), Quaternion.identity, fightPlaceTrans);
        skillPanel.name =panelName;
        SkillPanelOC skillPanelSC = skillPanel.GetComponent<SkillPanelOC>();
        //技能UI赋值事件绑定
        if (attackRole.type==RoleType.RoleTyePlayer)
        {
            // Only the player character can yield a move; friends on the player side get no gentle
            // button.
            skillPanelSC.gentleBtn.onClick.AddListener(() =>
            {
                GentelWork(skillPanel.gameObject);
            });
        }
        else
        {
            skillPanelSC.gentleBtn.gameObject.SetActive(false);
        }

        // Btn1 is always the normal attack; clicking it runs the whole attack first, then removes
        // the panel by name.
        Button attackBtn = skillPanel.Find("Skills/Btn1").GetComponent<Button>();
        attackBtn.onClick.AddListener(() =>
        {
            NormalAttack();
            Destroy(GameObject.Find(panelName));
        });
        // A null skill list leaves only the normal attack and, for the player, the gentle button.
        if (skills == null)
        {
            return;
        }
        for (int i = 0; i < 4 && i < skills.Length; i++)
        {
            // Btn2 to Btn5 show at most the first four skills. Each button is renamed to its skill
            // ID and the click handler parses that name back, so the handler never reads the loop
            // variable.
            int childIndex = i + 2;
            int skillID = skills[i];
            Transform child = skillPanel.Find("Skills/Btn" + childIndex);
            child.gameObject.SetActive(true);
            child.name = skillID.ToString();
            Button skillBtn = child.GetComponent<Button>();
            skillBtn.onClick.AddListener(() =>
            {
                UseSkill(int.Parse(skillBtn.name));
            });
            Image skillImg = child.Find("ImageSkill").GetComponent<Image>();
            skillImg.sprite =Resources.Load("Images/Skill/skill" + skillID + "m",typeof(Sprite)) as Sprite; ;
            Text skillName = child.Find("Name").GetComponent<Text>();
            skillName.text = FileC.instance.jsonSkillArr[skillID].name;
        }
    }
    /// <summary>
    /// Yielding spends the turn without damage and counts toward the honor multiplier in
    /// GameOverView. A yield against a defender whose sex differs from the stored player sex also
    /// counts toward the love bonus.
    /// </summary>
    void GentelWork(GameObject skillPanel)
    {
        gentleTimes++;
        if (PlayerPrefs.GetInt("playersex")!=defendRole.sex)
        {
            gentleTimesSex++;
        }
        Destroy(skillPanel);
        ShowRoleTip("让你一招又何妨！", Color.black, 
            new Vector3(attackRole.transform.position.x, attackRole.transform.position.y));
        // After roundTime the turn passes to the next player-side role; isEnemy false keeps the
        // search on the player list.
        StartCoroutine(WaitWork(roundTime, () =>
        {
            //这里不需要检查回合结果。
            NextRound(false, attackRole.standPosition);
        }));
    }
    #endregion
    #region Round over
    /// <summary>
    /// 等待即将发生的一切 demo 等待阶段
    /// </summary>
    IEnumerator WaitWork(float time,WaitDoing waitDoing)
    {
        // Runs the callback once after the given number of seconds.
        yield return new WaitForSeconds(time);
        waitDoing();
    }
    delegate void WaitDoing();
    /// <summary>
    /// 回合的结果
    /// </summary>
    IEnumerator RoundResult()
    {
        // The dead flags are read before the wait, so they reflect the HP the caller already
        // subtracted; the delay lets the action's tips and animations play before the next turn or
        // the result view.
        bool isAllPlayerDead = true;
        bool isAllEnemyDead = true;
        for (int i = 0; i < playersList.Count; i++)
        {
            if (playersList[i].Hp > 0)
            {
                isAllPlayerDead = false;
                break;
            }
        }
        for (int i = 0; i < enemiesList.Count; i++)
        {
            if (enemiesList[i].Hp > 0)
            {
                isAllEnemyDead = false;
            }
        }
        yield return new WaitForSeconds(roundTime);
        Debug.Log("一次攻击结束！");
        if (isAllEnemyDead||isAllPlayerDead)
        {
            // A result with both sides dead counts as a win, because GameOverView branches on
            // isEnemyDead first.
            GameOverView(isAllEnemyDead,isAllPlayerDead);
        }
        else
        {
            // The turn stays with the attacker's side and searches after the attacker's stand
            // position; NextRound switches sides when nobody later can act.
            NextRound(attackRole.type==RoleType.RoleTyeEnemy,attackRole.standPosition);
        }
    }
    /// <summary>
    /// Scans the given side in list order for the first living role placed after preStandPosition.
    /// Each role it reaches has its poison and shield counters cut by one, and a sleeping one loses
    /// one sleep turn and is skipped. For example, with living roles at 1, 3 and 6 (the one at 6
    /// asleep with Sleeping 1) and preStandPosition 1, position 3 acts. Searching from 3, position
    /// 6 drops to 0 sleep but is still skipped, so ChangeTeamRound runs.
    /// </summary>
    void NextRound(bool isEnemy,int preStandPosition)
    {
        bool someoneExist = false;
        int index = 0;
        Debug.Log("Next round："+fightRound);
        List<RoleState> roles = !isEnemy ? playersList : enemiesList;
        for (int i = 0; i < roles.Count; i++)
        {
            RoleState att = roles[i];
            if (att.Hp <= 0 || att.standPosition <= preStandPosition)
            {
                continue;
            }
            if (att.Druging > 0)
            {
                att.Druging--;
            }
            if (att.Shield > 0)
            {
                att.Shield--;
            }
            if (att.Sleeping > 0)
            {
                att.Sleeping--;
            }
            else
            {
                index = i;
                someoneExist = true;
                break;
            }
        }
        if (someoneExist)
        {
            if (isEnemy)
            {
                EnemiesRound(index);
            }
            else
            {
                PlayersRound(index);
            }
        }
        else
        {
            // Nobody on this side is left to act, so the other side takes over; ChangeTeamRound
            // receives the side that is starting.
            ChangeTeamRound(!isEnemy);
        }
    }
    /// <summary>
    /// 换轮次
    /// </summary>
    void ChangeTeamRound(bool isEnemyRound)
    {
        // fightRound counts side switches, not full exchanges; EnemyAutoAttack reads it for its
        // skill chance on every fourth value.
        Debug.Log("change换round啦");
        fightRound++;
        // With isEnemyRound true this picks playersList, so counters tick on the side that just
        // finished, dead roles included, before the new side's first actor is searched from
        // position 0.
        List<RoleState> roleList= !isEnemyRound?enemiesList: playersList;
        for (int i = 0; i < roleList.Count; i++)
        {
            RoleState tempRole = roleList[i];
            if (tempRole.Druging > 0)
            {
                tempRole.Druging--;
            }
            if (tempRole.Shield > 0)
            {
                tempRole.Shield--;
            }
            if (tempRole.Sleeping > 0)
            {
                tempRole.Sleeping--;
            }
            Debug.Log(tempRole.name + ":role:" + tempRole.Sleeping);
        }
        // The stored playerfightRound counter also rises by one per side switch; GameOverView
        // reads it for gift amounts.
        int playerFightRound = PlayerPrefs.GetInt("playerfightRound");
        PlayerPrefs.SetInt("playerfightRound",playerFightRound+1);
        NextRound(isEnemyRound, 0);
    }
    /// <summary>
    /// 进入下一关
    /// </summary>
    void NextLevel()
    {
        // Moves to the next fight of the current chapter: the new enemy team is the chapter's
        // fighters entry at the new level, while UtilityC's player team is reused. Every child of
        // the field is destroyed and all per-battle fields are reset before the roles are rebuilt,
        // so no old RoleState stays in the lists.
        UtilityC.instance.preLevel++;
        int level = UtilityC.instance.preLevel;
        Txdy txdy = FileC.instance.jsonTxdyArr[UtilityC.instance.preChapter];
        string[] fighters = UtilityFunc.StringToStringArray(txdy.fighters);
        string enemy = fighters[level];
        UtilityC.instance.enemyTeam = UtilityFunc.EnemyTeamSort(enemy);
        UtilityFunc.DeleteAllChildren(fightPlaceTrans);
        UtilityFunc.ShowTipText("第" + (level + 1) + "关");
        //以下是需要重新初始化的人物数据信息
        playersList = null;
        enemiesList = null;
        playersList = new List<RoleState>();
        enemiesList = new List<RoleState>();
        attackRole =null;
        defendRole =null;
        // Resetting fightRound restarts EnemyAutoAttack's every-fourth-switch skill pattern.
        fightRound = 0;
        gentleTimes = 0;
        gentleTimesSex = 0;

        InitRoles();
        StartFighting();
    }
    /// <summary>
    /// 游戏结束
    /// </summary>
    void GameOverView(bool isEnemyDead, bool isPlayerDead)
    {
        // On a loss, shows the result view with every reward at zero; in a one-versus-one fight
        // (prePlace -2) it also records the defeat, then returns. Two special places grant only
        // their place level and a scripted scene. Every other win sums rewards per enemy, applies
        // them, fills the result view, rolls item drops and advances place or chapter progress.
        Debug.Log("game over:"+ (isEnemyDead ? "赢了" : "输了"));
        Debug.Log("1");
        int playerLuck = PlayerPrefs.GetInt("playerluck");
        int exp = 0;//经验
        int wxd = 0;//晚香经验
        int bodyExp = 0;
        int money = 0;//金钱
        string extraString = string.Empty;//额外信息
        int honor = 0;//声望
        int totalLevel = 0;//敌人等级之和
        int maxLevel = 0;//最大敌人等级
        if (!isEnemyDead)
        {
            GameObject fightResultPrefab = (GameObject)Resources.Load("Prefabs/FightResult");
            Transform fightResult = Instantiate(fightResultPrefab.transform, fightPlaceTrans);
            FightResultOC fightResultCS = fightResult.GetComponent<FightResultOC>();
            fightResultCS.InitView(isEnemyDead, money, exp, wxd, honor, bodyExp, extraString, NextLevel);

            if (UtilityC.instance.prePlace==-2)//1v1
            {
                UtilityFunc.FightOneVOneResult(enemiesList[0].ids,0,false);
            }
            return;
        }
        // These two places skip the normal rewards and result view, so their place level is raised
        // here; the return bypasses the progress code below.
        if (UtilityC.instance.prePlace == WORDS.ID_place_icebox)
        {
            UtilityFunc.PlaceLevelAdd(UtilityC.instance.prePlace);
            StartCoroutine(ShowWinIceBox());
            return;
        }
        else if (UtilityC.instance.prePlace == WORDS.ID_place_hulongjiuwei)
        {
            UtilityFunc.PlaceLevelAdd(UtilityC.instance.prePlace);
            StartCoroutine(ShowCutHand());
            return;
        }

        // Int Random.Range excludes its maximum, so each enemy adds 15 to 24 wxd, 1 to 9 bodyExp
        // and its level times 2 to 4 in money. For example, enemies of levels 3 and 5 give
        // totalLevel 8 and maxLevel 5.
        for (int i = 0; i < enemiesList.Count; i++)
        {
            int enemyLevel = FileC.instance.jsonRoleArr[enemiesList[i].ids].level;
            exp = exp+enemyLevel*WORDS.Exp_get_per_level;
            wxd = wxd+Random.Range(15,25);
            bodyExp = bodyExp+Random.Range(1,10);
            money = money+enemyLevel*Random.Range(2,5);
            Debug.Log("ids:"+ enemiesList[i].ids+" level:"+enemyLevel+" exp:"+exp);
            totalLevel += enemyLevel;
            if (enemyLevel>maxLevel)
            {
                maxLevel = enemyLevel;
            }
        }
        Debug.Log("2");
        // Yield counts are capped at 10 only when at least one yield happened; the love change is
        // twice the opposite-sex yield count, so 3 such yields give 6.
        if (gentleTimes > 0)
        {
            if (gentleTimes>10)
            {
                gentleTimes = 10;
            }
            if (gentleTimesSex > 10)
            {
                gentleTimesSex = 10;
            }
            extraString= "让对手"+gentleTimes+"招，声望+"+gentleTimes+"倍";
            if (gentleTimesSex>0)
            {
                extraString = extraString + ",异性缘+" + gentleTimesSex * 2;
                UtilityFunc.ChangeLove(gentleTimesSex * 2);
            }
        }
        Debug.Log("3");
        // Honor grows with each yield: with totalLevel 8 and 2 yields it is 8 * 2 * 3 = 48, and
        // with none it is 16.
        honor = totalLevel * 2*(gentleTimes+1);
        UtilityFunc.ChangeHonor(honor);
        // levelUp is kept until the end, where it triggers the stat refresh and the level-up
        // animation.
        bool levelUp=UtilityFunc.AddPlayerExp(exp);
        UtilityFunc.AddBodyExp(bodyExp);
        UtilityFunc.ChangePointGoods(PointGoodsType.PointGoodsMoney, money);
        UtilityFunc.ChangePointGoods(PointGoodsType.PointGoodsWXD, wxd);

        Debug.Log("4");
        //UI表现
        GameObject fightResultPrefab1 = (GameObject)Resources.Load("Prefabs/FightResult");
        Transform fightResult1 = Instantiate(fightResultPrefab1.transform, fightPlaceTrans);
        FightResultOC fightResultCS1 = fightResult1.GetComponent<FightResultOC>();
        fightResultCS1.InitView(isEnemyDead, money, exp, bodyExp, wxd, honor, extraString, NextLevel);
        Debug.Log("5");
        //物品奖励
        int prizeID = UtilityFunc.PrizeIDByEnemyData(totalLevel,maxLevel) ;
        fightResultCS1.AddGoods(prizeID,1);
        //不能获得一样以上的道具
        if (UtilityC.instance.preChapter>=0)
        {
            
            Txdy txdy = FileC.instance.jsonTxdyArr[UtilityC.instance.preChapter];
            string[] fighters = UtilityFunc.StringToStringArray(txdy.fighters);
            // The chapter's top item can drop only on the chapter's final level, when a 0 to 99
            // roll beats 65 minus luck / 10; with luck 50 the roll must exceed 60, which is 39
            // values in 100.
            if (txdy.topGoods>0)
            {
                if (Random.Range(0,100)>65-playerLuck/10&&UtilityC.instance.preLevel== fighters.Length-1)
                {
                    fightResultCS1.AddGoods(txdy.topGoods, 1);
                }
            }
        }
        else if (UtilityC.instance.prePlace >= 0)
        {
            Place place = FileC.instance.jsonPlaceArr[UtilityC.instance.prePlace];
            // A goods string of "null" means no drop. Otherwise the numbers are used as chance,
            // item ID, amount and a level flag: flag 0 always allows the roll, and flag 1 allows
            // it only while the place level is 0. The roll is 1 to 99, so a chance of 30 succeeds
            // on 29 of 99 values.
            if (place.goods!="null")
            {
                int[] goods = UtilityFunc.StringToIntArray(place.goods);
                int ram = Random.Range(1, 100);
                //只有一定等级随机性
                bool atLeval = goods[3]==0||(goods[3] == 1 && UtilityFunc.PlaceLevel(place.ids)==0);
                if (atLeval&&ram<goods[0])
                {
                    fightResultCS1.AddGoods(goods[1], goods[2]);
                }
            }
        }

        Debug.Log("6");
        //胜利属性加成值也随着战斗而提升
        int playerFightRound = PlayerPrefs.GetInt("playerfightRound");//总场次大于某一个的时候，会掉落随机石头等道具
        // The gift is one of two items at even odds. Its base amount is 1 when a 1 to 99 roll is
        // below luck, else 0, and battle-count milestones then override it, with later checks
        // winning. A count of 30 gives 2, 50 gives 3, 300 gives 5, and a count of 0 passes every
        // check and gives 5.
        int giftType = (Random.Range(0, 2)!=0)?WORDS.ID_wine:WORDS.ID_flower;
        int giftAmount = (Random.Range(1,100) >= playerLuck) ? 0 : 1;
        if (playerFightRound%3==0)
        {
            giftAmount =1;
        }
        if (playerFightRound%10==0)
        {
            giftAmount = 2;
        }
        if (playerFightRound%50==0)
        {
            giftAmount = 3;
        }
        if (playerFightRound % 100 == 0)
        {
            giftAmount = 5;
        }
        if (giftAmount > 0)
        {
            fightResultCS1.AddGoods(giftType, giftAmount);
        }

        Debug.Log("8");
        // isEnemyDead is always true here, because a loss returned earlier. Place progress is
        // checked before chapter progress, and a one-versus-one fight reports the win with the
        // capped yield count.
        if (isEnemyDead)
        {
            if (UtilityC.instance.prePlace>=0)
            {
                UtilityFunc.PlaceLevelAdd(UtilityC.instance.prePlace);
            }
            else if (UtilityC.instance.preChapter>=0)
            {
                int thisTxdy = UtilityC.instance.preChapter;
                int thisTxdyLevel = UtilityC.instance.preLevel;
                int playerTxdy = PlayerPrefs.GetInt("playerTxdyChapter");
                int playerTxdyLevel = PlayerPrefs.GetInt("playerTxdyChapterLevel");
                // Progress moves only when this fight is in the saved chapter at or beyond the
                // saved level, so replaying an earlier fight changes nothing. Beating the last
                // level moves to level 0 of the next chapter; any other level saves the level
                // after it.
                if (thisTxdy==playerTxdy&&thisTxdyLevel>= playerTxdyLevel)
                {
                    Txdy txdyMax = FileC.instance.jsonTxdyArr[thisTxdy];
                    int maxLevelIndex = UtilityFunc.StringToStringArray(txdyMax.fighters).Length-1;
                    if (thisTxdyLevel == maxLevelIndex)//当前已经是打到最后一关了
                    {
                        PlayerPrefs.SetInt("playerTxdyChapter", playerTxdy+1);
                        PlayerPrefs.SetInt("playerTxdyChapterLevel",0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("playerTxdyChapterLevel", thisTxdyLevel + 1);
                    }
                    PlayerPrefs.Save();
                }
            }
            else if (UtilityC.instance.prePlace == -2)
            {
                UtilityFunc.FightOneVOneResult(enemiesList[0].ids, gentleTimes,true);
            }
        }

        if (isEnemyDead)
        {
            if (isPlayerDead)
            {
                Debug.Log("平局");
            }
        }
        if (levelUp)
        {
            UtilityFunc.FightDataRefresh();
            UtilityFunc.LevelUpGif();
        }

    }
    /// <summary>
    /// Shows this place's win animation, then after 1.6 seconds the prize dialog with its fixed
    /// role, line and item.
    /// </summary>
    IEnumerator ShowWinIceBox()
    {
        UtilityFunc.ShowIceBoxGif();
        yield return new WaitForSeconds(1.6f);
        UtilityFunc.ShowPrizeWithRole(WORDS.ID_role_huayixue,"哈哈哈哈哈哈~~我终于可以去死了~！人终有一死，年轻人，趁活着的时候，好好的做你想做的事情！死亡不只是一个终点，同时也是一个警钟！",WORDS.ID_goods_wushuangdao,1);
    }
    /// <summary>
    /// Plays two full-screen clips in sequence, each given 1.98 seconds; ShowCutHandEnd then calls
    /// FriendStateChange and shows a prize of 10 wine.
    /// </summary>
    IEnumerator ShowCutHand()
    {
        UtilityFunc.ShowFullScreenMovie("ks1","skill_sword");
        yield return new WaitForSeconds(1.98f);
        StartCoroutine(ShowCutHandEnd());
    }
    IEnumerator ShowCutHandEnd()
    {
        UtilityFunc.ShowFullScreenMovie("ks2", "huangdia");
        yield return new WaitForSeconds(1.98f);
        UtilityFunc.FriendStateChange(5, 1);//梅超风恢复
        UtilityFunc.ShowPrizeWithRole(WORDS.ID_role_huangdi,"我的手~！啊~~御医！御医呢~~死太监先快给我来包扎~~啊啊啊~~啊啊~~",WORDS.ID_wine,10);
    }
    #endregion
    #region In fighting
    #region Attack
    /// <summary>
    /// Enemy lines appear only when the fightsayingopen preference is 0, and then on a 1 in 4 roll.
    /// </summary>
    private void AttackSaying()
    {
        if (PlayerPrefs.GetInt("fightsayingopen")==0&&Random.Range(0, 4)==0&&attackRole.type==RoleType.RoleTyeEnemy)
        {
            GameObject roleSayingObj = (GameObject)Resources.Load("Prefabs/RoleSaying");
            Transform roleSaying = Instantiate(roleSayingObj.transform, attackRole.gameObject.transform.position, Quaternion.identity, GameObject.Find("View").transform);
            RoleSayingOC roleSayingSC = roleSaying.GetComponent<RoleSayingOC>();
            roleSayingSC.InitView(attackRole.ids);
        }
    }
    /// <summary>
    /// Damage is computed and shown first, and HpChangeByPassive runs before the damage is
    /// subtracted. Lifesteal therefore uses the defender's HP from before this hit, and a killing
    /// blow can still trigger lifesteal and rebound. RoundResult starts last, so its death check
    /// sees the final HP.
    /// </summary>
    void NormalAttack()
    {
        int tempHurt = HPChangeByNormal(attackRole, defendRole);
        float sx = defendRole.transform.position.x;
        float sy = defendRole.transform.position.y;
        ShowRoleTip("-" + tempHurt, Color.red, new Vector3(sx,sy));
        AttackSaying();
        HpChangeByPassive(false);
        // An ID of -1 marks a normal attack for AnimationOfSkill, ShowSkillName and
        // PlayAttackSound.
        int attackID = -1;//目前普通攻击id几位-1
        
        List<RoleState> beSkilledRoles = new List<RoleState>();
        beSkilledRoles.Add(defendRole);
        AnimationOfSkill(attackID, beSkilledRoles);
        defendRole.Hp -= tempHurt;
        PlayAttackSound();
         
        StartCoroutine(RoundResult());
    }
    /// <summary>
    /// 被动效果
    /// </summary>
    void HpChangeByPassive(bool toMate)
    {
        // Applies passives after an action; toMate true, for a friendly skill, turns off lifesteal
        // and rebound but not poison. Lifesteal heals blood percent of the defender's current HP,
        // not of the damage: defender HP 200 and blood 10 give 20.
        float sx = attackRole.transform.position.x;
        float sy = attackRole.transform.position.y;
        if (defendRole.Hp>0&&!toMate&&attackRole.blood>0)
        {
            int addBlood = (int)(defendRole.Hp*(float)attackRole.blood/100);
            ShowRoleTip("吸血 +" + addBlood, Color.green, new Vector3(sx, sy));
            attackRole.Hp += addBlood;
        }
        // A poisoned role takes its poison damage on its own action. Druging drops by one here and
        // also in NextRound and ChangeTeamRound.
        if (attackRole.Druging>0)
        {
            attackRole.Hp -= attackRole.drugHP;
            ShowRoleTip("中毒 -" + attackRole.drugHP, Color.red, new Vector3(sx, sy));
            attackRole.Druging--;
        }
        // Rebound fires when a 1 to 100 roll is below the defender's luck and takes rebound
        // percent of the attacker's originHP: originHP 500, rebound 10 and luck 30 give 50 damage
        // on 29 rolls out of 100.
        if (defendRole.rebound>0&&defendRole.Hp>0&&!toMate)
        {
            int ram = Random.Range(1, 101);
            if (ram<defendRole.luck)
            {
                int rebounHP = (int)(attackRole.originHP*(float)defendRole.rebound/100);
                ShowRoleTip("反伤 -" + rebounHP, Color.red, new Vector3(sx, sy));
                attackRole.Hp -= rebounHP;
            }
        }
    }
    /// <summary>
    /// 这里是判断能力值的大小
    /// </summary>
    int HPChangeByNormal(RoleState attacker,RoleState defender)
    {
        // Any shield makes the hit 0. Otherwise damage is 20 * attack / defend, plus 2 * (attack -
        // defend) when attack is higher, plus int(attack * 0.1) + int(sqrt(attack)). Attack 100
        // against defend 50 gives 40 + 100 + 10 + 10 = 160, and a 25 reduction cuts it to 120;
        // attack 50 against defend 100 gives 10 + 0 + 5 + 7 = 22.
        if (defender.Shield > 0)//有盾情况直接免疫
        {
            return 0;
        }
        else
        {
            int hurt = 0;
            int attack = attacker.attack;
            int defend = defender.defend;
            int constH= (int)(attack*0.1f)+(int)Mathf.Sqrt(attack);
            float k1 = 20;
            float k2 = 2;
            float step1 = k1 * attack/defend;
            float step2 = 0;
            if (attack>defend)
            {
                step2 = k2 * (attack - defend);
            }
            hurt = (int)(step2+ step1)+constH;
            if (defender.reduceAttackedHP>0)
            {
                hurt=(int)(hurt*((100- defender.reduceAttackedHP) /100.0f));
            }
            // Only a negative result is raised to 1; a result of 0 stays 0.
            if (hurt<0)
            {
                hurt= 1;
            }
            return hurt;
        }
    }

    #endregion
    #region Skill
    /// <summary>
    /// 技能使用流程
    /// </summary>
    void UseSkill(int skillID)
    {
        // Only the player side pays MP, so only it is checked here; a failed check returns before
        // the panel is destroyed, so the player can pick another button.
        if (attackRole.Mp < MpNeed(skillID)&&attackRole.type!= RoleType.RoleTyeEnemy)
        {
            UtilityFunc.ShowTipTextNobg("内力不足！");
            return;
        }
        Debug.Log("can use");
        Skill skill= FileC.instance.jsonSkillArr[skillID];
        List<RoleState> beSkilledRoles = new List<RoleState>();
        // Area skills hit every living role of one side: the opposing side for hostile skills and
        // the user's own side for friendly ones, whichever side the user is on.
        if (skill.toAll)
        {
            if (attackRole.type==RoleType.RoleTyeEnemy)
            {
                //敌人攻击
                if (!skill.toFriend)
                {
                    for (int i = 0; i < playersList.Count; i++)
                    {
                        if (playersList[i].Hp>0)
                        {
                            beSkilledRoles.Add(playersList[i]);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < enemiesList.Count; i++)
                    {
                        if (enemiesList[i].Hp > 0)
                        {
                            beSkilledRoles.Add(enemiesList[i]);
                        }
                    }
                }
            }
            else
            {
                //玩家人物阵营进行技能申请。
                if (skill.toFriend)
                {
                    for (int i = 0; i < playersList.Count; i++)
                    {
                        if (playersList[i].Hp > 0)
                        {
                            beSkilledRoles.Add(playersList[i]);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < enemiesList.Count; i++)
                    {
                        if (enemiesList[i].Hp > 0)
                        {
                            beSkilledRoles.Add(enemiesList[i]);
                        }
                    }
                }
            }
            SkillWork(skillID, beSkilledRoles);
        }
        else
        {
            //单体目标选取
            if (skill.toFriend && attackRole.type != RoleType.RoleTyeEnemy)
            {
                // A player side's single-target friendly skill waits for a click. SkillWork and
                // RoundResult run only once a target is chosen. An enemy's goes to the enemy itself.
                ChooseFriendToUseSkill(skillID);
            }
            else
            {
                beSkilledRoles.Add(skill.toFriend ? attackRole : defendRole);
                SkillWork(skillID, beSkilledRoles);
            }
        }
        // This also runs on enemy turns and while a friend target is still being chosen, so the
        // panel is gone before the target click.
        Destroy(GameObject.Find(panelName));
    }
    /// <summary>
    /// 选择某个给予技能的伙伴，只选择了活着的伙伴
    /// </summary>
    void ChooseFriendToUseSkill(int skillID)
    {
        // The dim full-screen background under View parents every target button, so destroying it
        // after one click removes all of them. A separate list is made for each role, so each
        // click handler targets its own role.
        GameObject bgPrefab = (GameObject)Resources.Load("Prefabs/FullScreenBg");
        Transform bgTrans = Instantiate(bgPrefab.transform,GameObject.Find("View").transform);
        Image bgImg = bgTrans.GetComponent<Image>();
        bgImg.color = new Color(bgImg.color.r, bgImg.color.g, bgImg.color.b, 0.1f);
        for (int i = 0; i < playersList.Count; i++)
        {
            if (playersList[i].Hp>0)
            {
                playersList[i].ShowChooseOutline();
                List<RoleState> roles=new List<RoleState>();
                roles.Add(playersList[i]);
                GameObject roleChoosePrefab= (GameObject)Resources.Load("Prefabs/RoleChoose");
                Transform roleChooseTrans = Instantiate(roleChoosePrefab.transform, new Vector3(playersList[i].transform.position.x,playersList[i].transform.position.y),Quaternion.identity,bgTrans);
                RoleChooseOC roleChooseSC = roleChooseTrans.GetComponent<RoleChooseOC>();
                roleChooseSC.btn.onClick.AddListener(() =>
                {
                    SkillWork(skillID,roles);
                    Destroy(bgTrans.gameObject);
                });
            }
        }
    }
    /// <summary>
    /// 使用某个技能之后的行为
    /// </summary>
    void SkillWork(int skillID,List<RoleState> beSkilledRoles)
    {
        // Applies one skill to the given targets. The effect method chosen by fightType changes
        // stats and HP first; then MP is paid, passives run, sound and animation play, and
        // RoundResult judges the outcome. A fightType with no case here, such as SkillAddMp,
        // changes nothing but still costs MP and ends the turn.
        AttackSaying();
        Skill skill = FileC.instance.jsonSkillArr[skillID];
        SkillFightType type=skill.fightType;
        switch (type)
        {
            case SkillFightType.SkillFTAddDefend:
                SkillAddDefend(skillID,beSkilledRoles);
                break;
            case SkillFightType.SkillFTAddHP:
                SkillAddHP(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillFTAttack:
                SkillAttack(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillFTDrug:
                SkillDrug(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillFTReduceDefend:
                SkillReduceDefend(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillFTShield:
                SkillShield(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillFTSleep:
                SkillSleep(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillAddAttack:
                SkillAddAttack(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillReduceAttack:
                SkillReduceAttack(skillID, beSkilledRoles);
                break;
            case SkillFightType.SkillSpecial:
                SkillSpecial(skillID, beSkilledRoles);
                break;
            default:
                break;
        }
        // toFriend decides whether HpChangeByPassive may apply lifesteal and rebound.
        bool isFriendSKill = FileC.instance.jsonSkillArr[skillID].toFriend;
        if (attackRole.type != RoleType.RoleTyeEnemy)
        {
            // MpNeed reads attackRole's skill level, so it is paid while the user is still
            // attackRole; enemies do not pay.
            attackRole.Mp -= MpNeed(skillID);
        }
        HpChangeByPassive(isFriendSKill);
        PlayAttackSound(skillID);
        AnimationOfSkill(skillID, beSkilledRoles);
        StartCoroutine(RoundResult());
    }

    /// <summary>
    /// 攻击音效播放
    /// </summary>
    void PlayAttackSound(int skillID=-1)
    {
        // The weapon type in type2 picks a sound, then heal and buff fightTypes override it; a
        // negative ID is a normal attack.
        if (skillID<0)//普通攻击
        {
            UtilityFunc.PlayGameSound("attack");
        }
        else
        {
            Skill skill = FileC.instance.jsonSkillArr[skillID];
            string soundString = string.Empty;
            switch (skill.type2)
            {
                case SkillType2.SkillType2Fist:
                    soundString = "skill_fist";
                    break;
                case SkillType2.SkillType2Sword:
                    soundString = "skill_sword";
                    break;
                case SkillType2.SkillType2Stick:
                    soundString = "skill_stick";
                    break;
                default:
                    soundString = "attack";//没声音的话就是默认的攻击音效
                    break;
            }
            switch (skill.fightType)
            {
                case SkillFightType.SkillFTAddHP:
                    soundString = "skill_Add";
                    break;
                case SkillFightType.SkillAddMp:
                    soundString = "skill_Add";
                    break;
                case SkillFightType.SkillFTShield:
                    soundString = "skill_Shield";
                    break;
                case SkillFightType.SkillFTAddDefend:
                    soundString = "skill_Add";
                    break;
                case SkillFightType.SkillAddAttack:
                    soundString = "skill_Add";
                    break;
                default:
                    break;
            }
            UtilityFunc.PlayGameSound(soundString);
        }
    }
    /// <summary>
    /// 技能需要魔法值
    /// </summary>
    int MpNeed(int skillIds)
    {
        // Cost is star * 10 + level * 5 + 10, plus mpNeed only when it is positive: mpNeed 20,
        // star 2 and skill level 3 cost 20 + 20 + 15 + 10 = 65.
        int skillLevel= SkillLevel(skillIds);
        Skill skill = FileC.instance.jsonSkillArr[skillIds];
        int needMp = 0;
        if (skill.mpNeed>0)
        {
            needMp = skill.mpNeed + skill.star * 10 + skillLevel * 5 + 10;
        }
        else
        {
            needMp = skill.star * 10 + skillLevel * 5 + 10;
        }
        return needMp;
    }
    /// <summary>
    /// The skill level comes from the source that matches attackRole's type, so every effect method
    /// must run while the skill's user is attackRole; any other type keeps level 1.
    /// </summary>
    int SkillLevel(int skillID)
    {
        int skillLevel = 1;
        switch (attackRole.type)
        {
            case RoleType.RoleTyePlayer:
                skillLevel = UtilityFunc.PlayerSkillLevel(skillID);
                break;
            case RoleType.RoleTyeFriend:
                skillLevel = UtilityFunc.FriendSkillLevel(attackRole.ids,skillID);
                break;
            case RoleType.RoleTyeEnemy:
                skillLevel = UtilityFunc.EnemySkillLevel(attackRole.ids, skillID);
                break;
            default:
                break;
        }
        return skillLevel;
    }
    /// <summary>
    /// 配合医术的增幅 也门医术受到使用者的内功影响
    /// </summary>
    float SkillExtraAddPercent(int skillID)
    {
        // Only the player gets a bonus, 1 plus BodyUpForSkill of the stored body level and type
        // divided by 100, so a value of 15 gives 1.15; every other role gets 1.
        float addPer = 1.0f;
        if (attackRole.type != RoleType.RoleTyePlayer)
        {
            return addPer;
        }
        Skill skill = FileC.instance.jsonSkillArr[skillID];
        int  bodyType= PlayerPrefs.GetInt("playerbodyType");
        int  bodyLevel= PlayerPrefs.GetInt("playerbodyLevel");
        float bodyAdd = UtilityFunc.BodyUpForSkill(bodyLevel, bodyType)/100f; 
        addPer = addPer+bodyAdd;
        return addPer;
    }
    /// <summary>
    /// 技能逻辑 利用字符串的专一效果，进行目标技能滴灌溉效果，这里包括了攻击，给予等技能
    /// </summary>
    void SkillSpecial(int skillID, List<RoleState> skilledRoles)
    {
        // Applies three skills by ID with their own rules; any other special skill deals one
        // normal hit per target.
        Skill skill= FileC.instance.jsonSkillArr[skillID];
        //如果使用移花接木的话，那么自己则需要损失50%的自己的生命值
        if (skillID==WORDS.ID_skill_wushuangjue)
        {
            // The user pays half its originHP once, before the targets are hit, with integer
            // halving.
            attackRole.Hp -= attackRole.originHP / 2;
        }
        for (int i = 0; i < skilledRoles.Count; i++)
        {
            RoleState roleState = skilledRoles[i];
            
            int skillLevel= SkillLevel(skillID);
            float x = roleState.transform.position.x;
            float y = roleState.transform.position.y;
            float hpReduce = HPChangeByNormal(attackRole, roleState);
            string toShow = string.Empty;

            if (skillID==WORDS.ID_skill_wushuangjue)
            {
                // Damage is half the target's originHP, cut by its reduceAttackedHP percent, and
                // is only 1 against a shield: originHP 300 and a 20 reduction give 120.
                hpReduce = roleState.originHP * 0.5f;
                if (roleState.reduceAttackedHP > 0)
                {
                    hpReduce = hpReduce * (100f - roleState.reduceAttackedHP) / 100f;
                }
                if (roleState.Shield > 0)
                {
                    hpReduce = 1;
                }
            }
            else  if (skillID == WORDS.ID_skill_ranxinjue&&roleState.ids==WORDS.ID_role_xueshulaozu)
            {
                // Against that one role the hit equals its full originHP and is shown as text
                // instead of a number.
                hpReduce = roleState.originHP;
                toShow = "燃心之怒！";
            }
            else  if (skillID == WORDS.ID_skill_pokongzhang)
            {
                // hpReduce was computed before the states are cleared, so a shield the target had
                // still makes this hit 0.
                roleState.ClearAllState();//金蝉
            }
            ShowRoleTip(toShow== string.Empty? ("-" + (int)hpReduce):toShow, Color.red, new Vector3(x, y));
            roleState.Hp -= (int)hpReduce;
        }
    }
    /// <summary>
    /// 技能混合状态技能使用 攻击
    /// </summary>
    void SkillAttack(int skillID,List<RoleState> skilledRoles)
    {
        for (int i = 0; i < skilledRoles.Count; i++)
        {
            RoleState roleState = skilledRoles[i];
            Skill skill = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);//技能等级提升推广至所有技能品种之上
            int normalHurt = HPChangeByNormal(attackRole, roleState);
            // Scales a normal hit by 100 + baseNum + addNum * (level - 1) percent, then by the
            // player bonus: a hit of 100 with baseNum 50, addNum 10 and level 3 gives 170, and a
            // bonus of 1.1 makes it 187. A shielded target still takes 0.
            int hurt = (int)(normalHurt * (100f + skill.baseNum +  skill.addNum *(skillLevel-1)) / 100.0f);
            int finalHurt = (int)(hurt * SkillExtraAddPercent(skillID));
            float x = roleState.transform.position.x;
            float y = roleState.transform.position.y;
            ShowRoleTip("-" + finalHurt, Color.red, new Vector3(x, y));
            roleState.Hp -= finalHurt;
        }
    }
    /// <summary>
    /// 回血技能都离不开医术的增幅效果
    /// </summary>
    void SkillDrug(int skillID, List<RoleState> skilledRoles)
    {
        for (int i = 0; i < skilledRoles.Count; i++)
        {
            RoleState roleState = skilledRoles[i];
            Skill skill = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);
            // The immediate hit is the normal hit times (useDrug + 10) percent times the bonus,
            // and the same amount is stored as the per-action poison damage: a normal hit of 100
            // and useDrug 30 give 40.
            int hurt = (int)(HPChangeByNormal(attackRole, roleState) * (attackRole.useDrug + 10) / 100.0f * SkillExtraAddPercent(skillID));
            float x = roleState.transform.position.x;
            float y = roleState.transform.position.y;
            ShowRoleTip("-" + hurt, Color.red, new Vector3(x, y));
            roleState.drugHP = hurt;
            // One turn is added per three skill levels, by integer division: baseNum 2 at level 5
            // lasts 3.
            roleState.Druging = skill.baseNum + (skillLevel / 3);//经典高昂持续时间效果的技能类型，
            roleState.AddState(AddStateType.AddStateTypeDrug, roleState.Druging);
            roleState.Hp -= hurt;
        }
    }
    /// <summary>
    /// 降防
    /// </summary>
    void SkillReduceDefend(int skillID, List<RoleState> skilledRoles)
    {
        for (int i = 0; i < skilledRoles.Count; i++)
        {
            RoleState roleState = skilledRoles[i];
            Skill skill = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);
            // For example, baseNum 20, addNum 5 and level 3 keep (100 - (20 + 10)) = 70% of the
            // current defend. The player bonus multiplies this kept percent.
            float percent= (100 - (skill.baseNum +  (skillLevel - 1) * skill.addNum))* SkillExtraAddPercent(skillID);
            roleState.defend =(int)(percent/100 * roleState.defend);
            // The tip shows the percent kept, not the percent removed, and each use compounds on
            // the already lowered defend.
            ShowRoleTip("减防" + ((int)percent) + "%", Color.red, new Vector3(roleState.transform.position.x, roleState.transform.position.y));
            roleState.AddState(AddStateType.AddStateTypeReduceDefend,1);
        }
    }

    /// <summary>
    /// 降攻
    /// </summary>
    void SkillReduceAttack(int skillID, List<RoleState> skilledRoles)
    {
        for (int i = 0; i < skilledRoles.Count; i++)
        {
            RoleState roleState = skilledRoles[i];
            Skill skill = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);
            float percent = (100 - (skill.baseNum + (skillLevel - 1) * skill.addNum))* SkillExtraAddPercent(skillID);
            // This scales the current attack the same way, keeping (100 - (baseNum + addNum *
            // (level - 1)))% of it.
            roleState.attack = (int)(percent / 100 * roleState.attack);
            // As with defend, the tip shows the kept percent and repeated uses compound.
            ShowRoleTip("减攻" + ((int)percent) + "%", Color.red, new Vector3(roleState.transform.position.x, roleState.transform.position.y));
            roleState.AddState(AddStateType.AddStateTypeReduceAttack, 1);
        }
    }

    /// <summary>
    /// 眩晕
    /// </summary>
    void SkillSleep(int skillID, List<RoleState> skilledRoles)
    {
        // Sets sleep turns to baseNum + level / 3, replacing any count left, and deals 30 percent
        // of a normal hit times the bonus; NextRound skips a sleeping role's turns while counting
        // them down.
        for (int i = 0; i < skilledRoles.Count; i++)
        {
            RoleState roleState = skilledRoles[i];
            Skill skill = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);
            float hurtPercent = 0.3f;
            roleState.Sleeping = skill.baseNum + (skillLevel / 3);//经典高昂持续时间效果的技能类型，
            Debug.Log("besleep:" + roleState.Sleeping);
            roleState.AddState(AddStateType.AddStateTypeSleep, roleState.Sleeping);
            int hurt =(int)( HPChangeByNormal(attackRole, roleState) * hurtPercent* SkillExtraAddPercent(skillID));
            float x = roleState.transform.position.x;
            float y = roleState.transform.position.y;
            ShowRoleTip("眩晕" + " -" + hurt, Color.red, new Vector3(x, y));
            roleState.Hp -= hurt;
        }
    }
    /// <summary>
    /// 不提升上限
    /// </summary>
    void SkillAddDefend(int skillID, List<RoleState> skilledRoles)
    {
        // Multiplies the current defend, so repeated uses compound: defend 100 with baseNum 20,
        // addNum 5 and level 2 becomes 125, then 156 on a second use.
        for (int i = 0; i < skilledRoles.Count; i++)
        {
            RoleState roleState = skilledRoles[i];
            Skill skill = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);
            float percent= (100 + skill.baseNum + (skillLevel - 1) * skill.addNum)* SkillExtraAddPercent(skillID);
            roleState.defend = (int)(percent / 100 * roleState.defend);
            ShowRoleTip("加防" + ((int)percent) + "%", Color.green, new Vector3(roleState.transform.position.x, roleState.transform.position.y));
            roleState.AddState(AddStateType.AddStateTypeAddDefend, 1);
        }
    }
    /// <summary>
    /// Uses the same percent formula as SkillAddDefend, applied to the current attack.
    /// </summary>
    void SkillAddAttack(int skillID, List<RoleState> skilledRoles)
    {
        for (int i = 0; i < skilledRoles.Count; i++)
        {
            RoleState roleState = skilledRoles[i];
            Skill skill = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);
            float percent = (100 + skill.baseNum + (skillLevel - 1) * skill.addNum) * SkillExtraAddPercent(skillID);
            roleState.attack = (int)(percent / 100 * roleState.attack);
            ShowRoleTip("加攻" + ((int)percent) + "%", Color.green, new Vector3(roleState.transform.position.x, roleState.transform.position.y));
            roleState.AddState(AddStateType.AddStateTypeAddAttack, 1);
        }
    }
    /// <summary>
    /// Heals a share of the target's originHP: originHP 400 with baseNum 20, addNum 5 and level 3
    /// heals 400 * 30 / 100 = 120 before the bonus.
    /// </summary>
    void SkillAddHP(int skillID, List<RoleState> skilledRoles)
    {
        for (int i = 0; i < skilledRoles.Count; i++)
        {
            RoleState roleState = skilledRoles[i];
            Skill skill = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);
            int addHP = (int)(roleState.originHP * SkillExtraAddPercent(skillID) * (skill.baseNum + skill.addNum * (skillLevel-1)) / 100.0f);
            roleState.Hp += addHP;
            ShowRoleTip("治疗 +" + addHP, Color.green, new Vector3(roleState.transform.position.x, roleState.transform.position.y));
        }
    }
    /// <summary>
    /// Sets shield turns to baseNum + addNum * (level - 1), replacing any count left. While Shield
    /// is above 0, HPChangeByNormal returns 0, and NextRound and ChangeTeamRound count it down.
    /// </summary>
    void SkillShield(int skillID, List<RoleState> skilledRoles)
    {
        for (int i = 0; i < skilledRoles.Count; i++)
        {
            RoleState roleState = skilledRoles[i];
            Skill skill = FileC.instance.jsonSkillArr[skillID];
            int skillLevel = SkillLevel(skillID);
            roleState.Shield = skill.baseNum + skill.addNum * (skillLevel - 1);
            roleState.AddState(AddStateType.AddStateTypeShield, roleState.Shield);
        }
    }
    #endregion
    #region Animation
    /// <summary>
    /// 动画过程播放的暂时设计是 之后某个角色攻击之前向敌方方向移动一点，代表冲向敌方，再冲回来
    /// </summary>
    void AnimationOfSkill(int skillID, List<RoleState> beSkilledRoles)
    {
        // Every target and the attacker move 0.05 toward the other side and back over 0.5 seconds:
        // up for the player side, which sits below the centre, and down for enemies. Each target
        // also gets a hostile or support frame animation picked by the skill's toFriend, with
        // normal attacks counted as hostile.
        Vector3 attackPosition = attackRole.gameObject.transform.position;
        float changeY = attackRole.type != RoleType.RoleTyeEnemy ? 0.05f : -0.05f;//朝着对方要前进的距离
        GifType gifType = skillID < 0 ? GifType.GifTypeSkillToEnemy : (FileC.instance.jsonSkillArr[skillID].toFriend ? GifType.GifTypeSkillToMate : GifType.GifTypeSkillToEnemy);
        for (int i = 0; i < beSkilledRoles.Count; i++)
        {
            Vector3 targetPos = beSkilledRoles[i].gameObject.transform.position;
            GifImage( gifType, targetPos, fightPlaceTrans,skillID);
            beSkilledRoles[i].gameObject.transform.DOPath(new[] { new Vector3(targetPos.x, targetPos.y + changeY), targetPos }, 0.5f);
        }
        attackRole.gameObject.transform.DOPath(new[] { new Vector3(attackPosition.x, attackPosition.y + changeY), attackPosition }, 0.5f);
        ShowSkillName(skillID);
    }
    /// <summary>
    /// 技能名字展示动画
    /// </summary>
    void ShowSkillName(int skillID)
    {
        // Normal attacks, which use ID -1, show no skill name.
        if (skillID<0)
        {
            return;
        }
        GameObject skilWords = (GameObject)Resources.Load("Prefabs/FightWords");
        Transform skillWordsTrans = Instantiate(skilWords.transform, fightPlaceTrans);
        FightWordsOC fightWordsSC = skillWordsTrans.GetComponent<FightWordsOC>();
        fightWordsSC.InitView(skillID,roundTime);
    }
    /// <summary>
    /// 生成gif动画事件
    /// 显示敌方的砍杀动作等
    /// </summary>
    void GifImage(GifType type, Vector3 position, Transform parent,int preIndex=0)
    {
        // The type picks the frame count and sprite name prefix; an unlisted type keeps one frame
        // and an empty prefix.
        GameObject gifObj = (GameObject)Resources.Load("Prefabs/GifImage");
        Transform gifTrans = Instantiate(gifObj.transform, position, Quaternion.identity, parent);
        Image gifImg = gifTrans.GetComponent<Image>();
        int count = 1;
        string preString = string.Empty;
        switch (type)
        {
            case GifType.GifTypeDead:
                count = 8;
                preString = "die";
                break;
            case GifType.GifTypeSkillToEnemy:
                count = 6;
                preString = "nskill";
                break;
            case GifType.GifTypeSkillToMate:
                count = 7;
                preString = "mskill";
                break;
            default:
                break;
        }
        StartCoroutine(ChangeImage(gifImg, 0, count, preString));
    }
    /// <summary>
    /// Shows frame picIndex, waits roundTime / (picAmount + 1), then starts itself again for the
    /// next frame or destroys the image after the last one. Six frames take 6 * 1.5 / 7, about 1.29
    /// seconds, so they fit inside one roundTime.
    /// </summary>
    IEnumerator ChangeImage(Image image, int picIndex, int picAmount,string preString)
    {
        image.sprite = Resources.Load("Images/Gif/"+ preString + picIndex, typeof(Sprite)) as Sprite; 
        yield return new WaitForSeconds(roundTime / (picAmount + 1));
        if (picIndex >= picAmount-1)
        {
            Destroy(image.gameObject);
        }
        else
        {
            StartCoroutine(ChangeImage(image, picIndex + 1, picAmount,preString));
        }
    }
    /// <summary>
    /// Shared by every damage, heal, yield and passive message; the text is spawned at the given
    /// position under the View object.
    /// </summary>
    void ShowRoleTip(string tipString, Color wordsColor, Vector3 position)
    {
        Transform fatherTrans= GameObject.Find("View").transform;
        GameObject tempPrefab = (GameObject)Resources.Load("Prefabs/RoleAddText");
        Transform tempTrans = Instantiate(tempPrefab.transform, position, Quaternion.identity, fatherTrans);
        RoleAddTextOC roleAddTextSC = tempTrans.GetComponent<RoleAddTextOC>();
        roleAddTextSC.initView(tipString, wordsColor);
    }
    #endregion
    #endregion
    /// <summary>
    /// gif动画类型
    /// </summary>
    private enum GifType
    {
        /// <summary>
        /// Selects the frame count and sprite prefix that GifImage uses.
        /// </summary>
        GifTypeSkillToEnemy = 0,
        GifTypeDead = 1,
        GifTypeSkillToMate = 2,
    }
}
