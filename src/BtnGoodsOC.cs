/*
 * Runs a goods puzzle for one place. InitView splits the place's typeNumList, shows the title, and
 * turns on a slot button with a label for each expected answer. Clicking a slot stores its number
 * in chooseIndex and opens the GoodsChoose panel. ChangePic then puts the chosen goods' sprite on
 * that slot and records the id in answerList. The confirm button checks answerList against the
 * expected ids: on a match it grants the reward goods, raises the place level and closes the
 * panel, and on a mismatch it shows a tip.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BtnGoodsOC : MonoBehaviour {



    public Button btn1;
    public Button btn2;
    public Button btn3;
    public Button btn4;
    public Button btn5;

    public Text text1;
    public Text text2;
    public Text text3;
    public Text text4;
    public Text text5;
    
    public Button sureBtn;
    public Button cancelBtn;

    public Text titleText;



    /// <summary>
    /// One-based slot number set by ShowGoodsChoose; ChangePic writes answerList[chooseIndex − 1]
    /// and changes that slot's sprite.
    /// </summary>
    private int chooseIndex = 1;
    private int placeIds;

    /// <summary>
    /// One chosen goods id per slot, in slot order; a slot left unchosen keeps 0 and matches only
    /// an expected id of 0.
    /// </summary>
    List<int> answerList = new List<int>() {0,0,0,0,0};


    public void InitView(int placeID)
    {
        placeIds = placeID;
        Place needPlace = FileC.instance.jsonPlaceArr[placeID];
        // Layout of parm: [0] reward goods id, [1] reward count, [2] title, then from index 3
        // pairs of expected goods id and slot label.
        string[] parm = UtilityFunc.StringToStringArray(needPlace.typeNumList);

        titleText.text = parm[2];

        // Steps over the pairs: loopIndex 3 gives (3 − 1) / 2 = 1, so btn1 is labelled with
        // parm[4]; loopIndex 5 gives case 2 with parm[6]. Pairs past the fifth fall to default and
        // get no button.
        for (int loopIndex = 3; loopIndex < parm.Length; loopIndex+=2)
        {
            switch ((loopIndex-1)/2)
            {
                case 1:
                    btn1.gameObject.SetActive(true);
                    // Each delegate passes a fixed slot number, so later changes to loopIndex do
                    // not affect it.
                    btn1.onClick.AddListener(delegate
                    {
                        ShowGoodsChoose(1);
                    });
                    text1.text = parm[loopIndex+1];
                    break;
                case 2:
                    btn2.gameObject.SetActive(true);
                    btn2.onClick.AddListener(delegate
                    {
                        ShowGoodsChoose(2);
                    });
                    text2.text = parm[loopIndex + 1];
                    break;
                case 3:
                    btn3.gameObject.SetActive(true);
                    btn3.onClick.AddListener(delegate
                    {
                        ShowGoodsChoose(3);
                    });
                    text3.text = parm[loopIndex + 1];
                    break;
                case 4:
                    btn4.gameObject.SetActive(true);
                    btn4.onClick.AddListener(delegate
                    {
                        ShowGoodsChoose(4);
                    });
                    text4.text = parm[loopIndex + 1];
                    break;
                case 5:
                    btn5.gameObject.SetActive(true);
                    btn5.onClick.AddListener(delegate
                    {
                        ShowGoodsChoose(5);
                    });
                    text5.text = parm[loopIndex + 1];
                    break;
                default:
                    break;
            }
        }

        sureBtn.onClick.AddListener(TestAnswer);
        cancelBtn.onClick.AddListener(delegate {
            Destroy(this.gameObject);
        });
    }

    private void ShowGoodsChoose(int btnIndex)
    {
        chooseIndex = btnIndex;

        GameObject goodsChoosePre = Resources.Load("Prefabs/GoodsChoose") as GameObject;

        Instantiate(goodsChoosePre.transform, GameObject.Find("View").transform);
    }

    /// <summary>
    /// Reparses the place data instead of keeping the array from InitView, then compares slot by
    /// slot.
    /// </summary>
    private void TestAnswer()
    {
        bool isAnswerRight = true;

        
        Place needPlace = FileC.instance.jsonPlaceArr[placeIds];
        string[] parm = UtilityFunc.StringToStringArray(needPlace.typeNumList);

        
        for (int loopIndex = 3; loopIndex < parm.Length; loopIndex += 2)
        {
            // loopIndex 3 compares parm[3] with answerList[0], and 5 compares parm[5] with
            // answerList[1]; the first mismatch ends the check. int.Parse throws FormatException
            // on a non-numeric entry.
            if (int.Parse(parm[loopIndex]) != answerList[(loopIndex - 3) / 2])
            {
                isAnswerRight = false;
                break;
            }
        }

        if (isAnswerRight)
        {
            

            int getGoodsID = int.Parse(parm[0]);
            int getGoodsNum = int.Parse(parm[1]);

            // Adds the goods, raises the place level and shows the reward before the panel
            // destroys itself, so all three run even though the panel closes.
            UtilityFunc.ChangeGoods(getGoodsID, getGoodsNum);
            
            UtilityFunc.PlaceLevelAdd(placeIds);
            UtilityFunc.ShowGoodsGet(getGoodsID, getGoodsNum);


            Destroy(this.gameObject);
        }
        else
        {
            UtilityFunc.ShowTipText("不对哦~");
        }

        
    }	

    /// <summary>
    /// Receives the goods id picked for the slot last opened.
    /// </summary>
    public void ChangePic(int goodsID)
    {
        Button butn = null;
        switch (chooseIndex)
        {
            case 1:
                butn = btn1;
                break;
            case 2:
                butn = btn2;
                break;
            case 3:
                butn = btn3;
                break;
            case 4:
                butn = btn4;
                break;
            case 5:
                butn = btn5;
                break;
            default:
                break;
        }
        // If chooseIndex is outside 1 to 5, no slot is found and neither the sprite nor answerList
        // changes.
        if (butn == null)
        {
            return;
        }
        Image img = butn.GetComponent<Image>();
        // Resources.Load returns null when "Images/Goods/goods{id}m" is missing, which clears the
        // slot's sprite.
        img.sprite = Resources.Load("Images/Goods/goods"+goodsID+"m", typeof(Sprite)) as Sprite;

        answerList[chooseIndex - 1] = goodsID;
    }
}
