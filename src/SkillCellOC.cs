/*
 * Is one skill cell in the fight screen's skill panel. Drag events go to the scroll view at
 * View/FightPlace/SkillPanel/SkillSV, so the panel scrolls from any cell, and a click outside a
 * drag only logs the cell's ids.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SkillCellOC : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    public int ids;
    public int level;

    bool isDraging;

    public void OnPointerClick(PointerEventData eventData)
    {
        // A click that arrives while a drag is under way is ignored.
        if (!isDraging)
        {
            UseSkill();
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
        string skillSVPath = "View/FightPlace/SkillPanel/SkillSV";
        GameObject parent = GameObject.Find(skillSVPath);
        ExecuteEvents.Execute(parent, data, function);
    }

    void UseSkill()
    {
        Debug.Log("use detail:" + ids);
    }
}
