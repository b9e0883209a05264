/*
 * Shows a reward panel and grants the reward at the moment it is displayed. InitViewFree takes the
 * role, text and goods directly and loads the Main scene on confirm. initView reads everything
 * from the story entry at index ids, which must be set first. Both use the same goods id
 * convention: -2 selects the gold icon, -1 the money icon, and positive ids a goods image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PrizeGetOC : MonoBehaviour
{
    public int ids = 0;

    public Image utilityImg;
    public Image prizeImg;
    public Text replyText;
    public Text prizeText;
    public Button sureBtn;

    public void InitViewFree(int roleID, string desString, int goodsID, int goodsNum)
    {
        utilityImg.sprite = Resources.Load("Images/Role/role" + roleID + "m", typeof(Sprite)) as Sprite;
        replyText.text = desString;
        prizeText.text = UtilityFunc.GoodsName(goodsID) + " +" + goodsNum.ToString();
        // A goods id of 0 or below -2 leaves prizeImg's sprite as it was.
        if (goodsID == -2)
        {
            prizeImg.sprite = Resources.Load<Sprite>("Images/Utility/gold");
        }
        else if (goodsID == -1)
        {
            prizeImg.sprite = Resources.Load<Sprite>("Images/Utility/money");
        }
        else if (goodsID > 0)
        {
            prizeImg.sprite = Resources.Load<Sprite>("Images/Goods/goods" + goodsID + "m");
        }
        // The reward is granted here, before the player confirms, so every call adds goodsNum
        // again.
        UtilityFunc.ChangeGoods(goodsID, goodsNum);
        sureBtn.onClick.AddListener(() =>
        {
            SceneManager.LoadScene("Main", LoadSceneMode.Single);
        });
        UtilityFunc.PlayGameSound("good");
    }

    public void initView()
    {
        Story storyM = FileC.instance.jsonStoryArr[ids];
        // Element 0 is parsed as an id for role or goods replies, and element 1 is always read as
        // the reply text, so replyContent must yield at least two parts.
        string[] strPars = UtilityFunc.StringToStringArray(storyM.replyContent);
        string prizeString = string.Empty;
        int prizeType = storyM.prizeType;
        // A prizeType of 0 or below -2 grants nothing and sets no image, yet prizeText still shows
        // " +" followed by prizeNum.
        if (storyM.prizeType > 0)
        {
            prizeString = FileC.instance.jsonGoodsArr[storyM.prizeType].name;
            UtilityFunc.ChangeGoods(storyM.prizeType, storyM.prizeNum);
        }
        else if (storyM.prizeType == -2)
        {
            prizeString = "元宝";
            UtilityFunc.ChangePointGoods(PointGoodsType.PointGoodsGold, storyM.prizeNum);
        }
        else if (storyM.prizeType == -1)
        {
            prizeString = "铜币";
            UtilityFunc.ChangePointGoods(PointGoodsType.PointGoodsMoney, storyM.prizeNum);
        }
        prizeString += " +";
        prizeString += storyM.prizeNum.ToString();

        if (prizeType == -2)
        {
            prizeImg.sprite = Resources.Load<Sprite>("Images/Utility/gold");
        }
        else if (prizeType == -1)
        {
            prizeImg.sprite = Resources.Load<Sprite>("Images/Utility/money");
        }
        else if (prizeType > 0)
        {
            prizeImg.sprite = Resources.Load<Sprite>("Images/Goods/goods" + prizeType + "m");
        }
        prizeText.text = prizeString;

        switch (storyM.replyType)
        {
            case StoryReplyType.StoryReplyTypeGif:
                break;
            case StoryReplyType.StoryReplyTypeWord:
                utilityImg.gameObject.SetActive(false);
                break;
            case StoryReplyType.StoryReplyTypeRole:
                utilityImg.sprite = Resources.Load("Images/Role/role" + int.Parse(strPars[0]) + "m", typeof(Sprite)) as Sprite;
                break;
            case StoryReplyType.StoryReplyTypeGoods:
                utilityImg.sprite = Resources.Load("Images/Goods/goods" + int.Parse(strPars[0]) + "m", typeof(Sprite)) as Sprite;
                break;
            default:
                break;
        }
        replyText.text = UtilityFunc.StringTransform(strPars[1]);
        // Unlike InitViewFree, confirming here calls ClearAddThing instead of loading a scene.
        sureBtn.onClick.AddListener(UtilityFunc.ClearAddThing);
        UtilityFunc.PlayGameSound("good");
    }
}
