/*
 * Drags a role card under the pointer and, on release, decides where it belongs from whichever
 * team slot reports a touch. The slot number (0 for none) and FRoleOC.inTeamPoint (0 for not in
 * the team) together choose one outcome: move to a slot, leave the team, or return to the friends
 * list. The slot container is then hidden and every slot's touch flag is cleared, so the next drag
 * starts with no stale hit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;


public class FRoleDrag : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public void OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);

        //End drag
        EndDragHandler();
    }

    //设置位置
    private void SetDraggedPosition(PointerEventData eventData)
    {
        // 获取RectTransform组件
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            // 设置组件位置
            rt.position = globalMousePos;
        }
    }

    //拖动结束
    private void EndDragHandler()
    {
        //检查是否碰撞到
        int pos = 0;
        // The container is reached through Panel with transform.Find, which finds it even when it
        // is inactive, while GameObject.Find returns only active objects.
        GameObject hitPlaces = GameObject.Find("View/Canvas/Panel").transform.Find("TeamHitPlace").gameObject;
        HitRectOC[] allHit = hitPlaces.GetComponentsInChildren<HitRectOC>();
        for (var i = 0; i < allHit.Length; i++)
        {
            // Only the first slot in array order with touch_in set counts, so if two slots report
            // a touch, the earlier one's point is used and pos stays 0 when none does.
            if (allHit[i].touch_in)
            {
                pos = allHit[i].point;
                break;
            }
        }

        int fromPoint = gameObject.GetComponent<FRoleOC>().inTeamPoint;
        // In the team and over a slot, the card moves. In the team and over nothing, it leaves the
        // team. From the list and over a slot, it moves in from 0. From the list and over nothing,
        // it tweens back.
        if (fromPoint > 0) //在team中移动
        {
            if (pos > 0)
            {
                MoveToNewPosition(fromPoint, pos);
            }
            else
            {
                RemoveFromTeam(fromPoint);
            }
        }
        else //在ViewScroll中移动
        {
            if (pos > 0)
            {
                MoveToNewPosition(0, pos);
            }
            else
            {
                BackToRest();
            }
        }

        ChangeHitRectState(false);
    }

    //移动到新的position
    private void MoveToNewPosition(int fromPostion, int toPostion)
    {
        // Dropping on the slot the card already holds leaves inTeamPoint as it is, and only the
        // index changes here, not the parent or position.
        if (fromPostion != toPostion)
        {
            gameObject.GetComponent<FRoleOC>().inTeamPoint = toPostion;
        }

        Debug.Log("MoveToNewPosition：" + toPostion);
    }

    //从team中移除
    private void RemoveFromTeam(int oldTeamPostion)
    {
        gameObject.GetComponent<FRoleOC>().inTeamPoint = 0;
        AddToFriendsSV();
        Debug.Log("RemoveFromTeam:" + oldTeamPostion);
    }

    //没有碰撞到handler 归位
    private void BackToRest()
    {
        gameObject.transform.SetParent(GameObject.Find("View/Canvas/Panel/FriendsSV/Viewport/Content").transform);

        RectTransform rt = gameObject.GetComponent<RectTransform>();
        // DOMove targets a world position, so FRoleOC.oldPosition is used as world coordinates for
        // the 0.5 second tween.
        rt.DOMove(gameObject.GetComponent<FRoleOC>().oldPosition, 0.5f);

        Debug.Log("BackToRest");
    }

    //放到友人list scollview中
    private void AddToFriendsSV()
    {
        gameObject.transform.SetParent(GameObject.Find("View/Canvas/Panel/FriendsSV/Viewport/Content").transform);
    }

    //改变hitRect的显示或隐藏
    private void ChangeHitRectState(bool enable)
    {
        GameObject hitPlaces = GameObject.Find("View/Canvas/Panel").transform.Find("TeamHitPlace").gameObject;
        hitPlaces.SetActive(enable);
        // Passing true makes GetComponentsInChildren also reach the slots just deactivated by
        // SetActive(false).
        if (!enable)
        {
            HitRectOC[] allHit = hitPlaces.GetComponentsInChildren<HitRectOC>(true);
            foreach(var e in allHit)
            {
                e.touch_in = false;
            }
        }

    }
}
