/*
 * One button tile for either a shop item or a role. InitView looks up the record by id in
 * jsonGoodsArr or jsonRoleArr and sets the button image and label from it. It also binds a click
 * that opens a BuyGoods or RoleDetail popup for the same id under the scene object "View".
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ThingOC : MonoBehaviour
{
    public enum ThingType
    {
        ThingTypeBuyGoods,
        ThingTypeRoleDetail
    }
    public Button thingBtn;
    public Text thingNameText;

    /// <summary>
    /// Stored so that the click handlers open the popup for this tile's id.
    /// </summary>
    int ids;

    public void InitView(int thingID, ThingType type)
    {
        ids = thingID;
        string imagePath = string.Empty;
        string showName = string.Empty;
        switch (type)
        {
            case ThingType.ThingTypeBuyGoods:
                {
                    Goods goods = FileC.instance.jsonGoodsArr[ids];
                    showName = goods.name;
                    // The image path follows the record's ids, so goods 3 loads
                    // "Images/Goods/goods3m".
                    imagePath = "Images/Goods/goods" + goods.ids + "m";
                    thingBtn.onClick.AddListener(() => {
                        BuyThing();
                    });
                }
                break;
            case ThingType.ThingTypeRoleDetail:
                {
                    Role role = FileC.instance.jsonRoleArr[ids];
                    showName = role.name;
                    imagePath = "Images/Role/role" + role.ids + "m";
                    thingBtn.onClick.AddListener(() => {
                        ShowRoleDetail();
                    });
                }
                break;
            default:
                break;
        }
      
        // The sprite goes onto the button's own Image, so the tile picture is the clickable area.
        Image thingImg = thingBtn.GetComponent<Image>();
        thingImg.sprite = Resources.Load(imagePath, typeof(Sprite)) as Sprite;
        thingNameText.text = showName;
    }

    /// <summary>
    /// Each click creates a new popup, and the tile stays where it is.
    /// </summary>
    void BuyThing()
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/BuyGoods");
        Transform instance = Instantiate(prefab.transform, GameObject.Find("View").transform);
        BuyGoodsOC buyGoods = instance.GetComponent<BuyGoodsOC>();
        buyGoods.InitView(ids);
    }

    void ShowRoleDetail()
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/RoleDetail");
        Transform instance = Instantiate(prefab.transform, GameObject.Find("View").transform);
        RoleDetailOC roleDetail = instance.GetComponent<RoleDetailOC>();
        roleDetail.InitView(ids);
    }
}
