/*
 * Makes a UI element follow the pointer while it is dragged, then tweens it back to where it sat
 * when the scene started. Start records the anchored position once. Each drag callback moves the
 * RectTransform to the pointer's world point, and the end of the drag starts a DOTween move back.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DragTestOc : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    Vector2 oldPosition;

    // Start is called before the first frame update
    void Start()
    {
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        Debug.Log("开始位置rt：x:" + rt.anchoredPosition.x + " y:" + rt.anchoredPosition.y);
        // 获取RectTransform组件
        oldPosition = new Vector2(rt.anchoredPosition.x, rt.anchoredPosition.y);
        Debug.Log("开始位置：x:" + oldPosition.x + " y:" + oldPosition.y);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
        
        //按钮返回原位
        Debug.Log("最终位置：x:" + oldPosition.x + " y:" + oldPosition.y);
        // The tween runs for 0.5 seconds, and z is 0 because the Vector3 is built from x and y
        // only.
        gameObject.transform.DOLocalMove(new Vector3(oldPosition.x, oldPosition.y), 0.5f);
    }

    //设置位置
    private void SetDraggedPosition(PointerEventData eventData)
    {
        // 获取RectTransform组件
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        //屏幕坐标转世界坐标
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            // 设置组件位置
            rt.position = globalMousePos;
            Debug.Log("x:" + globalMousePos.x * 100 + " y:" + globalMousePos.y * 100);
        }
    }
}
