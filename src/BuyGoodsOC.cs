/*
 * Runs the purchase dialog for one goods entry. InitView caches the unit price and currency label,
 * shows the unit price and the player's balance in that currency, and wires the slider, the plus
 * and minus buttons, buy and close. numToBuy is the shared count: the slider, ReduceNum and addNum
 * each change it and call RefreshData to redraw the count and total. BuyGoods rechecks the
 * balance, deducts the total in gold or money, adds the goods, shows a tip and closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyGoodsOC : MonoBehaviour {

    public Image goodsImg;
    public Text goodsNameText;
    public Text needNumText;
    public Text haveNumText;
    public Text buyNumText;
    public Slider buyNumSlider;
    public Button addNumBtn;
    public Button reduceNumBtn;
    public Button buyBtn;
    public Button CloseBtn;

    /// <summary>
    /// Used as an index into FileC.instance.jsonGoodsArr, so a goods id must equal its position in
    /// that array.
    /// </summary>
    private int ids;

    private int price;
    private string priceTypeString;
    private int numToBuy;
    private const int minNum = 1;
    /// <summary>
    /// The plus and minus buttons keep numToBuy within 1 to 100; a slider value is taken as it is,
    /// so its range depends on the slider's own settings.
    /// </summary>
    private const int maxNum = 100;


	
    public void InitView(int goodsID)
    {
        ids = goodsID;
        Goods goods = FileC.instance.jsonGoodsArr[ids];
        
        
        price = goods.price;
        priceTypeString = UtilityFunc.GoodsPriceTypeName(goodsID);
        
        numToBuy = 1;
        
        
        goodsImg.sprite = Resources.Load("Images/Goods/goods" + goodsID + "m", typeof(Sprite)) as Sprite;
        goodsNameText.text = goods.name;

        needNumText.text = price + priceTypeString;
        haveNumText.text = haveNumByType(goods.priceType) + priceTypeString;
        buyNumText.text = "1";

        

        buyNumSlider.onValueChanged.AddListener(delegate(float num){
            SliderChangeNum();
        });
        reduceNumBtn.onClick.AddListener(ReduceNum);
        addNumBtn.onClick.AddListener(addNum);

        buyBtn.onClick.AddListener(BuyGoods);

        CloseBtn.onClick.AddListener(delegate {
            Destroy(this.gameObject);
        });
    }

    /// <summary>
    /// Returns 0 for any price type other than gold or money, and also when the PlayerPrefs key is
    /// absent.
    /// </summary>
    private int haveNumByType (PriceType type)
    {
        int haveNum = 0;
        switch (type)
        {
            case PriceType.PriceTypeGold:
                haveNum = PlayerPrefs.GetInt("playergold");
                
                break;
            case PriceType.PriceTypeMoney:
                haveNum = PlayerPrefs.GetInt("playermoney");
                break;
            default:
                break;
        }
        return haveNum;
    }

    private void SliderChangeNum()
    {
        // The cast cuts off the fraction: a slider value of 3.7 buys 3.
        numToBuy = (int)buyNumSlider.value;

       

        RefreshData();
        
    }

 

    private void ReduceNum()
    {
        if (numToBuy > minNum)
        {
            numToBuy--;
        }
       

        RefreshData();
    }	

    private void addNum()
    {
        if (numToBuy < maxNum)
        {
            numToBuy++;
        }
     

        RefreshData();
    }

    private void RefreshData()
    {
        buyNumText.text = numToBuy.ToString();
        needNumText.text = (numToBuy * price) + priceTypeString;
    }

    private void BuyGoods()
    {
        Goods goods = FileC.instance.jsonGoodsArr[ids];
        // The total is unit price times count, for example 20 × 5 = 100.
        int needNum = price * numToBuy;
        int haveNum = haveNumByType(goods.priceType);

        // A balance equal to the total is enough; the balance is read again here, so a change
        // since the dialog opened is counted.
        if (haveNum < needNum)
        {
            UtilityFunc.ShowTipText("余额不足！");
            return;
        }

        switch (goods.priceType)
        {
            case PriceType.PriceTypeGold:
                UtilityFunc.ChangePointGoods(PointGoodsType.PointGoodsGold, -needNum);
                break;
            case PriceType.PriceTypeMoney:
                UtilityFunc.ChangePointGoods(PointGoodsType.PointGoodsMoney, -needNum);
                break;
            default:
                break;
        }

        

        // The currency is deducted first, and the goods are added only after that.
        UtilityFunc.ChangeGoods(ids, numToBuy);

        UtilityFunc.ShowTipText("购买了" + numToBuy + goods.name);

        Destroy(this.gameObject);
        
    }

}
