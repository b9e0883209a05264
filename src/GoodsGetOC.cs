/*
 * Shows an obtained-item popup. The id -2 and the id -1 use fixed currency images, ids 0 and above
 * use the goods' star background and image, and other negative ids keep the prefab's sprites. The
 * count suffix " +N" appears only when N is positive.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GoodsGetOC : MonoBehaviour  {
    public Image goodsBg;
    public Image goodsImg;
    public Text goodsText;
    public Button closeBtn;

    public void InitView(int goodsID,int GoodsNum){
        if(goodsID == -2){
            goodsBg.sprite = Resources.Load<Sprite>("Images/Bg/goods3bg");
            goodsImg.sprite = Resources.Load<Sprite>("Images/Utility/gold");
        }else if(goodsID == -1){
            goodsBg.sprite = Resources.Load<Sprite>("Images/Bg/goods3bg");
            goodsImg.sprite = Resources.Load<Sprite>("Images/Utility/money");
        }else if(goodsID >= 0){
            Goods gg = FileC.instance.jsonGoodsArr[goodsID];
            goodsBg.sprite = Resources.Load<Sprite>("Images/Bg/goods"+gg.star+"bg");
            goodsImg.sprite = Resources.Load<Sprite>("Images/Goods/goods"+goodsID+"m");
        }

        goodsText.text = string.Concat(UtilityFunc.GoodsName(goodsID),GoodsNum <=0 ? " ":" +"+GoodsNum);
        // The close button destroys the popup.
        closeBtn.onClick.AddListener(()=>{
            Destroy(gameObject);
        });

    }


}
