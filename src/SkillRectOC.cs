/*
 * A clickable skill cell. InitView records the skill id and type and shows the icon and name, and
 * a pointer click opens a SkillDetailOC popup under the scene object "View" at the player's
 * current level for that skill.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

public class SkillRectOC : MonoBehaviour, IPointerClickHandler
{
    public int ids;
    public SkillType type;

    public Image skillImg;
    public Text NameText;


    public void OnPointerClick(PointerEventData eventData)
    {
        ShowSkillDetail();
    }

    public void InitView(int skillID)
    {
        ids = skillID;

        Skill skill = FileC.instance.jsonSkillArr[skillID];
        type = skill.type;

        skillImg.sprite = Resources.Load("Images/Skill/skill" + skillID + "m", typeof(Sprite)) as Sprite;
        NameText.text = skill.name;
    }

    private void ShowSkillDetail()
    {
        Debug.Log("show skill detail:" + ids);
        Transform content = GameObject.Find("View").transform;
        GameObject prefab = (GameObject)Resources.Load("Prefabs/SkillDetail");
        Transform instance = Instantiate(prefab.transform, content);
        SkillDetailOC skillDetail = instance.GetComponent<SkillDetailOC>();
        // haveUpBtn is left at its default of true, so the popup offers upgrading.
        skillDetail.InitView(ids, UtilityFunc.PlayerSkillLevel(ids));
    }


}
