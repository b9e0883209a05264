/*
 * Lists the player's skills of one type as a horizontal row of SkillRect cells inside content, and
 * widens content first when the row is wider than the visible width.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillsOC : MonoBehaviour
{
    public Transform content;
    public Text typeText;
    float rectW = 470;//rect width
    
    public void InitSkillsView(SkillType skillType)
    {
        typeText.text = UtilityFunc.SkillTypeName(skillType);
        List<DbSkill> skillArray = UtilityFunc.SkillByType(skillType);
        // A null list leaves only the type label filled.
        if(skillArray == null)
        {
            return;
        }
        // Each cell takes 100 units plus a 10-unit gap, with one extra 10-unit edge; 5 skills give
        // 5*110+10 = 560, which exceeds 470, so content is resized and its x position set to
        // (470-560)/2 = -45.
        float contentW =  skillArray.Count * (100 + 10) + 10;
        RectTransform contentRT = content.GetComponent<RectTransform>();
        if(contentW > rectW)
        {
            contentRT.anchoredPosition = new Vector2((rectW - contentW) / 2, 0);
            contentRT.sizeDelta = new Vector2(contentW, contentRT.rect.height);
        }
        foreach (DbSkill item in skillArray)
        {
            AddSkillCells(item.ids, item.level, (SkillType)item.type);
        }
    }

    private void AddSkillCells(int skillID, int level, SkillType skillType)
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/SkillRect");
        Transform instance = Instantiate(prefab.transform, content);
        SkillRectOC skillRect = instance.GetComponent<SkillRectOC>();
        skillRect.InitView(skillID);
    }
}
