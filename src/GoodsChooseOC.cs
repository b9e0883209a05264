/*
 * Builds a picker listing utility goods in rows of four. Each cell is a GoodsOC in choose mode,
 * and that cell handles the pick.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GoodsChooseOC : MonoBehaviour {
    public Transform content;
    public Button closeBtn;
    /// <summary>
    /// Row height, row gap and visible content height, in UI units.
    /// </summary>
    private float goodsH = 80;
    private float goodsGap = 10;
    private float contentBasicH = 370;
    // Use this for initialization
    void Start () {
        List<DbGoods> goodsList = UtilityFunc.GoodsByType(GoodsType.GoodsTypeUtility,0);
        int goodsAmount = (goodsList == null)?0:goodsList.Count;
        // The close listener is added before the empty-list return, so an empty picker can still
        // be closed.
        closeBtn.onClick.AddListener(()=>{
            Destroy(gameObject);
        });
       
        if(goodsAmount == 0){
            return;
        }
        // Four goods per row, rounded up: 8 goods make 2 rows, 9 make 3.
        int rowAmount = (goodsAmount + 3)/4;

        float contentH = (goodsH + goodsGap) * rowAmount;

        // The content rect grows only past the visible height. For 5 rows, contentH = 450 > 370,
        // so y = (370-450)/2 = -40 and the height becomes 450.
        if(contentH > contentBasicH){
            RectTransform conRecT = content.GetComponent<RectTransform>();
            conRecT.anchoredPosition = new Vector2(0,(contentBasicH-contentH)/2);
            conRecT.sizeDelta = new Vector2(conRecT.rect.width,contentH);
        }

        foreach(DbGoods gd in goodsList){

            AddGoods(gd.ids,gd.num);
        }
	}

    void AddGoods(int goodsID,int goodsNum){

        GameObject prefab=(GameObject)Resources.Load("Prefabs/GoodsRect");
        Transform goodsRect = Instantiate(prefab.transform, content);
        GoodsOC goodsOC = goodsRect.GetComponent<GoodsOC>();
        goodsOC.InitView(goodsID,goodsNum,true);
    }

}
