/*
 * Runs the bag panel: on Start it wires the close, sell and four category buttons, shows money and
 * gold from PlayerPrefs, and fills the scroll content with one GoodsRect cell per entry of the
 * full goods list. Each category button calls ShowGoodsByType, which destroys the current cells,
 * restores the content's size and position, fetches a filtered list from UtilityFunc and rebuilds
 * the cells through AddGoods. preGoodsType holds the category on screen, so a second click on it
 * does nothing. ReloadBag forces a rebuild of that same category and rereads both balances.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BagOC : MonoBehaviour {

	public Button closeBtn;
    public Button sellBtn;
    public Text goldText;
    public Text moneyText;

    public Button typeAllBtn;
    public Button typeEquipBtn;
    public Button typeUtilityBtn;
    public Button typeBookBtn;

    public Transform choosedImage;



    /// <summary>
    /// Path under this object used by Find in AddGoods, InitGoods and ShowGoodsByType; if the
    /// hierarchy no longer matches, Find returns null and the GetComponent or Instantiate that
    /// follows throws.
    /// </summary>
    private string contentPath = "GoodsSV/Content";
    /// <summary>
    /// Visible height of the goods area: AddGoods grows the content only past it, and
    /// ShowGoodsByType restores it.
    /// </summary>
    private float bagContentH = 440f;
    private string gameObjectName = "BagView";
   

    void Start ()
	{
        InitView();
	}

    private void InitView()
    {
        UtilityWork();

        List<DbGoods> goodsList = UtilityFunc.GoodsAll();
        AddGoods(goodsList);

    }

    private void AddGoods(List<DbGoods>goodsList)
    {
        if (goodsList == null)
        {
            return;
        }
        
        // Cells sit four to a row and each row is 110 units tall, with a partial row rounded up: 9
        // goods give 2 + 1 = 3 rows, so 330, which fits; 17 goods give 4 + 1 = 5 rows, so 550,
        // which overflows 440.
        float height = ((goodsList.Count / 4) + ((goodsList.Count % 4 == 0) ? 0 : 1)) * 110;
        Debug.Log("height:"+height);

        // Only grows the scroll content when the rows overflow the 440-unit view; shorter lists
        // keep the view's size, which ShowGoodsByType puts back.
        if (height > bagContentH)
        {
            Debug.Log("height:" + height);
            RectTransform content = gameObject.transform.Find(contentPath).GetComponent<RectTransform>();
            
            

            // Moves the content by half the overflow: a 550-unit list gives (440 − 550) / 2 = −55.
            content.anchoredPosition = new Vector2(0, (bagContentH - height) / 2);
            content.sizeDelta = new Vector2(content.rect.width, height);
            Debug.Log("anchoredPositionX:" + content.anchoredPosition.x + " content.anchoredPositionY:" + content.anchoredPosition.y);
        }
        // Each list entry gets its own cell, so a list holding the same id twice shows two cells.
        for (int index = 0; index < goodsList.Count; index++)
        {
            DbGoods goods = goodsList[index];
            InitGoods(goods.ids, goods.num);
        }
       
        

        
        
    }

    /// <summary>
    /// Loads the GoodsRect prefab from Resources on every call, parents the new cell under the
    /// scroll content, and passes the id, the count and false to GoodsOC.InitView.
    /// </summary>
    private void InitGoods(int goodsID,int num)
    {
        Transform trans = this.gameObject.transform.Find(contentPath);

        GameObject goodsPre = Resources.Load("Prefabs/GoodsRect") as GameObject;
        Transform goodsTrans = Instantiate(goodsPre.transform, trans);
        GoodsOC goodsRect = goodsTrans.GetComponent<GoodsOC>();
        goodsRect.InitView(goodsID, num, false);
    }





    private void UtilityWork()
    {
        // Renames the panel's GameObject to the value of gameObjectName.
        gameObject.name = gameObjectName;
        
        // Destroying the panel also removes every listener added here, so they need no separate
        // cleanup.
        closeBtn.onClick.AddListener(delegate{
            Destroy(this.gameObject);
        });
        

        // PlayerPrefs.GetInt returns 0 when the key has never been saved.
        moneyText.text = PlayerPrefs.GetInt("playermoney").ToString();
        goldText.text = PlayerPrefs.GetInt("playergold").ToString();

        sellBtn.onClick.AddListener(ShowSellMany);

        // Category codes are -1 all, 0 equip, 1 book and 2 utility, matching the switch in
        // ShowGoodsByType; any other code leaves goodsList null, AddGoods returns at once, and the
        // view stays empty.
        typeAllBtn.onClick.AddListener(delegate{
            ShowGoodsByType(-1, false);
        });
        typeEquipBtn.onClick.AddListener(delegate {
            ShowGoodsByType(0, false);
        });
        typeBookBtn.onClick.AddListener(delegate {
            ShowGoodsByType(1, false);
        });
        typeUtilityBtn.onClick.AddListener(delegate {
            ShowGoodsByType(2, false);
        });
    }

    /// <summary>
    /// The sell panel is parented to the object named "View", not to this bag, so closing the bag
    /// leaves it open; if no "View" exists, GameObject.Find returns null and the .transform access
    /// throws.
    /// </summary>
    private void ShowSellMany()
    {
        Transform trans = GameObject.Find("View").transform;

        GameObject sellManyPre = Resources.Load("Prefabs/SellMany") as GameObject;
        Instantiate(sellManyPre.transform, trans);
    }

    /// <summary>
    /// Starts at -1 because InitView already shows the full list, so a first click on the all
    /// button returns early.
    /// </summary>
    private int preGoodsType = -1;

    private void ShowGoodsByType(int type,bool mustDo)
    {
        // mustDo skips the same-category check so ReloadBag can rebuild the category that is
        // already shown.
        if (type == preGoodsType && !mustDo)
        {
            return;
        }
        preGoodsType = type;

        GoodsOC[] goodsArr = gameObject.transform.Find(contentPath).GetComponentsInChildren<GoodsOC>();

        foreach (GoodsOC goods in goodsArr)
        {
            // Destroy only takes effect at the end of the frame, so the old cells still exist when
            // the new ones are made below; they are not destroyed twice because goodsArr was
            // collected before any new cell existed.
            Destroy(goods.gameObject);
        }
        // A longer list shown before may have grown and shifted the content.
        RectTransform content = gameObject.transform.Find(contentPath).GetComponent<RectTransform>();
        content.anchoredPosition = new Vector2(0, 0);
        // With the height back at 440, AddGoods only has to change the size when the new list
        // overflows.
        content.sizeDelta = new Vector2(content.rect.width, bagContentH);
        List<DbGoods> goodsList = null;

        switch (type)
        {
            case -1:
                goodsList = UtilityFunc.GoodsAll();
                choosedImage.position = typeAllBtn.transform.position;
                break;
            case 0:
                goodsList = UtilityFunc.GoodsByType(GoodsType.GoodsTypeEquip);
                choosedImage.position = typeEquipBtn.transform.position;
                break;
            case 1:
                goodsList = UtilityFunc.GoodsByType(GoodsType.GoodsTypeBook);
                choosedImage.position = typeBookBtn.transform.position;
                break;
            case 2:
                goodsList = UtilityFunc.GoodsByType(GoodsType.GoodsTypeUtility);
                choosedImage.position = typeUtilityBtn.transform.position;
                break;
        }
        AddGoods(goodsList);
        
    }

    /// <summary>
    /// Rebuilds the shown category even though it has not changed, then rereads both balances from
    /// PlayerPrefs.
    /// </summary>
    public void ReloadBag()
    {
        ShowGoodsByType(preGoodsType, true);

        moneyText.text = PlayerPrefs.GetInt("playermoney").ToString();
        goldText.text = PlayerPrefs.GetInt("playergold").ToString();
    }
}
