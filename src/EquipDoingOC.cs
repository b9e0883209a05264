/*
 * Equipment picker for one slot. InitView shows the item currently equipped, or hides that panel
 * when the slot is empty. It maps the slot key to an item type, sizes the scroll content and adds
 * an EquipCell for each owned item of that type. The take-off button empties the slot, returns the
 * item to the inventory, refreshes InfoSC and closes the picker.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipDoingOC : MonoBehaviour
{
    public Button closeBtn;
    public Transform content;
    public Transform oldEquip;
    public Image oldEquipImage;
    public Text oldEquipName;
    public Text oldEquipDes;
    public Text oldEquipProp;
    public Image starImg;
    public Button downBtn;

    float equipCellH = 150;
    float oldContentH = 550;
    
    string myName = "EquipDoing";
    
    private void Start() {
        // EquipCellOC finds this panel by the path View/EquipDoing; Start runs before the first
        // frame, so the rename is done before any cell can be clicked.
        gameObject.name = myName;
    }

    public void InitView(string equipTypeKey)
    {
        int equipID = PlayerPrefs.GetInt(equipTypeKey);
        if (equipID == 0) {
            oldEquip.gameObject.SetActive(false);
        }else {
            OldEquipSetting(equipID, equipTypeKey);
        }
        closeBtn.onClick.AddListener (() =>
        {
            Destroy(gameObject);
        });

        // Unknown keys stay at type 0, the weapon type, and both treasure slots share type 2.
        int itemType = 0;
        switch(equipTypeKey){
            case "playerWeapon":
                itemType = 0;
                break;
            case "playerClothes":
                itemType = 1;
                break;
            case "playerTreasure1":
                itemType = 2;
                break;
            case "playerTreasure2":
                itemType = 2;
                break;
            default:
                break;
        }

        List <DbGoods> goodsArr = UtilityFunc.GoodsByType(GoodsType.GoodsTypeEquip, itemType);
        // The close button is already wired, so the panel can still be closed when nothing is
        // listed.
        if (goodsArr == null) {
            return;
        }
        
        // For example, six items need 900 units, so the content grows to that height and moves
        // down by 175, which with a centred pivot keeps its top where the 550-tall content's top
        // was. Three items or fewer leave it unchanged.
        float conentNowH = goodsArr.Count * equipCellH;
        if (conentNowH > oldContentH) {
            RectTransform rt = content.GetComponent<RectTransform>();
            rt.anchoredPosition = new Vector2(0, (oldContentH - conentNowH)/2);
            rt.sizeDelta = new Vector2(rt.rect.width,conentNowH);
        }
        
        foreach (DbGoods dbGoods in goodsArr)
        {
            AddCells(dbGoods.ids,dbGoods.num,equipTypeKey);
        }
    }

    private void AddCells(int equipID,int goodsNum, string equipTypeKey) {
        GameObject equipCell = (GameObject)Resources.Load("Prefabs/EquipCell");
        Transform equipCellChild = Instantiate (equipCell.transform, content);
        EquipCellOC equipCellOC = equipCellChild.GetComponent<EquipCellOC>();
        equipCellOC.InitView(equipID, goodsNum, equipTypeKey);
    }
    
    private void OldEquipSetting(int goodsID,string equipTypeKeyString) {

        Goods currentGoods = FileC.instance.jsonGoodsArr[goodsID];
        
        oldEquipImage.sprite = Resources.Load("Images/Goods/goods"+ goodsID +"m",typeof(Sprite)) as Sprite;
        oldEquipName.text = currentGoods.name;
        oldEquipDes.text = currentGoods.des;
        oldEquipProp.text = UtilityFunc.GoodsProp(goodsID);
        starImg.sprite = Resources.Load("Images/Bg/goods"+ currentGoods.star +"bg",typeof(Sprite)) as Sprite;
        
        downBtn.onClick.AddListener (() =>
        {
            PutDown(equipTypeKeyString);
        });
    }
    

    void PutDown(string equipTypeKey){
        int oldEquip = PlayerPrefs.GetInt(equipTypeKey);
        // The equipped item goes back to the inventory, and writing 0 marks the slot empty.
        if (oldEquip > 0) {
            UtilityFunc.ChangeGoods(oldEquip , 1);
        }
        PlayerPrefs.SetInt(equipTypeKey, 0);
        PlayerPrefs.Save();
        InfoSC infoSC =  GameObject.Find("Controller").GetComponent<InfoSC>();
        infoSC.ReloadEquips();
        
        Destroy(gameObject);
    }
}
