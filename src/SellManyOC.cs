/*
 * Runs the bulk-sell panel. Four buttons stand for equipment grades 0 to 3, and each asks for
 * confirmation before selling every equipment item of that grade. A sale adds the coins to the
 * saved "playermoney", zeroes those items through UtilityFunc.ChangeEquipToZero, reloads the bag
 * view and closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SellManyOC : MonoBehaviour { 
    public Button whiteBtn;
    public Button greenBtn;
    public Button blueBtn;
    public Button redBtn;
    public Button closeBtn;

    string bagViewPath = "View/BagView";

    private void Start()
    {
        UtilityWork();
    }

    private void UtilityWork()
    {
        whiteBtn.onClick.AddListener(() =>
        {
            ShowSureBtn(0);
        });

        greenBtn.onClick.AddListener(() =>
        {
            ShowSureBtn(1);
        });

        blueBtn.onClick.AddListener(() =>
        {
            ShowSureBtn(2);
        });

        redBtn.onClick.AddListener(() =>
        {
            ShowSureBtn(3);
        });

        closeBtn.onClick.AddListener(CloseView);
    }
    private void ShowSureBtn(int star)
    {
        // A grade outside 0 to 3 shows no dialog.
        if(star < 0 || star > 3)
        {
            return;
        }
        string message = string.Empty;
        switch (star)
        {
            case 0:
                message = "卖出所有白色装备？";
                break;
            case 1:
                message = "卖出所有绿色装备？";
                break;
            case 2:
                message = "卖出所有蓝色装备？";
                break;
            case 3:
                message = "卖出所有红色装备？";
                break;
        }

        Transform parentView = GameObject.Find("View").transform;
        // The lambda captures star, so the confirmed sale uses the grade whose button was pressed.
        UtilityFunc.SureTip(parentView, message, "卖装备换铜币", ()=>{
            SellEquipByStar(star);
        });
    }
    private void SellEquipByStar(int star)
    {
        Debug.Log("卖出：" + star);
        List<DbGoods> goodsList = UtilityFunc.GoodsByStar(GoodsType.GoodsTypeEquip, star);
        // Only a null list counts as nothing to sell; an empty list goes on and adds 0 coins.
        if(goodsList == null)
        {
            Transform parentView = GameObject.Find("View").transform;
            UtilityFunc.ShowTip("无法卖出", "没有相关物品", parentView);
            return;
        }

        int playerMoney = PlayerPrefs.GetInt("playermoney");
        // Each item held is worth (star+1)*70 coins: 3 blue items give 3*70*3 = 630.
        int changeMoney = 0;
        foreach (DbGoods goods in goodsList)
        {
            changeMoney += (star + 1) * WORDS.Equip_perStar_price * goods.num;
        }
        // Coins are written first, then the items are zeroed, then the bag view at bagViewPath is
        // reloaded.
        PlayerPrefs.SetInt("playermoney", playerMoney + changeMoney);
        UtilityFunc.ChangeEquipToZero(star);    
        GameObject bagView = GameObject.Find(bagViewPath);
        BagOC bagController = bagView.GetComponent<BagOC>();
        bagController.ReloadBag();

        UtilityFunc.ShowTipText("铜币 +" + changeMoney.ToString());
        Destroy(gameObject);
    }

    private void CloseView()
    {
        Destroy(gameObject);
    }
}
