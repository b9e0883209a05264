/*
 * Runs a role tile on a team screen, which can be tapped, scrolled past or long-pressed and
 * dragged into team slots. Update watches a held press, and after 0.6 s it lifts the tile: the
 * tile moves into the team view and the TeamHitPlace drop layer is shown. Drags that start without
 * a long press are passed to the FriendsSV scroll view, so the list still scrolls. When a lifted
 * drag ends, the HitRectOC child flagged touch_in gives the target slot, UtilityFunc.PutRoleToTeam
 * stores the change, and FriendsSC re-sorts both the rest list and the team list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class FRoleOC : MonoBehaviour,IPointerDownHandler,IPointerExitHandler,IPointerClickHandler,IPointerUpHandler, IBeginDragHandler, IDragHandler,IEndDragHandler {
    /// <summary>
    /// World position captured when the long press fires. BackToRest tweens the tile back to it.
    /// </summary>
    public Vector3 oldPosition;
    
    /// <summary>
    /// Team slot held by this tile. 0 means the tile sits in the rest list; a positive value N
    /// reads playerTeam[N-1].
    /// </summary>
    public int inTeamPoint;
    /// <summary>
    /// Role id. A negative value skips the detail view, and -1 makes RemoveFromTeam only re-sort.
    /// </summary>
    public int ids;
    public Image bgImg;
    public Image jailImg;
    public Image ChooseImg;
    const string TeamViewBgPath = "View/TeamViewBg";
    const string teamViewPath   = "View/TeamView";
    const string friendsSVPath  = "View/FriendsSV";
    const string friendsRectPath = "View/FriendsSV/FriendsRect";
    const string controllerPath  = "Controller";
    /// <summary>
    /// isLongPress stays true after the long press fires and is cleared only by OnPointerDown or
    /// EndDragHandler, so it also suppresses the click that follows.
    /// </summary>
    private bool isLongPress = false;
    private bool isTouchDown = false;
    private bool isDraging  = false;
    private float timePressStart = 0;

    private float longPressDuration = 0.6f;

    /// <summary>
    /// Looks up the drop layer on each call. Transform.Find also returns inactive children, and
    /// that matters because ChangeHitRectState deactivates this object.
    /// </summary>
    Transform hitView(){

        Transform viewTransform = GameObject.Find("View").transform;
        return viewTransform.Find("TeamHitPlace");

    }

    void Update()
    {
        // Polled every frame. isLongPress is set before LongPressWork runs, so the work fires once
        // per press; a press at t=2.0 fires on the first frame after t=2.6.
        if (isTouchDown && !isLongPress && Time.time - timePressStart > longPressDuration)
        {
            //超过时间，长按事件触发  
            isLongPress = true;
            //做长按的事情  
            LongPressWork();
        }
    }

    #region Point click
    public void OnPointerDown(PointerEventData eventData)
    {
        this.timePressStart = Time.time;
        this.isTouchDown = true;
        // Each new press starts unlifted, so a tap after an earlier long press still opens the
        // detail view.
        this.isLongPress = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isTouchDown = false;
        // A long press released without dragging is undone here. If a drag is in progress,
        // EndDragHandler restores the tile instead.
        if(!isDraging && isLongPress){
            CancelLongPressWork();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving the tile stops the timer, so the pointer must stay on the tile for the press to
        // count as long.
        isTouchDown = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!isLongPress)
        {
            ShowRoleDetail();
        }

    }
    #endregion

    #region Drag Value
    public void OnBeginDrag(PointerEventData eventData)
    {
        // The tile moves only when the long press has already fired. Otherwise the same event goes
        // to the scroll view.
        if(isLongPress){
            isDraging = true;
            SetDraggedPosition(eventData);
        }else{
            PassEvent(eventData, ExecuteEvents.beginDragHandler);   
        }

    }

    public void OnDrag(PointerEventData eventData)
    {
        if(isLongPress){
            SetDraggedPosition(eventData);
        }else{
            PassEvent(eventData, ExecuteEvents.dragHandler);   
        }

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if(isLongPress){
            // isDraging is cleared before EndDragHandler, so a later OnPointerUp does not run
            // CancelLongPressWork as well.
            SetDraggedPosition(eventData);
            isDraging = false;
            EndDragHandler();
        }else{
            PassEvent(eventData, ExecuteEvents.endDragHandler);   
        }
 
    }

    /// <summary>
    /// 设置拖动
    /// </summary>
    /// <param name="eventData"></param>
    void SetDraggedPosition(PointerEventData eventData)
    {
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        // Projects the screen point onto the tile's own plane through the press camera. If the
        // projection fails, the tile keeps its position for that event.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            rt.position = globalMousePos;
        }
    }

    /// <summary>
    /// 传递事件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="data"></param>
    /// <param name="function"></param>
    public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler
    {
        // GameObject.Find returns only active objects, so the scroll view must be active for
        // forwarding to work.
        GameObject scrollRectObj= GameObject.Find(friendsSVPath);
        ExecuteEvents.Execute(scrollRectObj, data, function);
    }

    #endregion

    #region Handler When Point Touch

    void ShowRoleDetail(){

        // A role in the jail state shows a tip and opens no view.
        if(UtilityFunc.FriendState(ids) == WORDS.Friend_State_Injail){
            UtilityFunc.ShowTipText("已被抓走！");
            return;
        }

        Debug.Log("ShowRoleDetail");
        //跳转到角色属性界面
        if(ids < 0){
            return;
        }
        // A new detail view is instantiated under View on every qualifying click.
        GameObject prefab=(GameObject)Resources.Load("Prefabs/RoleDetail");
        Transform roleDetailRect = Instantiate(prefab.transform, GameObject.Find("View").transform);
        RoleDetailOC roleDetailOC = roleDetailRect.GetComponent<RoleDetailOC>();
        roleDetailOC.InitView(ids);


    }

    void LongPressWork(){
        
        //把头像放到所有view上层，从而不影响拖动的picture
        bgImg.gameObject.SetActive(false);
        ChooseImg.gameObject.SetActive(true);
        // Raises the tile in draw order among its current siblings, before the reparent below.
        transform.SetSiblingIndex(11);
        // Captured before SetParent. SetParent keeps world position by default, so this value
        // stays valid for BackToRest.
        oldPosition = gameObject.transform.position;
        Debug.Log("一开始：oldPPPPX:"+oldPosition.x +" oldPPPPY:"+oldPosition.y); ;

        // Only tiles from the rest list are reparented. Tiles already in a slot stay under the
        // team view.
        if(inTeamPoint == 0){
            //将gameobject设置为teamview，来避开dragview
            gameObject.transform.SetParent(GameObject.Find(teamViewPath).transform);
        }
        ChangeHitRectState(true);

    }

    void CancelLongPressWork(){
        Debug.Log("cancel long");
        //恢复不透明
        Image roleImg = gameObject.GetComponent<Image>();
        // Resets the tile image to fully opaque white.
        Color temp = Color.white;
        temp.a = 1;
        roleImg.color = temp;
        bgImg.gameObject.SetActive(true);
        ChooseImg.gameObject.SetActive(false);

        // Mirrors LongPressWork: only rest-list tiles were moved out, so only they are put back.
        if(inTeamPoint == 0){
            //挂回原处
            gameObject.transform.SetParent(GameObject.Find(friendsRectPath).transform);
        }
        ChangeHitRectState(false);
    }
    #endregion

    void EndDragHandler(){

        // 0 means the drop missed every slot. The first HitRectOC with touch_in set decides the
        // slot.
        int hitPoint = 0;
        GameObject hitPlaces = hitView().gameObject;
        HitRectOC[] hitArr = hitPlaces.GetComponentsInChildren<HitRectOC>();
        for(int i = 0;i < hitArr.Length;i++){
            if(hitArr[i].touch_in){
                hitPoint = hitArr[i].point;
                break;
            }
        }

        Debug.Log("hitPoint:"+hitPoint);


        int fromPoint = inTeamPoint;
        // From a slot onto a slot, the tile moves or swaps; from a slot onto nothing, it leaves
        // the team; from the list onto a slot, it moves with fromPoint 0; from the list onto
        // nothing, it slides back.
        if(fromPoint > 0){
            if(hitPoint > 0){
                MoveToNewPoint(fromPoint,hitPoint);
            }else{
                RemoveFromTeam(fromPoint);
            }
        }else{
            if(hitPoint > 0){
                MoveToNewPoint(0,hitPoint);
            }else{
                BackToRest();
            }

        }

        bgImg.gameObject.SetActive(true);
        ChooseImg.gameObject.SetActive(false);
        // Sibling index 0 draws the tile beneath its siblings again.
        transform.SetSiblingIndex(0);
        // Hiding the drop layer also clears stale touch_in flags for the next drag.
        ChangeHitRectState(false);

        isLongPress = false;
        isTouchDown = false;
        timePressStart = 0;
    }

    void MoveToNewPoint(int fromPoint,int toPoint){
        // The slot background is found by the name "Bg" plus the slot number, and its tint is
        // reset to white.
        GameObject teamPointBg = GameObject.Find(string.Concat("View/TeamViewBg/Bg",toPoint.ToString()));
        Image teamPointBgImg = teamPointBg.GetComponent<Image>();
        teamPointBgImg.color = Color.white;

        // playerTeam is zero-based, so slot 1 reads index 0.
        int toPointRoleID = UtilityC.instance.playerTeam[toPoint-1];
        Debug.Log("toPoint:"+toPoint+" roleID"+toPointRoleID);
        // A list tile dropped on a slot whose entry is -1 is sent back to the list, and the team
        // is left unchanged.
        if(toPointRoleID == -1 && fromPoint == 0){//移回
            BackToRest();
            return;
        }

        // Dropping a tile on its own slot changes no team data; the views are only re-sorted.
        if(fromPoint != toPoint){
            int oldRoleInThisPoint = toPointRoleID;
            // Swap: the role already in the target slot takes fromPoint. For example, role 5
            // dragged from slot 2 onto slot 3, which holds role 7, puts role 7 in slot 2 and role
            // 5 in slot 3. When fromPoint is 0, the displaced tile returns to the rest list.
            if(oldRoleInThisPoint != 0){//要一换一
                UtilityFunc.PutRoleToTeam(oldRoleInThisPoint,fromPoint);
                GameObject teamView = GameObject.Find(teamViewPath);
                // The displaced tile is searched only among the team view's FRoleOC children,
                // matched by ids.
                FRoleOC[] frr = teamView.GetComponentsInChildren<FRoleOC>();
                foreach(FRoleOC fr in frr){
                    if(fr.ids == oldRoleInThisPoint){
                        fr.inTeamPoint = fromPoint;
                        if(fromPoint == 0){
                            fr.gameObject.transform.SetParent(GameObject.Find(friendsRectPath).transform);
                        }
                        break;
                    }
                }

            }
            Debug.Log("who:"+ids+" from:"+fromPoint+" to:"+toPoint);
            UtilityFunc.PutRoleToTeam(ids,toPoint);
            inTeamPoint = toPoint;
        }


        ReSortAll();

    }


    void RemoveFromTeam(int oldTeamPostion){
        //还原
        if(ids == -1){
            // A tile with ids -1 has no role to remove, so only the views refresh.
            ReSortAll();
            return;
        }
        inTeamPoint =0;
        // Slot 0 takes the role out of the team.
        UtilityFunc.PutRoleToTeam(ids,0);
        gameObject.transform.SetParent(GameObject.Find(friendsRectPath).transform);

        ReSortAll();

        Debug.Log("RemoveFromTeam:"+oldTeamPostion);
    }

    void BackToRest(){
        // Reparents the tile first, then tweens it over 0.5 s in world space to where the long
        // press began.
        gameObject.transform.SetParent(GameObject.Find(friendsRectPath).transform);
        Transform objT = gameObject.GetComponent<Transform>();

        Debug.Log("oldPPPPX:"+oldPosition.x +" oldPPPPY:"+oldPosition.y + "objPX:"+objT.position.x + " objPY:"+objT.position.y); ;
        objT.DOMove(oldPosition,0.5f);

        Debug.Log("BackToRest");
    }

    void ReSortAll(){
        // Team data is refreshed first, then the rest list is re-sorted, then the team list.
        UtilityC.instance.UpdatePlayerTeam();
        GameObject controller = GameObject.Find(controllerPath);
        FriendsSC friendsSC = controller.GetComponent<FriendsSC>();
        friendsSC.ReSortRestFriendsView();
        friendsSC.ReSortTeamFriendsView();

    }

    void ChangeHitRectState(bool enable){

        GameObject hitPlaces = hitView().gameObject;
        hitPlaces.SetActive(enable);

        if(enable == false){
            // Passing true includes inactive children, so every slot's touch_in is cleared even
            // after the layer is hidden.
            HitRectOC[] hitArr = hitPlaces.GetComponentsInChildren<HitRectOC>(true);
            foreach(HitRectOC hit in hitArr){
                hit.touch_in = false;
            }
        }            

    }



}
