/*
 * Runs one chapter card: InitView fills in the name, description, suggested level, image and
 * progress from the saved chapter and level, and a click opens the ChapterDetail panel under
 * "View" for this chapter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChapterOC : MonoBehaviour,IPointerClickHandler
{

    public Image chapterImg;
    public Text nameText;
    public Text desText;
    public Text goodsText;
    public Text levelText;

    private int ids;

    public void InitView(int chapterID)
    {
        ids = chapterID;

        Txdy chapter = FileC.instance.jsonTxdyArr[chapterID];

        nameText.text = chapter.name;
        desText.text = chapter.des;
        // Suggested level is ids × 7 + 1, for example 15 for ids 2.
        goodsText.text = "建议等级:"+(chapter.ids*7+1);

        chapterImg.sprite = Resources.Load("Images/Chapter/chapter"+chapterID, typeof(Sprite)) as Sprite;

        int playChapter = PlayerPrefs.GetInt("playerTxdyChapter");
        int playLevel = PlayerPrefs.GetInt("playerTxdyChapterLevel");
        int fightersAmount = UtilityFunc.StringToStringArray(chapter.fighters).Length;
        // The current chapter and later ones show progress as the next level out of the group
        // count; a chapter past the current one starts at its first level.
        if (chapterID >= playChapter)
        {
            // With saved chapter 2, saved level 1 and 4 groups, chapter 2 shows 2/4, chapter 3
            // shows 1/4, and chapter 1 shows the passed text.
            levelText.text = "关卡:" + ((chapterID == playChapter ? playLevel : 0) + 1) + "/" + fightersAmount;
        }
        else
        {
            levelText.text = "已通关";
        }


    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ShowDetail();

    }

    private void ShowDetail()
    {
        Transform trans = GameObject.Find("View").transform;

        GameObject chapterDetailPre = Resources.Load("Prefabs/ChapterDetail") as GameObject;
        Transform chapterDetailTrans = Instantiate(chapterDetailPre.transform, trans);
        ChapterDetailOC chapterDetail = chapterDetailTrans.GetComponent<ChapterDetailOC>();
        chapterDetail.InitView(ids);
    }

}
