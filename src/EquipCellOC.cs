/*
 * One row in the equipment picker. InitView shows an item's icon, star frame, texts and stats. The
 * put-on button swaps the item into the chosen slot, adjusts the inventory, refreshes InfoSC and
 * closes the picker.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipCellOC : MonoBehaviour
{
    public int ids;
    public int num;
    public string equipTypeKey;
    public Button putOnBtn;
    public Image image;
    public Image starImg;
    public Text nameText;
    public Text numText;
    public Text desText;
    public Text propText;

    private GameObject EquipDoingView() {
        GameObject equipDoingView = GameObject.Find("View/EquipDoing");
        Debug.Log(equipDoingView != null ? "jiance:"+ equipDoingView.name : "jiance....null");
        return  equipDoingView;
    }

    public void InitView (int goodsID, int goodsNum, string equipTypeKeyString) {
        ids = goodsID;
        num = goodsNum;
        equipTypeKey = equipTypeKeyString;

        // The goods table is indexed directly by item id.
        Goods currentGoods = FileC.instance.jsonGoodsArr[goodsID];
        image.sprite = Resources.Load("Images/Goods/goods"+ goodsID +"m",typeof(Sprite)) as Sprite;
        starImg.sprite = Resources.Load("Images/Bg/goods"+ currentGoods.star +"bg",typeof(Sprite)) as Sprite;
        nameText.text = currentGoods.name;
        numText.text = num.ToString();
        desText.text = currentGoods.des;
        propText.text = UtilityFunc.GoodsProp(ids);

        putOnBtn.onClick.AddListener (PutOnEquip);
    }

    void PutOnEquip(){
        // A slot stores an item id, with 0 meaning empty. For example, if a slot holds 12 and 7 is
        // put on, the slot becomes 7, one 7 leaves the inventory and one 12 returns.
        int oldEquip = PlayerPrefs.GetInt(equipTypeKey);
        PlayerPrefs.SetInt(equipTypeKey, ids);
        PlayerPrefs.Save();
        
        UtilityFunc.ChangeGoods(ids , -1);
        if (oldEquip > 0) {
            UtilityFunc.ChangeGoods(oldEquip , 1);
        }
        
        Debug.Log("jiance ......1");
        InfoSC infoSC =  GameObject.Find("Controller").GetComponent<InfoSC>();
        infoSC.ReloadEquips();
        
        Debug.Log("jiance ......2");
        // The path relies on EquipDoingOC naming its object "EquipDoing" and on that object
        // sitting under "View"; destroying the picker also removes this cell.
        Destroy (EquipDoingView());
        Debug.Log("jiance ......3");
    }
}
