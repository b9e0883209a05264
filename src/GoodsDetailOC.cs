/*
 * Runs a detail popup for one goods id. InitView fills in the texts and wires use and sell buttons
 * according to the goods type. Each button opens a SureTip confirmation whose callback runs
 * UseGoods or SellGoods. Those methods change inventory or currency and then call ClearAddThing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GoodsDetailOC : MonoBehaviour {
    public int ids;
    public Image image;
    public Text nameText;
    public Text desText;
    public Text propText;
    public Text priceText;
    public Button sellBtn;
    public Button sellAllBtn;
    public Button useBtn;
    public Button useAllBtn;
    public Button closeBtn;
    static UnityEngine.Events.UnityAction ev;
    // Use this for initialization
    public void InitView (int goodsID) {
        ids = goodsID;
        image.sprite = Resources.Load("Images/Goods/goods"+goodsID.ToString()+"m", typeof(Sprite)) as Sprite;

        Goods gg = FileC.instance.jsonGoodsArr[goodsID];
        nameText.text = gg.name;
        desText.text = gg.des;

        string sellPriceString = string.Empty;
        int singleSellPrice = UtilityFunc.GoodsSellPrice(goodsID);
        // The price line stays empty unless the sell price is positive.
        if(singleSellPrice > 0){
            sellPriceString = string.Concat(string.Empty,singleSellPrice.ToString(),(gg.priceType ==PriceType.PriceTypeGold)?"元宝":"铜币");
        }

        priceText.text = sellPriceString;

        propText.text = UtilityFunc.GoodsProp(ids);

        // Books get a single "learn" button; utility goods with type2 1 get use and use-all; every
        // other type hides both.
        if(gg.type == GoodsType.GoodsTypeBook){
            useBtn.GetComponentInChildren<Text>().text = "学习";
            useBtn.onClick.AddListener(delegate() {
                SureUseGoods(false);
            });
            useAllBtn.gameObject.SetActive(false);
        }else if(gg.type == GoodsType.GoodsTypeUtility && gg.type2 ==1){
            useBtn.onClick.AddListener(delegate() {
                SureUseGoods(false);
            });
            useAllBtn.onClick.AddListener(delegate() {
                SureUseGoods(true);

            });

        }else{
            useBtn.gameObject.SetActive(false);
            useAllBtn.gameObject.SetActive(false);
        }

        // Selling is offered when the price is positive or the type is GoodsTypeNone.
        if(gg.price >0 || gg.type == GoodsType.GoodsTypeNone){
            
            sellBtn.onClick.AddListener(delegate() {
                SureSellGoods(false);
            });
            sellAllBtn.onClick.AddListener(delegate() {
                SureSellGoods(true);
            });
        }else{
            sellBtn.gameObject.SetActive(false);
            sellAllBtn.gameObject.SetActive(false);
        }
        closeBtn.onClick.AddListener(delegate() {
            Destroy(gameObject);
        });

	}

    void SellGoods(bool isAll){
        Goods gg = FileC.instance.jsonGoodsArr[ids];

        //计算出goods数量
        int amount    = isAll?UtilityFunc.GoodsAmount(ids):1;
        int singlePrice = UtilityFunc.GoodsSellPrice(ids);


        if(gg.priceType == PriceType.PriceTypeMoney){
            // Earnings are amount times unit price. Selling all of 3 items priced 20 adds 60.
            UtilityFunc.ChangePointGoods(PointGoodsType.PointGoodsMoney,amount*singlePrice);
        }else if(gg.priceType == PriceType.PriceTypeGold){
            UtilityFunc.ChangePointGoods(PointGoodsType.PointGoodsGold,amount*singlePrice);
        }

        // Inventory drops by the same amount that was paid out.
        UtilityFunc.ChangeGoods(ids,-amount);
        UtilityFunc.ShowTipText(string.Concat(UtilityFunc.GoodsPriceTypeName(ids)," +",(amount*singlePrice).ToString()));

        UtilityFunc.ClearAddThing();


    }

    void UseGoods(bool isAll){
        Goods gg = FileC.instance.jsonGoodsArr[ids];

        //计算出goods数量
        int amount    = isAll?UtilityFunc.GoodsAmount(ids):1;

        //针对类型做特殊效果
        if(gg.type == GoodsType.GoodsTypeBook){
            int skillID = gg.attack;
            // A book grants its skill only when the skill's level is 0. The book is still removed
            // by ChangeGoods below either way.
            if(UtilityFunc.PlayerSkillLevel(skillID) == 0){

                if(UtilityFunc.SkillList() == null){//如果没有装备，直接让玩家装备，因为手里没有技能可以拿回了

                    UtilityFunc.UpSkillLevel(skillID);

                    UtilityFunc.SureTip(GameObject.Find("View").transform,"恭喜习得","现在去装备使用武学",()=>{
                        SceneManager.LoadScene("Skill");
                    });

                }else{
                    UtilityFunc.UpSkillLevel(skillID);
                    UtilityFunc.ShowTipText("习得"+gg.name);
                }

            }
        }else if(gg.type == GoodsType.GoodsTypeUtility && gg.type2 ==1){
            // Body exp is amount times attack: 4 items with attack 5 give +20.
            UtilityFunc.AddBodyExp(amount*gg.attack);
            UtilityFunc.ShowTipText("体质+"+(amount*gg.attack).ToString());
        }

        UtilityFunc.ChangeGoods(ids,-amount);

        UtilityFunc.ClearAddThing();


    }

    void SureSellGoods(bool isAll){
        Goods gg = FileC.instance.jsonGoodsArr[ids];

        // Recomputed here only for the confirmation text; SellGoods computes the amount again when
        // confirmed.
        int amount    = isAll?UtilityFunc.GoodsAmount(ids):1;
        int singlePrice = UtilityFunc.GoodsSellPrice(ids);

        string priceTypeString = "铜钱";
        if(gg.priceType == PriceType.PriceTypeGold){
            priceTypeString = "元宝";
        }
        UtilityFunc.SureTip(GameObject.Find("View").transform,string.Concat("确定卖出",isAll?"全部":"一个" ,gg.name,"?"),string.Concat("卖出可得 ",(amount*singlePrice).ToString(),priceTypeString),()=>{
            SellGoods(isAll);
        });


    }

    void SureUseGoods(bool isAll){
        // This goods id is refused before any confirmation when the stored playersex value is 1.
        if(ids == 72 && PlayerPrefs.GetInt("playersex") == 1){
            UtilityFunc.ShowTipText("女子不可习！");
            return;
        }

        Goods gg = FileC.instance.jsonGoodsArr[ids];

        string useHead = "确定使用";
        if(gg.type == GoodsType.GoodsTypeBook){
            useHead = "确定学习";
        }
        UtilityFunc.SureTip(GameObject.Find("View").transform,string.Concat(useHead,isAll?"全部":"一个",gg.name) ,string.Empty,()=>{
            UseGoods(isAll);
        });

    }



}
