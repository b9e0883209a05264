/*
 * Shows the group of up to seven story entries that contains the player's saved
 * "playerStoryIndex", filling only the entries reached so far, and sets a heading chosen by that
 * index. Clicking an entry opens a StoryDetail popup for its story id.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryBookOC : MonoBehaviour
{
    public Button closeBtn;
    public Text headText;

    // Use this for initialization
    void Start()
    {
        InitView();
        UtilityWork();
    }

    private void UtilityWork()
    {
        closeBtn.onClick.AddListener(() =>
        {

            Destroy(gameObject);

        });
    }

    private void InitView()
    {
        int nowID = PlayerPrefs.GetInt("playerStoryIndex");

        // With saved index 9, 9 % 7 = 2, so buttons Btn1 to Btn3 are filled with story ids 7, 8
        // and 9.
        for (int i = 0; i < 0 + nowID % 7 + 1; i++)
        {
            int storyID = nowID - (nowID % 7) + i;
            Transform child = gameObject.transform.Find("Btn" + (i + 1));
            // The child is renamed to its story id so that the click handler can read the id back
            // with int.Parse.
            child.name = "" + storyID;
            Text btnIndexChineseText = child.Find("Index").GetComponent<Text>();
            Debug.Log("storyID:" + storyID);
            // The number shown is the story's ids plus one, passed through NumToChinese.
            btnIndexChineseText.text = UtilityFunc.NumToChinese(FileC.instance.jsonStoryArr[storyID].ids + 1);
            Text btnTitleText = child.Find("Title").GetComponent<Text>();
            btnTitleText.text = FileC.instance.jsonStoryArr[storyID].name;

            Button btn = child.GetComponent<Button>();
            btn.onClick.AddListener(() =>
            {
                Debug.Log("show book detail");
                ShowStoryDetail(int.Parse(btn.name));
            });
            
        }
        // The heading falls into three bands of the index: up to 34, 35 to 55, and 56 or above.
        if(nowID <= 34)
        {
            headText.text = "年少轻狂";
        }else if(nowID > 34 && nowID < 56)
        {
            headText.text = "江湖风云";
        }else if(nowID >= 56)
        {
            headText.text = "所谓侠客";
        }
    }

    private void ShowStoryDetail(int storyIndex)
    {
        Transform content = GameObject.Find("View").transform;
        GameObject prefab = (GameObject)Resources.Load("Prefabs/StoryDetail");
        Transform instance = Instantiate(prefab.transform, content);
        StoryDetailOC storyDetail = instance.GetComponent<StoryDetailOC>();
        storyDetail.ids = storyIndex;
        storyDetail.InitView();
    }

  
}
