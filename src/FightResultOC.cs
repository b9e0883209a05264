/*
 * Fight result screen. Start wires the back button. InitView fills in the rewards, picks the win
 * or lose picture, decides whether to offer the next-fight button and plays the result sound.
 * AddGoods both grants an item and shows it in the reward list. The return scene and the
 * next-fight check read state kept on UtilityC.instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FightResultOC : MonoBehaviour
{
    public Text moneyText;
    public Text expText;
    public Text bodyText;
    public Text wxdText;
    public Text honorText;
    public Text snText;
    public Button backBtn;
    public Button nextBtn;
    public Image resultImg;
    public Transform goodsContent;
    
    // Start is called before the first frame update
    void Start()
    {
        UtilityWork ();
    }
    
    public void InitView(bool win, int money, int exp, int body, int wxd,int honor, string extraSNText, UnityEngine.Events.UnityAction fightNext)
    {
        moneyText.text = "+" + money;
        expText.text = "+" + exp;
        bodyText.text = "+" + body;
        wxdText.text = "+" + wxd;
        honorText.text = "+" + honor;
        snText.text = extraSNText;
        
        resultImg.sprite = Resources.Load("Images/Bg/"+(win ? "bg_win" : "bg_lose"),typeof(Sprite)) as Sprite;

        bool canSetNextBtn = false;
        int preChapter = UtilityC.instance.preChapter;
        int preLevel = UtilityC.instance.preLevel;

        // Next is offered only after a win, in a chapter with a later fighter, and never when
        // prePlace is -2. For example, with five fighters, preLevel 3 allows it, but preLevel 4,
        // the last, does not.
        if (preChapter >= 0) {
            Txdy txdyCurrent = FileC.instance.jsonTxdyArr[preChapter];
            string[] fighterArr = UtilityFunc.StringToStringArray(txdyCurrent.fighters);
            if (preLevel < fighterArr.Length - 1) {
                if (win) {
                    canSetNextBtn = true;
                }
            }
        }
        if(UtilityC.instance.prePlace == -2) {
            canSetNextBtn = false;
        }
        
        if (canSetNextBtn) {
            nextBtn.onClick.AddListener(fightNext);
        }else {
            nextBtn.gameObject.SetActive(false);
            // With next hidden, the back button moves to world x = 0 and keeps its height.
            backBtn.transform.position = new Vector3(0,backBtn.transform.position.y);
        }

        UtilityFunc.PlayGameSound(win ? "win" : "lose");
    }

    void UtilityWork() {

        backBtn.onClick.AddListener (() =>{
            // A prePlace of 0 or above, or -2, returns to Map; any other value, such as -1, goes
            // to JiangHu.
            if (UtilityC.instance.prePlace >= 0 || UtilityC.instance.prePlace == -2) {
                SceneManager.LoadScene("Map");
            }else {
                SceneManager.LoadScene("JiangHu");
            }
        });
    }

    public void AddGoods(int goodsID,int goodsNum) {

        // Each call adds the goods to the inventory as well as to the display.
        UtilityFunc.ChangeGoods(goodsID,goodsNum);
        GameObject goodsRect = (GameObject)Resources.Load("Prefabs/GoodsRect");
        Transform GoodsChild = Instantiate (goodsRect.transform, goodsContent).transform;
        GoodsOC goodsRectOC = GoodsChild.GetComponent<GoodsOC>();
        goodsRectOC.canShowDetail = false;
        goodsRectOC.InitView(goodsID, goodsNum, false);
    }
}
