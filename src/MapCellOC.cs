/*
 * A clickable map cell that shows either a role or a place, depending on the type of the place
 * stored under playerpreplace. When clicked, it reports its id and world position to the MapSC on
 * the object named Controller.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MapCellOC : MonoBehaviour, IPointerClickHandler
{
    public int ids = 0;
    public Image placeImg;
    public Text nameText;

    public void InitView(int placeID)
    {
        ids = placeID;
        // If the stored place is an NPC map, ids indexes jsonRoleArr; otherwise it indexes
        // jsonPlaceArr.
        if (FileC.instance.jsonPlaceArr[PlayerPrefs.GetInt("playerpreplace")].type == PlaceType.PlaceTypeNPCMap)
        {
            placeImg.sprite = Resources.Load("Images/Role/role" + ids + "m", typeof(Sprite)) as Sprite;
            nameText.text = FileC.instance.jsonRoleArr[ids].name;
        }
        else
        {
            placeImg.sprite = Resources.Load("Images/Place/place" + ids + "m", typeof(Sprite)) as Sprite;
            nameText.text = FileC.instance.jsonPlaceArr[ids].name;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        BeSelected();
    }

    private void BeSelected()
    {
        MapSC mcontroller = GameObject.Find("Controller").GetComponent<MapSC>();
        mcontroller.OnCellSelected(ids, transform.position);
    }
}
