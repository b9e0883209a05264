/*
 * Shows a popup with the details of one skill. InitView stores the skill id and level, fills the
 * icon, name, description and type labels from FileC.instance.jsonSkillArr, and then calls
 * InfoByLevel to write the text that depends on the level. InfoByLevel builds the current-level
 * and next-level lines through SkillAbility, and it shows the upgrade cost and the player's points
 * only when upgrading is allowed. The upgrade button calls UpLevel, which checks the "playerWXD"
 * balance, spends it, raises the level by one and redraws through InfoByLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillDetailOC : MonoBehaviour
{
    public Image skillImg;
    public Text preLevel;
    public Text nameText;
    public Text nextLevel;
    public Text desText;
    public Text upNeedText;
    public Text preHaveText;
    public Text levelNumText;
    public Text typeText;
    public Button upBtn;
    public Button closeBtn;

    /// <summary>
    /// InitView sets ids and level, and every later method reads them; UpLevel advances level so
    /// that the redrawn text follows the new level.
    /// </summary>
    private int ids;
    private int level;

    //canup for other :can not up level;
    public void InitView(int skillID, int skillLevel, bool haveUpBtn = true)
    {
        ids = skillID;
        level = skillLevel;
        // The skill id is used directly as an index into jsonSkillArr, so it must be a valid array
        // position.
        Skill skill = FileC.instance.jsonSkillArr[skillID];
       
        // The icon is loaded by a naming rule: id 12 loads "Images/Skill/skill12m" from Resources,
        // and the as cast leaves the sprite null if no Sprite is found.
        skillImg.sprite = Resources.Load("Images/Skill/skill" + skillID + "m", typeof(Sprite)) as Sprite;
        nameText.text = skill.name;
        desText.text = skill.des;
      

        typeText.text = UtilityFunc.SkillType2Name(ids);
        // haveUpBtn also decides whether InfoByLevel shows the cost and balance lines.
        InfoByLevel(haveUpBtn);

        closeBtn.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
        // When upgrading is not allowed, the button is hidden rather than left without a listener.
        if (haveUpBtn)
        {
            upBtn.onClick.AddListener(() =>
            {
                UpLevel();
            });
        }
        else
        {
            upBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rewrites every label that depends on the level from the current ids and level; InitView
    /// calls it once, and UpLevel calls it again after each successful upgrade.
    /// </summary>
    private void InfoByLevel(bool canUp)
    {
        Skill skill = FileC.instance.jsonSkillArr[ids];
        preLevel.text = "此层功力:"  + SkillAbility(level);
        // Passing level + 1 previews the next tier through the same formula.
        nextLevel.text = "下层功力:" + SkillAbility(level + 1);
        // Poison and stun skills replace both lines with a duration that grows by one round every
        // three levels; with baseNum 2 at level 7, integer division gives 2 + 7/3 = 4 rounds.
        if(skill.fightType == SkillFightType.SkillFTDrug)
        {
            preLevel.text = "此层功力:中毒" + (skill.baseNum + (level / 3)) + "回合";
            nextLevel.text = "每三级升级一回合";
        }
        else if (skill.fightType == SkillFightType.SkillFTSleep)
        {
            preLevel.text = "此层功力:眩晕" + (skill.baseNum + (level / 3)) + "回合";
            nextLevel.text = "每三级升级一回合";
        }
        // When canUp is false, both the cost label and the balance label are set to empty.
        upNeedText.text = canUp ? "升级需要:" + UtilityFunc.WXDtoUpSkill(ids, level) + "武学点" : string.Empty;
        preHaveText.text = canUp ? "当前拥有:" + PlayerPrefs.GetInt("playerWXD") + "武学点" : string.Empty;
        levelNumText.text = level + "";
    }

    /// <summary>
    /// Builds a sentence from a target phrase (all, self, teammates or enemies) followed by the
    /// effect value at skillLevel.
    /// </summary>
    private string SkillAbility(int skillLevel)
    {
        string msg = "对";
        Skill skill = FileC.instance.jsonSkillArr[ids];
        if (skill.toAll == true)
        {
            msg += "所有";
        }
        // Heart-type skills always target the player's own side, whatever toFriend says.
        if (skill.type == SkillType.SkillTypeHeart)
        {
            msg += "自己";
        }
        else
        {
            msg += skill.toFriend ? "队友" : "敌人";
        }
        // At level 1 the value is exactly baseNum; in general it is baseNum + addNum * (level -
        // 1), so baseNum 10 and addNum 5 at level 3 give 20.
        int skillLevelByNum = skillLevel - 1;
        switch (skill.fightType)
        {
            case SkillFightType.SkillFTAddDefend:
                msg = msg + "增加" + (skill.baseNum + skill.addNum * skillLevelByNum) + "% 防御.";
                break;
            case SkillFightType.SkillFTAddHP:
                msg = msg + "提升" + (skill.baseNum + skill.addNum * skillLevelByNum) + "% 气血.";
                break;
            case SkillFightType.SkillFTAttack:
                msg = msg + "增加" + (skill.baseNum + skill.addNum * skillLevelByNum) + "% 基础伤害.";
                break;
            case SkillFightType.SkillFTDrug:
                msg = msg + "中毒" + (skill.baseNum + skill.addNum * skillLevelByNum) + "回合,并造成一定伤害.";
                break;
            case SkillFightType.SkillFTReduceDefend:
                msg = msg + "减少" + (skill.baseNum + skill.addNum * skillLevelByNum) + "% 防御.";
                break;
            case SkillFightType.SkillFTShield:
                msg = msg + "处于无敌状态" + (skill.baseNum + skill.addNum * skillLevelByNum) + "回合.";
                break;
            case SkillFightType.SkillFTSleep:
                msg = msg + "眩晕" + (skill.baseNum + skill.addNum * skillLevelByNum) + "回合,并造成一定伤害.";
                break;
            case SkillFightType.SkillAddMp:
                msg = msg + "提升" + (skill.baseNum + skill.addNum * skillLevelByNum) + "点内力.";
                break;
            // These three special skills replace the whole message, including the target phrase;
            // any other special skill keeps only the target phrase.
            case SkillFightType.SkillSpecial:
                if (skill.ids == WORDS.ID_skill_ranxinjue)
                {
                    msg = "对凶恶仇敌能力无限制放大，其他则平平无奇。";
                }
                else if (skill.ids == WORDS.ID_skill_wushuangjue)
                {
                    msg = "减少自身50%气血，减少对方50%气血。";
                }
                else if (skill.ids == WORDS.ID_skill_pokongzhang)
                {
                    msg = "破除对方所有附加效果，不管好与坏。";
                }
                break;
            case SkillFightType.SkillAddAttack:
                msg = msg + "增加" + (skill.baseNum + skill.addNum * skillLevelByNum) + "%攻击力";
                break;
            // Fight types that are not listed return only the target phrase.
            default:
                break;
        }
        return msg;
    }

    private void UpLevel()
    {
        int upWXD = UtilityFunc.WXDtoUpSkill(ids, level);
        int haveWXD = PlayerPrefs.GetInt("playerWXD");
        // If the balance is below the cost, a tip is shown and nothing is changed.
        if (haveWXD < upWXD)
        {
            UtilityFunc.ShowTipText("武学点不足！");
            return;
        }

        UtilityFunc.LevelUpGif();
       
        // The stored skill level and the saved balance are updated before the local level
        // advances, so the redraw shows the next cost against the reduced balance.
        UtilityFunc.UpSkillLevel(ids);
        PlayerPrefs.SetInt("playerWXD", haveWXD - upWXD);
        PlayerPrefs.Save();

        level += 1;
        // true is passed because this path is reachable only when the upgrade button is active.
        InfoByLevel(true);
        
    }


}
