/*
 * Drags a friend card out of its list into a team area and settles it on release, tracking its
 * team slot in inTeamPosition (0 means not in the team). Starting a drag saves the card's world
 * position, reparents the card under the team view and shows the hit slots. Each drag event puts
 * the card under the pointer. Ending the drag reads which slot reports a touch and then changes
 * the slot index, removes the card from the team, or tweens the card back to the saved position.
 * Hiding the slots at the end clears their touch flags.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class FriendOC : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler, IPointerClickHandler
{
    /// <summary>
    /// This world position is captured at the start of each drag and read by BackToRest as the
    /// tween target.
    /// </summary>
    Vector3 oldPositionV;
    /// <summary>
    /// Values above 0 are team slots, and 0 means the card belongs to the friends list.
    /// </summary>
    public int inTeamPosition = 0;
    // Start is called before the first frame update
    void Start()
    {
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        Vector3 rtG = gameObject.transform.position;
        Vector3 rtL = gameObject.transform.localPosition;
        Vector2 rtLL = rt.anchoredPosition;
        Debug.Log("位置RT position在：x:" + rt.position.x + " y:" + rt.position.y);
        Debug.Log("位置position在:x:" + rtG.x + " y:" + rtG.y);
        Debug.Log("localPosition本地位置在:x:" +rtL.x + " y:" + rtL.y);
        Debug.Log("RT ANCPosition本地位置在:x:" + rtLL.x + " y:" + rtLL.y);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("OnPointerClick");
    }

    public void OnBeginDrag(PointerEventData eventData)
    {

        RectTransform rt = gameObject.GetComponent<RectTransform>();
        // The position is read before reparenting, and SetParent keeps the world position by
        // default, so the saved value still matches where the card appeared.
        oldPositionV = rt.position;
        Debug.Log("begin了哦：x:" + oldPositionV.x + " y:" + oldPositionV.y);

        //更改父类
        gameObject.transform.SetParent(GameObject.Find("View/Canvas/Panel/TeamView").transform);

        // The slots must be shown here because EndDrag finds their container with GameObject.Find,
        // which returns only active objects.
        ChangeHitRectState(true);
        SetDraggedPosition(eventData, StateType.StateTypeBenginDrag);
    }

    public void OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData, StateType.StateTypeDraging);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData, StateType.StateTypeEndDrag);

        //End drag
        EndDrag();
    }

    //拖动的状态
    enum StateType
    {
        StateTypeNone,
        StateTypeBenginDrag,
        StateTypeDraging,
        StateTypeEndDrag,
    }

    //设置位置
    private void SetDraggedPosition(PointerEventData eventData, StateType state)
    {
        // 获取RectTransform组件
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            // 设置组件位置
            rt.position = globalMousePos;

            switch (state)
            {
                case StateType.StateTypeBenginDrag:
                    break;
                case StateType.StateTypeNone:
                    break;
                case StateType.StateTypeDraging:

                    break;
                case StateType.StateTypeEndDrag:

                    break;
            }
        }
    }

    //拖动结束
    private void EndDrag()
    {
        //检查是否碰撞到
        int pos = 0;
        GameObject hitPlaces = GameObject.Find("View/Canvas/Panel/TeamHitPlace");
        HitRectOC[] allHit = hitPlaces.GetComponentsInChildren<HitRectOC>();
        // The first slot in array order with touch_in set wins, and pos stays 0 when none is
        // touched, which the branches below read as a drop outside the team.
        for(var i=0;i< allHit.Length; i++)
        {
            if(allHit[i].touch_in)
            {
                pos = allHit[i].point;
                break;
            }
        }

        // inTeamPosition is read before any change, so a team card dropped outside is removed,
        // while a list card dropped outside returns to its saved place.
        if(inTeamPosition > 0) //在team中移动
        {
            if(pos > 0)
            {
                MoveToNewPosition(inTeamPosition, pos);
            }
            else
            {
                RemoveFromTeam(inTeamPosition);
            }
        }
        else //在ViewScroll中移动
        {
            if(pos > 0)
            {
                MoveToNewPosition(0,pos);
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
        // Dropping onto the same slot keeps the index, and the card stays where the pointer left
        // it because no parent or position is set here.
        if(fromPostion != toPostion)
        {
            inTeamPosition = toPostion;
        }

        Debug.Log("MoveToNewPosition：" + toPostion);
    }

    //从team中移除
    private void RemoveFromTeam(int oldTeamPostion)
    {
        // Setting 0 marks the card as back in the list, and AddToFriendsSV then moves it under the
        // list content with its world position kept.
        inTeamPosition = 0;
        AddToFriendsSV();
        Debug.Log("RemoveFromTeam:" + oldTeamPostion);
    }

    //没有碰撞到handler 归位
    private void BackToRest()
    {
        gameObject.transform.SetParent(GameObject.Find("View/Canvas/Panel/FriendsSV/Viewport/Content").transform);

        RectTransform rt = gameObject.GetComponent<RectTransform>();
        Debug.Log("再次显示：x:" + oldPositionV.x + " y:" + oldPositionV.y);
        // oldPositionV holds world coordinates from OnBeginDrag, which matches DOMove's
        // world-space target, so the card slides back over 0.5 seconds to where the drag began.
        rt.DOMove(oldPositionV, 0.5f);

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
        // The container is reached through Panel with transform.Find, so it is found even while
        // inactive, unlike the direct GameObject.Find in EndDrag.
        GameObject hitPlaces = GameObject.Find("View/Canvas/Panel").transform.Find("TeamHitPlace").gameObject;
        hitPlaces.SetActive(enable);
        if (!enable)
        {
            HitRectOC[] allHit = hitPlaces.GetComponentsInChildren<HitRectOC>(true);
            foreach (var e in allHit)
            {
                e.touch_in = false;
            }
        }

    }
}
