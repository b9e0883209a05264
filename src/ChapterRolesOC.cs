/*
 * Runs one fighter-group cell in the chapter detail: InitView shows the level number, the first
 * role's portrait, and a background that marks the group as next or locked from saved progress. A
 * click starts a fight against the group, or shows a tip when it is locked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChapterRolesOC : MonoBehaviour,IPointerClickHandler
{

    private int chapterIds;
    private int level;
    private int[] roles;

    public Text levelText;
    public Image portraitImg;
    public Image bgImg;
    /// <summary>
    /// Stays true unless InitView finds the group locked, so groups in earlier chapters can always
    /// be fought.
    /// </summary>
    private bool canFight = true;
    public void InitView(int chapterID,int preLevel,int[] roleArr)
    {
        chapterIds = chapterID;
        level = preLevel;
        roles = roleArr;



        levelText.text = (level+1).ToString();
        // Uses only the first role for the portrait; an empty roleArr throws here.
        portraitImg.sprite = Resources.Load("Images/Role/role"+roles[0]+"m",typeof(Sprite)) as Sprite;


        int playChapter = PlayerPrefs.GetInt("playerTxdyChapter");
        int playLevel = PlayerPrefs.GetInt("playerTxdyChapterLevel");

        // In the current chapter the group at the player's level is marked as next, and later
        // groups are locked; later chapters lock every group; earlier chapters keep every group open.
        if (chapterIds >= playChapter)
        {
            if (level == playLevel && chapterIds == playChapter)
            {
                bgImg.sprite = Resources.Load("Images/Bg/num_bg2", typeof(Sprite)) as Sprite;
            }
            else if (level > playLevel || chapterIds > playChapter)
            {
                canFight = false;
                bgImg.sprite = Resources.Load("Images/Bg/num_bg3", typeof(Sprite)) as Sprite;
            }
        }



    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (canFight)
        {
            Fighting();
        }
        else
        {
            UtilityFunc.ShowTip("不可挑战", "请先通过前面的关卡", GameObject.Find("View").transform);
        }
    }



    private void Fighting()
    {
        Txdy chapter = FileC.instance.jsonTxdyArr[chapterIds];
        // Reads the group by level from the chapter data again instead of using roles, and passes
        // it through EnemyTeamSort before the fight.
        int[] fighters = UtilityFunc.EnemyTeamSort(UtilityFunc.StringToStringArray(chapter.fighters)[level]);

        UtilityFunc.GoToFight(fighters, -1, chapterIds, level);
    }

}
