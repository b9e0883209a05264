/*
 * Builds the skill-choice view. On Start it renames itself "SkillChoose", which SkillCHCOC relies
 * on to find and close it, wires the close button and adds one SkillCHCell per skill from
 * UtilityFunc.SkillCanUse. Each cell gets its skill id plus oldSkillID, the skill it would
 * replace.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillChooseOC : MonoBehaviour {
    public Transform content;
    public Button closeBtn;
    /// <summary>
    /// Must be assigned before Start runs, because each cell copies it when created.
    /// </summary>
    public int oldSkillID;

    /// <summary>
    /// Visible height of the list; rows are 110 high with 4 cells per row.
    /// </summary>
    private float contentH = 440;    
    string myName = "SkillChoose"; 
    
    private void Start()
    {
        InitView();
    }
    private void InitView()
    {
        UtilityWork();
        AddSkills();
    }
    private void UtilityWork()
    {
        gameObject.name = myName;
        closeBtn.onClick.AddListener(() => {
            Destroy(gameObject);
        });
    }

    private void AddSkills()
    {
        List<DbSkill> dbSkillsList = UtilityFunc.SkillCanUse();      
        // A null list leaves the view empty.
        if (dbSkillsList == null)
        {
            return;
        }
        // With 18 skills there are 4 full rows plus 1 partial = 5 rows, 550 high; since that
        // exceeds 440 the content is made 550 high and placed at y = (440 - 550) / 2 = -55. With
        // 10 skills, 3 rows are 330 high and the size stays.
        int totalHangs = dbSkillsList.Count / 4;
        int extraHang = dbSkillsList.Count % 4 == 0 ? 0 : 1;
        float resultH = (totalHangs + extraHang) * 110;
        if(resultH > contentH)
        {
            RectTransform contentRectC = content.GetComponent<RectTransform>();
            contentRectC.anchoredPosition = new Vector2(0, (contentH - resultH) / 2);
            contentRectC.sizeDelta = new Vector2(contentRectC.rect.width, resultH);
            Debug.Log("anchoredPositionX:" + contentRectC.anchoredPosition.x + " content.anchoredPositionY:" + contentRectC.anchoredPosition.y);
        }

        for(int i = 0; i < dbSkillsList.Count; i++)
        {
            DbSkill dbSkill = dbSkillsList[i];
            InitSkillCell(dbSkill.ids);
        }
    }

    private void InitSkillCell(int skillID)
    {
        GameObject SkillChooseCell = (GameObject)Resources.Load("Prefabs/SkillCHCell");
        Transform cell = Instantiate(SkillChooseCell.transform, content);
        // skillID indexes jsonSkillArr directly.
        Skill skill = FileC.instance.jsonSkillArr[skillID];

        Image icon = cell.Find("Image").GetComponent<Image>();
        icon.sprite = Resources.Load("Images/Skill/skill" + skillID + "m", typeof(Sprite)) as Sprite;

        Text skillNameText = cell.Find("Text").GetComponent<Text>();
        skillNameText.text = skill.name;

        SkillCHCOC skillChooseCellOC = cell.GetComponent<SkillCHCOC>();
        skillChooseCellOC.ids = skillID;
        skillChooseCellOC.oldSkillIds = oldSkillID;
    }
}
