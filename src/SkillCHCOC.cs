/*
 * Is one cell in the skill-choice list. A click swaps the skill being replaced (oldSkillIds) for
 * this cell's skill in the saved data and in the in-use skill bar, reloads the bar through SkillSC
 * and closes the choice view. Drag events go to the scroll view at skillSVPath, so dragging on a
 * cell still scrolls the list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SkillCHCOC : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    public int ids;
    public int oldSkillIds;
    bool isDraging;

    string skillSVPath = "View/SkillChoose/SkillSV";
    string skillChoosePath = "View/SkillChoose";
    string usingSkillPath = "View/UsingSkill";

    public void OnPointerClick(PointerEventData eventData)
    {
        // isDraging is true from the start to the end of a drag, and a click seen while it is set
        // does nothing.
        if (!isDraging)
        {
            UseSKill();
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDraging = true;
        PassEvent(eventData, ExecuteEvents.beginDragHandler);
    }

    public void OnDrag(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.dragHandler);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.endDragHandler);
        isDraging = false;
    }

    void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function)
             where T : IEventSystemHandler
    {       
        // The scroll view is looked up on every event, and ExecuteEvents runs the given handler on
        // that object.
        GameObject parent = GameObject.Find(skillSVPath);
        ExecuteEvents.Execute(parent, data, function);
    }

    void UseSKill()
    {
        //1.更改数据文件中的skillList 
        UtilityFunc.UseSkill(oldSkillIds, ids);
        //2.更改主界面的技能栏 
        Transform[] skillBtns = GameObject.Find(usingSkillPath).GetComponentsInChildren<Transform>();
        // GetComponentsInChildren also returns the bar's root; only the first transform named with
        // the old id is renamed.
        for (int i = 0; i < skillBtns.Length; i++)
        {
            if (skillBtns[i].name == oldSkillIds.ToString())
            {
                skillBtns[i].name = ids.ToString();
                break;
            }
        }
        //3.重新加载技能栏
        SkillSC controller = GameObject.Find("Controller").GetComponent<SkillSC>();
        // The bar is reloaded after the rename; the closing step finds the view by the name
        // SkillChooseOC gives itself.
        controller.ReloadSkillBtn();
        //4.关闭本界面
        Destroy(GameObject.Find(skillChoosePath));
    }
}
