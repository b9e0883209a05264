/*
 * Runs the new-character screen. On Start it finds its controls by object name, fills the
 * birthplace dropdown from FileC.instance.jsonBornArr and wires the dropdown and the sex and start
 * buttons. Choosing a place or a sex updates the portrait, the description and PlayerPrefs at
 * once. Starting checks the name, then saves the name, sex, birthplace and that place's stats to
 * PlayerPrefs. It then covers the canvas in black and shows the place's intro text one line at a
 * time, and afterwards either loads the Main scene or removes the overlay and this object,
 * depending on the saved "playerfileindex".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RoleSetOC : MonoBehaviour
{
    private Image portraitImage;
    private Text desText;
    private InputField nameInput;
    /// <summary>
    /// 0 is male and 1 is female; the value becomes part of the portrait path and picks maleText or
    /// femaleText for the intro.
    /// </summary>
    private int sex = 0;
    private GameObject maleCheck;
    private GameObject femaleCheck;
    /// <summary>
    /// Index into jsonBornArr; it matches the dropdown index because the options are added in array
    /// order.
    /// </summary>
    private int playerBornPlace = 0;
    // Use this for initialization
    void Start()
    {
        ViewInit();
    }

    
    private void ViewInit()
    {
        portraitImage = GameObject.Find("Portrait").GetComponent<Image>();
        nameInput = GameObject.Find("NameInput").GetComponent<InputField>();
        desText = GameObject.Find("DesText").GetComponent<Text>();
        Dropdown placeDropdown = GameObject.Find("PlaceList").GetComponent<Dropdown>();

        Button maleBtn = GameObject.Find("MaleBtn").GetComponent<Button>();
        Button femaleBtn = GameObject.Find("FemaleBtn").GetComponent<Button>();
        Button startBtn = GameObject.Find("StartBtn").GetComponent<Button>();

        // GameObject.Find only finds active objects, so both marks are fetched before one is
        // switched off; the screen opens with male selected, matching sex = 0.
        maleCheck = GameObject.Find("MaleCheck").gameObject;
        femaleCheck = GameObject.Find("FemaleCheck").gameObject;
        femaleCheck.SetActive(false);
        maleCheck.SetActive(true);

        // Option i is jsonBornArr[i].name, so the index the dropdown passes to ChoosePlace can
        // index the same array directly.
        List<string> placeNameArr = new List<string>();
        for (int i = 0; i < FileC.instance.jsonBornArr.Length; i++)
        {
            placeNameArr.Add(FileC.instance.jsonBornArr[i].name);
        }
        placeDropdown.ClearOptions();
        placeDropdown.AddOptions(placeNameArr);

        placeDropdown.onValueChanged.AddListener((index) =>
        {
            ChoosePlace(index);
        });

        maleBtn.onClick.AddListener(IsMale);
        femaleBtn.onClick.AddListener(IsFemale);
        startBtn.onClick.AddListener(StartGame);

        // The dropdown starts on entry 0 and fires no change event for it, so the first
        // description is filled here.
        desText.text = FileC.instance.jsonBornArr[0].des;
    }
    /// <summary>
    /// 选择地点
    /// </summary>
    /// <param name="chooseIndex"></param>
    private void ChoosePlace(int chooseIndex)
    {
        PlayerPrefs.SetInt("playerborn", chooseIndex);
        playerBornPlace = chooseIndex;
        // Place 2 with sex 1, for example, loads the sprite at "Images/born/born2sex1"; the sex
        // buttons and RoleState.InitView for the player build the same path.
        portraitImage.sprite = Resources.Load("Images/born/born" + chooseIndex + "sex" + sex, typeof(Sprite)) as Sprite;
        desText.text = FileC.instance.jsonBornArr[chooseIndex].des;
    }
    /// <summary>
    /// 设置性别男
    /// </summary>
    private void IsMale()
    {
        sex = 0;
        PlayerPrefs.SetInt("playersex", 0);
        PlayerPrefs.SetInt("playerbodyType", 0);
        maleCheck.SetActive(true);
        femaleCheck.SetActive(false);
        // The portrait follows the dropdown's choice.
        portraitImage.sprite = Resources.Load("Images/born/born" + playerBornPlace + "sex" + sex, typeof(Sprite)) as Sprite;
    }

    private void IsFemale()
    {
        sex = 1;
        PlayerPrefs.SetInt("playersex", 1);
        PlayerPrefs.SetInt("playerbodyType", 1);
        maleCheck.SetActive(false);
        femaleCheck.SetActive(true);
        portraitImage.sprite = Resources.Load("Images/born/born" + playerBornPlace + "sex" + sex, typeof(Sprite)) as Sprite;
    }
    /// <summary>
    /// 设置角色数据
    /// </summary>
    private void StartGame()
    {
        // A name longer than 8 characters, or an empty one, only shows a tip and nothing is saved.
        if (nameInput.text.Length > 8)
        {
            UtilityFunc.ShowTip("名字太长", "请输入少于8个字", gameObject.transform);
            return;
        }

        if(nameInput.text.Length == 0)
        {
            UtilityFunc.ShowTip("请输入名字", "请留下大侠的名字", gameObject.transform);
            return;
        }
        PlayerPrefs.SetString("playername", nameInput.text);
        // Team point and previous place are set to 1 and 0 for every new character.
        PlayerPrefs.SetInt("playerteampoint", 1);
        PlayerPrefs.SetInt("playerpreplace", 0);
        // The shown choices are saved even when left at their defaults, so no earlier value stays.
        PlayerPrefs.SetInt("playerborn", playerBornPlace);
        PlayerPrefs.SetInt("playersex", sex);
        PlayerPrefs.SetInt("playerbodyType", sex);
        BodyDataSetting(playerBornPlace);
        PlayerPrefs.Save();

        // The first-launch flag only moves from 0 to 1 here.
        if (PlayerPrefs.GetInt("firstlaunch") == 0)
        {
            PlayerPrefs.SetInt("firstlaunch", 1);
        }
        // Dialog reads the "playerborn" and "playersex" saved above.
        Dialog();
    }
    /// <summary>
    /// 属性设置
    /// </summary>
    /// <param name="bornPlace"></param>
    private void BodyDataSetting(int bornPlace)
    {
        // bornPlace must be a valid jsonBornArr index; the dropdown only offers those.
        Born buddingBorn = FileC.instance.jsonBornArr[bornPlace];
        
        PlayerPrefs.SetInt("playerhp", buddingBorn.hp);
        PlayerPrefs.SetInt("playermp", buddingBorn.mp);

        // The place's body value goes through UtilityFunc.AddBodyExp rather than being written to
        // a key directly.
        UtilityFunc.AddBodyExp(buddingBorn.body);
        PlayerPrefs.SetInt("playerattack", buddingBorn.attack);
        PlayerPrefs.SetInt("playerdefend", buddingBorn.defend);
    }

    private void Dialog()
    {
        GameObject BG = (GameObject)Resources.Load("Prefabs/FullScreenBg");
        // The full-screen background is parented to the object named "Canvas" and made opaque
        // black; every line of text and the final step hang off it.
        Transform bg = Instantiate(BG.transform, new Vector3(0,0,0), Quaternion.identity, GameObject.Find("Canvas").transform);
        Image bgImg = bg.GetComponent<Image>();
        Color color = Color.black;
        color.a = 1.0f;
        bgImg.color = color;
        int bornIndex = PlayerPrefs.GetInt("playerborn");
        int sexIndex = PlayerPrefs.GetInt("playersex");
        string dialofText = sexIndex == 0 ? FileC.instance.jsonBornArr[bornIndex].maleText : FileC.instance.jsonBornArr[bornIndex].femaleText;
        string[] textArray = UtilityFunc.StringToStringArray(dialofText);
        // The loop runs one step past the last line so all coroutines start in the same frame with
        // staggered delays: with 3 lines they appear at 0, 1.2 and 2.4 seconds, and overDoing runs
        // at 3 × 1.2 + 1.0 = 4.6 seconds.
        for (int i = 0; i <= textArray.Length; i++)
        {
            if (i != textArray.Length)
            {
                StartCoroutine(showDialog(i * 1.2f, textArray[i], bg));
            }
            else
            {
                StartCoroutine(overDoing(textArray.Length * 1.2f + 1.0f, bg));
            }           
        }
    }

    private IEnumerator showDialog(float waitTime, string showText, Transform inView)
    {
        yield return new WaitForSeconds(waitTime);
        GameObject textPrefab = (GameObject)Resources.Load("Prefabs/ShowUpText");
        // Each line is a new ShowUpText instance under the background, so earlier lines stay on
        // screen.
        Transform text = Instantiate(textPrefab.transform, new Vector3(0, 0, 0), Quaternion.identity, inView);
        Text t = text.gameObject.GetComponent<Text>();

        t.text = showText;
    }

    IEnumerator overDoing(float waitTime, Transform view)
    {
        yield return new WaitForSeconds(waitTime);
        // With "playerfileindex" 0 the Main scene replaces this one; otherwise the scene stays and
        // only the black overlay and this controller are destroyed.
        if (PlayerPrefs.GetInt("playerfileindex") == 0)
        {
            SceneManager.LoadScene("Main", LoadSceneMode.Single);
        }
        else
        {
            Destroy(view.gameObject);
            Destroy(gameObject);
        }       
    }
}
