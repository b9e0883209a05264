/*
 * Shows one goods cell. InitView sets the cell's images and name, and hides the count when it is 1
 * or less. In normal mode a click opens a GoodsDetail view under View. In choose mode a click
 * passes the id to a BtnGoodsOC and destroys the picker holding the cell.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class GoodsOC : MonoBehaviour,IPointerClickHandler {
    public int ids;
    public Image bgImg;
    public Image goodsImg;
    public Text goodsNameText;
    public Text goodsNumText;

    private bool chooseRect = false;
    /// <summary>
    /// Public so a cell can be made non-clickable; with this false and choose mode off, clicks do
    /// nothing.
    /// </summary>
    public bool canShowDetail = true;

    // Use this for initialization
    public void InitView (int goodsID,int goodsNum,bool isChooseRect = false) {
        ids = goodsID;
        chooseRect = isChooseRect;


        Goods gg = FileC.instance.jsonGoodsArr[goodsID];
        goodsImg.sprite = Resources.Load("Images/Goods/goods"+goodsID.ToString()+"m", typeof(Sprite)) as Sprite;
        bgImg.sprite = Resources.Load("Images/Bg/goods"+gg.star+"bg", typeof(Sprite)) as Sprite;


        goodsNameText.text = gg.name;

        goodsNumText.text = (goodsNum <= 1)?string.Empty:goodsNum.ToString();

	}

    #region Point Handler
    public void OnPointerClick(PointerEventData eventData)
    {
        if(canShowDetail && !chooseRect){
            ShowGoodsDetail();
        }else if(chooseRect){
            // Uses the first active BtnGoodsOC found in the scene.
            BtnGoodsOC btnGoodsOC = FindObjectOfType<BtnGoodsOC>();
            btnGoodsOC.ChangePic(ids);

            // Destroys the object three levels above the cell, which closes the container holding
            // it.
            Destroy(gameObject.transform.parent.parent.parent.gameObject);

        }
    }
    #endregion


    void ShowGoodsDetail(){

        Transform goodsDetailT = GameObject.Find("View").transform;

        GameObject prefab=(GameObject)Resources.Load("Prefabs/GoodsDetail");
        Transform goodsDetailRect = Instantiate(prefab.transform, goodsDetailT);
        GoodsDetailOC goodsDetailOC = goodsDetailRect.GetComponent<GoodsDetailOC>();
        goodsDetailOC.InitView(ids);

    }
}
