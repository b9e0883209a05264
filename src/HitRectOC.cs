/*
 * Marks a team drop slot while the pointer is over it. Enter and exit set touch_in and swap the
 * sprite of the slot background named "Bg" plus point. FRoleOC reads touch_in and point when a
 * drag ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HitRectOC : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler {
    /// <summary>
    /// Read by FRoleOC to find the slot under the drop, and cleared by it when the layer is hidden.
    /// </summary>
    public bool touch_in;
    /// <summary>
    /// Slot number, starting at 1, shared with FRoleOC's inTeamPoint.
    /// </summary>
    public int point;
    #region Point Handler
    public void OnPointerEnter(PointerEventData data)
    {
        touch_in = true;

        ShowTeamPointBg(true);

        Debug.Log ("OnPointerEnter");
    }

    public void OnPointerExit(PointerEventData data)
    {

        ShowTeamPointBg(false);
        touch_in = false;
        Debug.Log ("OnPointerExit");
    }
    #endregion

    void ShowTeamPointBg(bool inRect){
        // Found by name each call, so the background object must exist and be active.
        GameObject teamPointBg = GameObject.Find(string.Concat("View/TeamViewBg/Bg",point.ToString()));
        Image teamPointBgImg = teamPointBg.GetComponent<Image>();
        if(inRect){
            teamPointBgImg.sprite = Resources.Load("Images/Bg/team_bg_blue", typeof(Sprite)) as Sprite;
        }else{
            teamPointBgImg.sprite = Resources.Load("Images/Bg/team_bg", typeof(Sprite)) as Sprite;
        }



    }
}
