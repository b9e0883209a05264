/*
 * Lists the story chapters the player has reached. Start sets the menu buttons and sizes the
 * scroll content for the saved chapter count plus one. It then spawns one Chapter card per chapter
 * from 0 up to the lower of the player's chapter and WORDS.Top_Chapter_ids, stacked from the top
 * and scaled to screen width.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class JiangHuSC : MonoBehaviour
{
    public Transform content;
    public RectTransform contentRect;
    public Transform sv;
    public Button mapBtn;
    public Button JHBtn;
    public Button skillBtn;
    public Button infoBtn;
    public Button friendsBtn;
    public Button toHomeBtn;

    // Start is called before the first frame update
    void Start()
    {
        InitView();
    }
    void MenuBtnWork()
    {
        infoBtn.onClick.AddListener(() =>
        {
           
            SceneManager.LoadScene("Info");
        });
        mapBtn.onClick.AddListener(() =>
        {
            
            SceneManager.LoadScene("Map");
        });
        skillBtn.onClick.AddListener(() =>
        {
           
            SceneManager.LoadScene("Skill");
        });
        friendsBtn.onClick.AddListener(() =>
        {
           
            SceneManager.LoadScene("Friends");
        });
        toHomeBtn.onClick.AddListener(() =>
        {
           
            SceneManager.LoadScene("Main");
        });
    }
    void InitView()
    {
        MenuBtnWork();
        int playerTxdy = PlayerPrefs.GetInt("playerTxdyChapter");
        float contentH = 889;
        float spaceY = 10;
        float realW = UtilityFunc.RealScreenW();
        // Scales a 300-unit design height by screen width, so at standard width a chapter is 300
        // high.
        float chapterH = realW * 300 / WORDS.standardWidth;
        float realContentH = (playerTxdy + 1) * (chapterH + spaceY);
        // With chapter 2 at standard width, the content is 3 × 310 = 930 > 889, so it grows to 930
        // and shifts by 444.5 - 465 = -20.5.
        if (realContentH > contentH)
        {
            contentRect.sizeDelta = new Vector2(realW, realContentH);

            contentRect.localPosition = new Vector2(0, contentH / 2 - realContentH / 2);

            contentH = realContentH;
        }

        // Stops at Top_Chapter_ids even if the saved chapter is higher.
        for (int i = 0; i <= playerTxdy && i <= WORDS.Top_Chapter_ids; i++)
        {
            Txdy txdyItem = FileC.instance.jsonTxdyArr[i];

            GameObject prefab = Resources.Load<GameObject>("Prefabs/Chapter");
            Transform trans = Instantiate(prefab.transform,
            new Vector3(0, 0, 0), Quaternion.identity, content);
            RectTransform chapterRectTrans = trans.GetComponent<RectTransform>();

            chapterRectTrans.localScale = new Vector3(realW / WORDS.standardWidth, realW / WORDS.standardWidth, 0);
            // Cards are stacked from the content top: with 930 height, card 0 is centred at 465 -
            // 150 = 315 and card 1 at 5.
            chapterRectTrans.localPosition = new Vector2(0, contentH / 2 - i * (spaceY + chapterH) - (chapterH / 2));

            ChapterOC cOC = trans.GetComponent<ChapterOC>();
            cOC.InitView(txdyItem.ids);
        }
    }
}
