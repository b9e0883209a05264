/*
 * Runs the detail panel for one chapter. InitView shows the name and cost note and spawns one
 * ChapterRoles cell per fighter group, passing each its chapter id, group index and role ids. The
 * three sweep buttons call SaoDang with 10, 50 or 100 runs. SaoDang checks the progress saved in
 * PlayerPrefs and the money, charges the full cost up front, covers the view with FullScreenBg,
 * and starts StartSaoDang. Each StartSaoDang call grants one run's rewards, waits one second, then
 * starts the next call until the count is reached.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ChapterDetailOC : MonoBehaviour {

    public Button closeBtn;
    public Button sd1;
    public Button sd2;
    public Button sd3;
    public Transform svContent;
    public Text nameText;
    public Text snText;

  
    /// <summary>
    /// Chapter index into FileC.instance.jsonTxdyArr, set by InitView and read again by SaoDang and
    /// StartSaoDang.
    /// </summary>
    public int ids;

	void Start ()
	{
        UtilityWork();
	}

    private void UtilityWork()
    {
        closeBtn.onClick.AddListener(delegate {
            Destroy(this.gameObject);
        });

        sd1.onClick.AddListener(delegate {
            SaoDang(10);
        });
        sd2.onClick.AddListener(delegate {
            SaoDang(50);
        });
        sd3.onClick.AddListener(delegate {
            SaoDang(100);
        });
    }

    private void SaoDang(int num)
    {
        // A chapter beyond the saved chapter cannot be swept.
        if (ids > PlayerPrefs.GetInt("playerTxdyChapter"))
        {
            UtilityFunc.ShowTipText("尚未通关！");
            return;
        }

        Txdy chapter = FileC.instance.jsonTxdyArr[ids];
        int fightersAmount = UtilityFunc.StringToStringArray(chapter.fighters).Length;
        // On the saved chapter every group must be beaten first: with 3 groups,
        // playerTxdyChapterLevel must be at least 3.
        if (ids == PlayerPrefs.GetInt("playerTxdyChapter") && PlayerPrefs.GetInt("playerTxdyChapterLevel") < fightersAmount)
        {
            UtilityFunc.ShowTipText("尚未通关！");
            return;
        }

        // The whole cost, SaoDang_Money times the run count, is checked and charged before the
        // first run.
        int needMoney = WORDS.SaoDang_Money * num;


        int money = PlayerPrefs.GetInt("playermoney");
        if (money < needMoney)
        {
            UtilityFunc.ShowTipText("铜币不足！");
            return;
        }
        

        UtilityFunc.ChangePointGoods(PointGoodsType.PointGoodsMoney, -needMoney);
        

        Instantiate((Resources.Load("Prefabs/FullScreenBg") as GameObject).transform, GameObject.Find("View").transform);
        StartCoroutine(StartSaoDang(num, 1));

    }

    private IEnumerator StartSaoDang(int amount,int startIndex)
    {
        Debug.Log("扫荡第几次："+startIndex);

        float showTimeLong = 1;

        Txdy chapter = FileC.instance.jsonTxdyArr[ids];
        string[] fightersAndBoss = UtilityFunc.StringToStringArray(chapter.fighters);
        
        // Picks the group by run number modulo group count: with 3 groups, runs 1, 2, 3 and 4
        // fight groups 1, 2, 0 and 1.
        int[] fightersInt = UtilityFunc.StringToIntArray(fightersAndBoss[startIndex % fightersAndBoss.Length]);

        int allLevel = 0;
        int maxLevel = 0;
        int amountExp = 0;
        // Fixed at 5, the amount the tip text reports.
        int amountWXD = 5;
        foreach (int roleID in fightersInt)
        {
            Role role = FileC.instance.jsonRoleArr[roleID];
            // Experience is each role's level times Exp_get_per_level; the level sum and the
            // highest level choose the prize id.
            amountExp += role.level * WORDS.Exp_get_per_level;
            allLevel += role.level;
            if (role.level > maxLevel)
            {
                maxLevel = role.level;
            }
        }
        int prizeID = UtilityFunc.PrizeIDByEnemyData(allLevel, maxLevel);

        string expStr = "经验 +"+amountExp;
        bool isLevelUp = UtilityFunc.AddPlayerExp(amountExp);

        UtilityFunc.ChangePointGoods(PointGoodsType.PointGoodsWXD, amountWXD);

        string goodsStr = FileC.instance.jsonGoodsArr[prizeID].name+" +1";

        UtilityFunc.ChangeGoods(prizeID, 1);

        string addStr = string.Empty;

        // Random.Range(0, 100) gives 0 to 99: with luck 0 a roll above 80 wins (19 in 100), and
        // with luck 20 a roll above 60 wins (39 in 100).
        if (Random.Range(0, 100) >(80 - PlayerPrefs.GetInt("playerluck")))
        {
            // Random.Range(0, 2) gives 0 or 1, choosing flower or wine evenly; Random.Range(1, 3)
            // gives a count of 1 or 2.
            int addID = Random.Range(0, 2) == 1 ? WORDS.ID_flower : WORDS.ID_wine;
            int addNum = Random.Range(1,3);
            UtilityFunc.ChangeGoods(addID, addNum);
            addStr = (addID == WORDS.ID_flower ? "鲜花" : "美酒") + " +" + addNum;
        }

        // With speedNum 1, the tip and the wait each last one second.
        float speedNum = 1;

        UtilityFunc.ShowTimeTipText("第" + startIndex + "次扫荡："+expStr+" ,武学点+5,"+goodsStr+" ,"+addStr, showTimeLong * 1 / speedNum);
        startIndex = startIndex + 1;

        if (isLevelUp)
        {
            UtilityFunc.LevelUpGif();
        }
           

        

        yield return new WaitForSeconds(showTimeLong * 1 / speedNum);
        

        // startIndex has already been raised, so with 10 runs the call for run 10 moves it to 11
        // and ends the chain.
        if (startIndex <= amount)
        {
            StartCoroutine(StartSaoDang(amount, startIndex));
        }
        else
        {
            UtilityFunc.ClearAddThing();
            UtilityFunc.ShowTipText("扫荡完成！");
        }

    }

    /// <summary>
    /// One ChapterRoles cell per group, in data order; the loop index becomes the cell's level.
    /// </summary>
    public void InitView(int chapterID)
    {
        ids = chapterID;

        Txdy chapter = FileC.instance.jsonTxdyArr[chapterID];

        nameText.text = chapter.name;
        snText.text = "点击人物即可闯关，每次扫荡需要铜币" + WORDS.SaoDang_Money + ".";

        
        string[] fightersAndBoss = UtilityFunc.StringToStringArray(chapter.fighters);

        for (int loopIndex = 0; loopIndex < fightersAndBoss.Length; loopIndex++)
        {
            int[] fightersInt = UtilityFunc.StringToIntArray(fightersAndBoss[loopIndex]);


            GameObject chapterPre = Resources.Load("Prefabs/ChapterRoles") as GameObject;
            Transform txdyChapterRole = Instantiate(chapterPre.transform, svContent);
            ChapterRolesOC txdyChapter = txdyChapterRole.GetComponent<ChapterRolesOC>();

            txdyChapter.InitView(ids, loopIndex, fightersInt);
        }
    }
}
