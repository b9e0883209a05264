/*
 * Shows an NPC dialog for a place. The place's typeNumList is split into fields whose first entry
 * picks one of three exchange types. The place's progress level from UtilityFunc.PlaceLevel
 * selects the description and cost to show. Confirming applies the exchange, advances the level
 * with PlaceLevelAdd and closes the dialog, so reopening it shows the next step. Once the level
 * runs past the list, OverBtnDoing turns the dialog into a farewell with only close actions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Mono.Data.Sqlite;

public class RoleDialogOC : MonoBehaviour
{
    public Text desText;
    public Text prizeText;
    public Button cancelBtn;
    public Button sureBtn;
    public Text sureBtnText;
    public Image roleImg;
    public int placeID;

    public void InitView(int NPCplaceID)
    {
        placeID = NPCplaceID;
        Place place = FileC.instance.jsonPlaceArr[NPCplaceID];
        string[] list = UtilityFunc.StringToStringArray(place.typeNumList);
        // typeList is parsed as a single NPC id, used here only for the portrait.
        int npcIDs = int.Parse(place.typeList);
        int placeLevel = UtilityFunc.PlaceLevel(NPCplaceID);
        roleImg.sprite = Resources.Load("Images/Role/role"+npcIDs+"m", typeof(Sprite)) as Sprite;
        cancelBtn.onClick.AddListener(() => {
            Destroy(gameObject);
        });
        // An unmatched type leaves the texts unset, with only the cancel listener wired.
        switch (int.Parse(list[0]))
        {            
            //1直接获取
            case 1:
                // Type 1 layout: index 1 is the button text, 2 and 3 the reward goods id and
                // count, and each index from 4 on is one level's description. With 7 entries,
                // levels 0 to 2 show indices 4 to 6 and level 3 ends the dialog.
                if ((placeLevel+4)>=list.Length)
                {
                    OverBtnDoing();
                    break;
                }
                desText.text = list[placeLevel + 4];
                sureBtnText.text = list[1];
                int getGoodsID = int.Parse(list[2]);
                int getGoodsNum = int.Parse(list[3]);
                // The reward is shown and given only at the last description, index list.Length -
                // 1.
                if ((placeLevel + 4)==(list.Length-1))
                {
                    prizeText.text = UtilityFunc.GoodsName(getGoodsID)+" +"+ getGoodsNum;
                }
                sureBtn.onClick.AddListener(() => {
                    Debug.Log("placeLevel:" + placeLevel +" list: "+list.Length);
                    if ((placeLevel + 4) == (list.Length - 1))
                    {
                        UtilityFunc.ChangeGoods(getGoodsID, getGoodsNum);                        
                    }
                    UtilityFunc.PlaceLevelAdd(placeID);
                    UtilityFunc.ShowTipText(sureBtnText.text);
                    Destroy(gameObject);
                });
                break;
            //2消耗获得 list 2结果文本  3获得物品id 4获得物品数量 5起每3项为描述文本、消耗物品id、消耗物品数量
            case 2:
                // Type 2 uses three entries per level starting at index 5. With 11 entries, level
                // 0 reads 5 to 7, level 1 reads 8 to 10, and level 2 ends the dialog.
                if ((placeLevel * 3 + 5) >= list.Length)
                {
                    OverBtnDoing();
                    break;
                }
                desText.text = list[placeLevel * 3 + 5];
                sureBtnText.text = list[2];
                getGoodsID = int.Parse(list[3]);
                getGoodsNum = int.Parse(list[4]);
                int useGoodsID = int.Parse(list[placeLevel * 3 + 5 + 1]);
                int useGoodsNum = int.Parse(list[placeLevel * 3 + 5 + 2]);
                Debug.Log("wupinID:" + useGoodsID+" num"+ useGoodsNum);
                sureBtn.onClick.AddListener(() => {
                    Debug.Log("wupinAMount:"+UtilityFunc.GoodsAmount(useGoodsID));
                    if (UtilityFunc.GoodsAmount(useGoodsID) < useGoodsNum)
                    {                       
                        UtilityFunc.ShowTip("物品不足！", "需要 " + useGoodsNum + " " + UtilityFunc.GoodsName(useGoodsID), GameObject.Find("View").transform);
                    }
                    else
                    {
                        // Unlike types 1 and 3, the reward is given at every level, and the tip
                        // title and text come from the first two fields of place.goods.
                        UtilityFunc.ChangeGoods(getGoodsID, getGoodsNum);
                        UtilityFunc.ChangeGoods(useGoodsID, -useGoodsNum);
                        UtilityFunc.PlaceLevelAdd(placeID);
                        UtilityFunc.ShowTip(UtilityFunc.StringToStringArray(place.goods)[0], UtilityFunc.StringToStringArray(place.goods)[1], GameObject.Find("View").transform);
                        Destroy(gameObject);
                    }
                });
                break;
            //3消耗获得 1结果文本  2消耗物品id 3消耗物品数量 4获得物品id 5获得物品数量 6起为描述文本
            case 3:
                // Type 3 has one fixed cost and reward at indices 2 to 5 and one description per
                // level from index 6; the cost is paid at every step, the reward only at the last.
                if ((placeLevel + 6) >= list.Length)
                {
                    OverBtnDoing();
                    break;
                }
                desText.text = list[placeLevel + 6];
                sureBtnText.text = list[1];
                getGoodsID = int.Parse(list[4]);
                getGoodsNum = int.Parse(list[5]);
                useGoodsID = int.Parse(list[2]);
                useGoodsNum = int.Parse(list[3]);
                if ((placeLevel + 6) == (list.Length - 1))
                {
                    prizeText.text = UtilityFunc.GoodsName(getGoodsID) + " +" + getGoodsNum;
                }
                sureBtn.onClick.AddListener(() => {
                    if (UtilityFunc.GoodsAmount(useGoodsID) < useGoodsNum)
                    {
                        UtilityFunc.ShowTip("物品不足！", "需要 " + useGoodsNum +" "+ UtilityFunc.GoodsName(useGoodsID), GameObject.Find("View").transform);
                    }
                    else
                    {
                        UtilityFunc.ChangeGoods(useGoodsID, -useGoodsNum);
                        if ((placeLevel + 6) == (list.Length - 1))
                        {
                            UtilityFunc.ChangeGoods(getGoodsID, getGoodsNum);
                        }
                        UtilityFunc.PlaceLevelAdd(placeID);
                        UtilityFunc.ShowTipText(sureBtnText.text);
                        Destroy(gameObject);
                    }
                });
                break;
        }

    }
    /// <summary>
    /// Every type breaks right after calling this, so the farewell close is the only sureBtn
    /// listener.
    /// </summary>
    void OverBtnDoing()
    {
        desText.text = "往事如风！";
        sureBtnText.text = "再见";
        sureBtn.onClick.AddListener(()=>
        {
            Destroy(gameObject);
        });
    }
}
