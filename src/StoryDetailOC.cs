/*
 * Popup for the story entry chosen by ids, which the caller must set before InitView. InitView
 * shows the name and description and labels the prize button by comparing ids with the saved
 * "playerStoryIndex". It then shows either four choice buttons or the single prize button,
 * depending on the task type. Finishing the current entry moves the saved index to ids + 1.
 * GetPrize checks the requirement through CanGetPrize, consumes goods when needed, and lets
 * PrizeGetView save progress and open a PrizeGet popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StoryDetailOC : MonoBehaviour
{
    /// <summary>
    /// Used as the index into jsonStoryArr and compared with the saved story index.
    /// </summary>
    public int ids;
    public Text nameText;
    public Text desText;
    public Button prizeBtn;
    public Button selectBtn0;
    public Button selectBtn1;
    public Button selectBtn2;
    public Button selectBtn3;
    public Button closeBtn;
    public Image btnBg, bg2;


    public void InitView()
    {
        Story story = FileC.instance.jsonStoryArr[ids];
        nameText.text = story.name;
        desText.text = UtilityFunc.StringTransform(story.des);

        // Only the entry equal to the saved index gets the claim label; every other index gets the
        // completed label.
        if (PlayerPrefs.GetInt("playerStoryIndex") == ids)
        {
            prizeBtn.GetComponentInChildren<Text>().text = "领取奖励";
        }
        else
        {
            prizeBtn.GetComponentInChildren<Text>().text = "已完成";
        }
        // Entries 65 and 77 are recognized by story.ids: one overrides the label, the other shows
        // the second background.
        if(story.ids == 65)
        {
            prizeBtn.GetComponentInChildren<Text>().text = "有缘再见";
        }
        if(story.ids == 77)
        {
            bg2.gameObject.SetActive(true);
        }
        prizeBtn.onClick.AddListener(() =>
        {
            GetPrize();
        });
        closeBtn.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });

        if (story.taskType == StoryTaskType.StoryTaskTypeBtns)
        {
            // The button string must split into at least four parts, one for each choice button.
            string[] btnsContent = UtilityFunc.StringToStringArray(story.button);
            selectBtn0.GetComponentInChildren<Text>().text = btnsContent[0];
            selectBtn1.GetComponentInChildren<Text>().text = btnsContent[1];
            selectBtn2.GetComponentInChildren<Text>().text = btnsContent[2];
            selectBtn3.GetComponentInChildren<Text>().text = btnsContent[3];

            selectBtn0.onClick.AddListener(() =>
            {
                GetPrizeByBtn(0);
            });
            selectBtn1.onClick.AddListener(() =>
            {
                GetPrizeByBtn(1);
            });
            selectBtn2.onClick.AddListener(() =>
            {
                GetPrizeByBtn(2);
            });
            selectBtn3.onClick.AddListener(() =>
            {
                GetPrizeByBtn(3);
            });

            // Choice entries hide the prize button, so their reward comes only through
            // GetPrizeByBtn.
            prizeBtn.gameObject.SetActive(false);
        }
        else
        {
            selectBtn0.gameObject.SetActive(false); ;
            selectBtn1.gameObject.SetActive(false);
            selectBtn2.gameObject.SetActive(false);
            selectBtn3.gameObject.SetActive(false);
        }
        // CanGetPrize changes friend state for entries 76 and 92, so opening a qualifying entry
        // already runs that change.
        if (CanGetPrize())
        {
            btnBg.sprite = Resources.Load<Sprite>("Images/Bg/bg_relative2");
        }

    }


    /// <summary>
    /// Advances the saved progress past this entry and saves it before showing the PrizeGet popup,
    /// then closes this popup.
    /// </summary>
    private void PrizeGetView()
    {
        PlayerPrefs.SetInt("playerStoryIndex", ids + 1);
        PlayerPrefs.Save();

        Transform content = GameObject.Find("View").transform;
        GameObject prefab = (GameObject)Resources.Load("Prefabs/PrizeGet");
        Transform instance = Instantiate(prefab.transform, content);
        PrizeGetOC prizeGet = instance.GetComponent<PrizeGetOC>();
        prizeGet.ids = ids;
        prizeGet.initView();
        Destroy(gameObject);
    }

    private void GetPrizeByBtn(int btnIndex)
    {
        // A saved index above ids means this entry has already been passed.
        if (PlayerPrefs.GetInt("playerStoryIndex") > ids)
        {
            UtilityFunc.ShowTipText("事件已过期！");
            return;
        }
        Story story = FileC.instance.jsonStoryArr[ids];
        // taskNeed holds the correct choice index as text; "2" accepts only the third button.
        int needBtnIndex = int.Parse(story.taskNeed);
        if (btnIndex == needBtnIndex)
        {
            PrizeGetView();
        }
        else
        {
            // A wrong pick shows the third reply and still advances progress, so the entry cannot
            // be tried again.
            string[] replyContent = UtilityFunc.StringToStringArray(story.replyContent);
            UtilityFunc.ShowTipText(UtilityFunc.StringTransform(replyContent[2]));
            PlayerPrefs.SetInt("playerStoryIndex", (ids + 1));
            PlayerPrefs.Save();

            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Returns true only when this entry is the current one and its requirement is met; task types
    /// that are not listed return false.
    /// </summary>
    private bool CanGetPrize()
    {
        bool result = false;
        //判断是否可以获得
        if (PlayerPrefs.GetInt("playerStoryIndex") == ids)
        {
            Story story = FileC.instance.jsonStoryArr[ids];
            string taskNeed = story.taskNeed;
            int taskNeedNum = story.taskNeedNum;
            switch (story.taskType)
            {
                case StoryTaskType.StoryTaskTypeGoods:
                    // The goods and many-roles types both need at least taskNeedNum of the goods
                    // whose id is taskNeed.
                    if (UtilityFunc.GoodsAmount(int.Parse(taskNeed)) >= taskNeedNum)
                    {
                        result = true;
                        if(ids == 76)
                        {
                            UtilityFunc.FriendStateChange(WORDS.ID_role_xiaobai,0);
                        }
                       
                    }
                    break;
                case StoryTaskType.StoryTaskTypeFriend:
                    if (UtilityFunc.FriendLevel(int.Parse(taskNeed)) > 0)
                    {
                        result = true;
                    }
                    break;
                case StoryTaskType.StoryTaskTypePref:
                    // Reads a PlayerPrefs key named by taskNeed; a missing key reads as 0 and
                    // fails the check.
                    if (PlayerPrefs.GetInt(taskNeed) > 0)
                    {
                        result = true;
                    }
                    break;
                case StoryTaskType.StoryTaskTypeFight:
                    if (UtilityFunc.PlaceLevel(int.Parse(taskNeed)) > 0)
                    {
                        result = true;
                        if(ids == 92)
                        {
                            UtilityFunc.FriendStateChange(WORDS.ID_role_xiaobai, 0);
                        }
                    }
                    break;
                case StoryTaskType.StoryTaskTypeManyRoles:
                    if (UtilityFunc.GoodsAmount(int.Parse(taskNeed)) >= story.taskNeedNum)
                    {
                        result = true;
                    }
                    break;
                // Movie tasks have no requirement.
                case StoryTaskType.StoryTaskTypeMovie:
                    result = true;
                    break;
                default:
                    break;
            }
        }

        return result;
    }

    private void GetPrize()
    {
        Story story = FileC.instance.jsonStoryArr[ids];
        // Movie entries skip the progress check and play the ending without advancing the saved
        // index.
        if (story.taskType == StoryTaskType.StoryTaskTypeMovie)
        {
            Ending();
            return;
        }
        if (PlayerPrefs.GetInt("playerStoryIndex") == ids)
        {
            if (CanGetPrize())
            {
                // Only goods tasks use up their requirement; the other types leave it in place.
                if (story.taskType == StoryTaskType.StoryTaskTypeGoods)
                {
                    string taskNeed = story.taskNeed;
                    int taskNeedNum = story.taskNeedNum;
                    UtilityFunc.ChangeGoods(int.Parse(taskNeed), -taskNeedNum);
                }
                PrizeGetView();
            }
            else
            {
                UtilityFunc.ShowTipText("要求还没达到哦~");
            }
        }
        else
        {
            UtilityFunc.ShowTipText("已完结");
        }
    }

    /// <summary>
    /// Adds the Movie prefab under "View" and leaves this popup open.
    /// </summary>
    private void Ending()
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/Movie");
        Instantiate(prefab.transform, GameObject.Find("View").transform);
    }
}
