/*
 * Runs the main hub screen. On start it rolls a random weather into the shared UtilityC singleton
 * and fills the player's name, portrait and weather icon from PlayerPrefs keys and Resources
 * paths. It then wires the menu buttons either to scene loads or to opening overlay prefabs under
 * the "View" object. On the first launch only, it grants the starting goods of the chosen birth
 * entry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class MainC : MonoBehaviour {

    public Text roleNameText;
    public Image roleImg;
    public Image weatherImg;
    public Image bgImage;

    public Button weatherBtn;
    public Button mapBtn;
    public Button JHBtn;
    public Button skillBtn;
    public Button infoBtn;
    public Button friendsBtn;
    public Button goodsBtn;
    public Button storyBtn;
    public Button configBtn;
    public Button roleBookBtn;

	void Start () {
        Debug.Log("MainC");

        Init();
        UtilityWork();

        FirstLauch();
    }

    void FirstLauch()
    {
        // GetInt returns 0 for a missing key, so a fresh install enters this branch; the flag is
        // set only after the grant, and Save writes it to disk at once.
        if(PlayerPrefs.GetInt("everlaunch") == 0)
        {
            int bornIndex = PlayerPrefs.GetInt("playerborn");
            // The stored birth choice indexes the loaded birth array directly, so an index outside
            // the array throws here.
            Born born = FileC.instance.jsonBornArr[bornIndex];
            UtilityFunc.ChangeGoods(born.goods, born.goodsNum);
            UtilityFunc.ShowGoodsGet(born.goods, born.goodsNum);

            PlayerPrefs.SetInt("everlaunch", 1);
            PlayerPrefs.Save();
        }
    }

    void Init()
    {
        // The integer overload of Random.Range excludes its upper bound, giving 0 to 4. The
        // weather is rolled again every time this scene starts.
        UtilityC.instance.weather = (WeatherType)Random.Range(0, 5);
        roleNameText.text = PlayerPrefs.GetString("playername");

        // The portrait path joins the birth and sex choices, for example birth 2 and sex 1 give
        // "Images/Born/born2sex1".
        roleImg.sprite = Resources.Load("Images/Born/born" + PlayerPrefs.GetInt("playerborn") + "sex" + PlayerPrefs.GetInt("playersex"), typeof(Sprite)) as Sprite;
        int weatherD = (int)(UtilityC.instance.weather);
        // The icon path follows the weather's numeric value, for example 3 gives
        // "Images/Utility/weather3m".
        weatherImg.sprite = Resources.Load("Images/Utility/weather" + weatherD.ToString() + "m", typeof(Sprite)) as Sprite;

        // The lambda reads the singleton's weather when clicked, so it shows any later change, not
        // the value rolled above.
        weatherBtn.onClick.AddListener(()=>{
            showWeather(UtilityC.instance.weather);
        });

        // A story index above 34 switches the background sprite.
        if (PlayerPrefs.GetInt("playerStoryIndex") > 34)
        {
            bgImage.sprite = Resources.Load<Sprite>("Images/Bg/bg_yes3");
        }
    }

    void showWeather(WeatherType type)
    {
        string weathername = string.Empty;
        switch (type)
        {
            case WeatherType.WeatherTypeCloud:
                weathername = "多云";
                break;
            case WeatherType.WeatherTypeRain:
                weathername = "细雨绵绵";
                break;
            case WeatherType.WeatherTypeSnow:
                weathername = "下雪啦~";
                break;
            case WeatherType.WeatherTypeSun:
                weathername = "阳光明媚";
                break;
            case WeatherType.WeatherTypeWind:
                weathername = "起风啦~";
                break;
        }

        UtilityFunc.ShowTipText(weathername);
    }

    /// <summary>
    /// LoadScene by name only works for scenes added to the build settings.
    /// </summary>
    void UtilityWork()
    {
        infoBtn.onClick.AddListener(() => {
            SceneManager.LoadScene("Info");
        });

        mapBtn.onClick.AddListener(()=>{
            SceneManager.LoadScene("Map");
        });

        JHBtn.onClick.AddListener(()=>{
            SceneManager.LoadScene("JiangHu");
        });

        skillBtn.onClick.AddListener(()=>{
            SceneManager.LoadScene("Skill");
        });

        friendsBtn.onClick.AddListener(()=>{
            SceneManager.LoadScene("Friends");
        });

        goodsBtn.onClick.AddListener(showGoods);

        storyBtn.onClick.AddListener(ShowStory);

        configBtn.onClick.AddListener(ShowConfig);

        roleBookBtn.onClick.AddListener(ShowRoleBook);
    }

    void ShowRoleBook()
    {
        // Each click instantiates a new copy of the prefab. GameObject.Find searches only active
        // objects, so an inactive or missing "View" object makes the call on transform throw.
        // ShowConfig, ShowStory and showGoods follow the same pattern.
        GameObject roleBookView = Resources.Load("Prefabs/RoleBook") as GameObject;
        Transform parent = GameObject.Find("View").transform;
        Instantiate(roleBookView.transform, parent);
    }

    void Test()
    {
        PlayerPrefs.SetInt("playerlevel", 500);
        UtilityFunc.ChangeGoods(32, 1);
        UtilityFunc.ChangeGoods(82, 2);
        UtilityFunc.ChangeGoods(82, 2);
        UtilityFunc.ChangeGoods(43, 1);
        UtilityFunc.ChangeGoods(114, 1);

        if(PlayerPrefs.GetInt("playerlove") < 10000)
        {
            PlayerPrefs.SetInt("playerlove", 10000);
        }

        if (PlayerPrefs.GetInt("playermoney") < 10000)
        {
            PlayerPrefs.SetInt("playermoney", 10000);
        }

        if (PlayerPrefs.GetInt("playergold") < 10000)
        {
            PlayerPrefs.SetInt("playergold", 10000);
        }
    }

    void ShowConfig()
    {
        Transform canvas = GameObject.Find("View").transform;
        GameObject configView = Resources.Load("Prefabs/Config") as GameObject;
        Instantiate(configView.transform, canvas);
    }

    void ShowStory()
    {
        Transform canvas = GameObject.Find("View").transform;
        GameObject storyBookView = Resources.Load("Prefabs/StoryBook") as GameObject;
        Instantiate(storyBookView.transform, canvas);
    }

    void addGoods()
    {
        Debug.Log("开始增加");
        DbAccess dbaccess = new DbAccess(UtilityFunc.DbPathName(PlayerPrefs.GetInt("playerfileindex")));
        string[] strs = { "10", "20", "3", "4", "5", "6" };
        dbaccess.InsertInto("goods", strs);
        dbaccess.CloseSqlConnection();
    }

    void showGoods()
    {
        Transform canvas = GameObject.Find("View").transform;
        GameObject goodsView = Resources.Load("Prefabs/BagView") as GameObject;
        Instantiate(goodsView.transform, canvas);
    }

    void goFighting()
	{
		UtilityC.instance.enemyTeam = new int[]{1,2,3,7};
        Debug.Log("load fighting");
        SceneManager.LoadScene("Fighting");
	}

    void ls()
    {
        showWeather(UtilityC.instance.weather);
    }
}
