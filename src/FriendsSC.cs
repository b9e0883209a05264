/*
 * Builds the friends screen. On Start it calls UtilityC.instance.UpdatePlayerTeam, then spawns a
 * FriendRect card for the player and for each team friend into the team view, placed by stand
 * point. The remaining friends go into a four-column grid inside the scroll rect, the stat texts
 * are filled, and the menu buttons are set to load other scenes. Each card's FRoleOC stores its
 * role id and stand point, and ReSortTeamFriendsView and ReSortRestFriendsView read these back to
 * place the cards again. Some friend cards also start a coroutine that shows a speech bubble after
 * a short random delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class FriendsSC : MonoBehaviour
{
    #region 组件
    /// <summary>
    /// Hidden at the end of InitView, after all cards and stats are set up.
    /// </summary>
    public Transform hitView;
    public Text friendNumText;
    public Text sexText;
    public Text avoidText;
    public Text wineText;
    public Text flowerText;

    public Button mapBtn;
    public Button JHBtn;
    public Button skillBtn;
    public Button infoBtn;
    public Button friendsBtn;
    public Button toHomeBtn;

    #endregion

    #region 数据
    /// <summary>
    /// Scene paths resolved with GameObject.Find each time they are needed, so the hierarchy must
    /// keep these names.
    /// </summary>
    string teamViewPath = "View/TeamView";
    string friendsRectPath = "View/FriendsSV/FriendsRect";
    /// <summary>
    /// Visible height of the friends scroll view; grid content taller than this is resized in
    /// AddRestFriends.
    /// </summary>
    float friendsSVH = 512f;
    #endregion
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("FriendsSC");
        // The team refresh runs before InitView, which reads the team and friend lists.
        UtilityWork();
        InitView();
        MenuBtnWork();
    }

    //各个功能的具体操作
    void UtilityWork()
    {
        UtilityC.instance.UpdatePlayerTeam();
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
        JHBtn.onClick.AddListener(() =>
        {
           
            SceneManager.LoadScene("JiangHu");
        });
        skillBtn.onClick.AddListener(() =>
        {
           
            SceneManager.LoadScene("Skill");
        });
        toHomeBtn.onClick.AddListener(() =>
        {
           
            SceneManager.LoadScene("Main");
        });

    }
    void InitView()
    {
        AddTeamFriends();
        AddRestFriends();
        ShowUtilityData();
        hitView.gameObject.SetActive(false);
    }
    //显示各种属性数据
    public void ShowUtilityData()
    {
        List<DbFriend> friendsList = UtilityFunc.FriendsAll();
        int friendNum = 0;
        // Starts from the player's own avoid, which is shown unchanged when the friend list is
        // null.
        int tmpAvoid = PlayerPrefs.GetInt("playeravoid");
        if (friendsList != null)
        {
            friendNum = friendsList.Count;
            for (int i = 0; i < friendsList.Count; i++)
            {
                int ids = friendsList[i].ids;
                // Each friend's avoid is read from the role table, indexed by the friend's role
                // id.
                tmpAvoid = tmpAvoid + FileC.instance.jsonRoleArr[ids].avoid;
            }
            // Integer average over friends plus the player: player 30 with friends of 12 and 18
            // gives 60 / 3 = 20.
            tmpAvoid = tmpAvoid / (friendNum + 1);//交友数越多身法越低

        }

        friendNumText.text = friendNum.ToString();
        avoidText.text = tmpAvoid.ToString();
        sexText.text = PlayerPrefs.GetInt("playerlove").ToString();
        wineText.text = UtilityFunc.GoodsAmount(WORDS.ID_wine).ToString();
        flowerText.text = UtilityFunc.GoodsAmount(WORDS.ID_flower).ToString();
    }
    Vector3 TeamPositionByPoint(int standPoint)
    {
        float containerW = 225f;
        float rectW = 75f;
        float rowSpace = 25f;
        float columnSpace = 22f;
        float rectCenterRowSpace = (containerW - rowSpace - rectW * 2) / 2f;//中间rect列队的间距
        float x = 0;
        float y = 0;
        int n = standPoint;

        // Points 1 to 5 use one column (12.5 + 112.5 + 37.5 = 162.5) and points 6 to 10 use the
        // inner one ((225 - 25 - 150) / 2 + 37.5 = 62.5).
        x = (n <= 5) ? (rowSpace / 2 + containerW / 2 + rectW / 2) : (rectCenterRowSpace + rectW / 2);
        int column = n <= 5 ? n : n - 5;
        // Integer division pairs the slots: column 1 is level 0, columns 2 and 3 are level 1, and
        // columns 4 and 5 are level 2, each level 97 apart.
        int floorNum = column / 2;//第几层
        y = floorNum * (rectW + columnSpace);
        // These points mirror their partner to the other side of the centre line, so 2 and 3 sit
        // at -97 and +97.
        if (standPoint == 4 || standPoint == 2 || standPoint == 7 || standPoint == 9)
        {
            y = -y;
        }
        // The axes are swapped on output, and the result is divided by 100 for world units. Point
        // 4 gives y = -194 and x = 162.5, which becomes (-1.94, 1.525, 0).
        return new Vector3(y / 100f, (x - 10) / 100f, 0f);
    }
    //计算其余关系列队座位
    Vector3 RestPositionByIndex(int index)
    {
        GameObject friendsRect = GameObject.Find(friendsRectPath);
        RectTransform rectTrans = friendsRect.GetComponent<RectTransform>();
        float containerW = rectTrans.rect.width;
        float rectW = containerW / 4f;

        float x = 0;
        float y = 0;
        int columnIndex = 0;
        int levelIndex = 0;
        columnIndex = index % 4;
        levelIndex = index / 4;
        // Column centres fall at -1.5, -0.5, 0.5 and 1.5 cell widths, and rows go downward from
        // half a cell below the top. With a width of 400 and index 5, this gives (-50, -150),
        // which becomes (-0.5, -1.5, 0).
        x = columnIndex * rectW - 1.5f * rectW;
        y = -levelIndex * rectW - 0.5f * rectW;
        return new Vector3(x / 100f, y / 100f, 0);
    }
    void AddTeamFriends()
    {
        Transform teamViewTrans = GameObject.Find(teamViewPath).transform;

        //将自己的信息入队，座位号为玩家设置的站位号
        InitRole(-1, teamViewTrans,
        TeamPositionByPoint(PlayerPrefs.GetInt("playerteampoint")),
                PlayerPrefs.GetInt("playerteampoint"));
        List<DbFriend> teamFriends = UtilityFunc.FriendsInTeam();
        // With no team friends, only the player card is shown.
        if (teamFriends == null)
        {
            return;
        }
        
        for (int i = 0; i < teamFriends.Count; i++)
        {
            DbFriend dbFriend = teamFriends[i];
            InitRole(dbFriend.ids, teamViewTrans,
                TeamPositionByPoint(dbFriend.teamPoint), dbFriend.teamPoint);
        }
    }
    void AddRestFriends()
    {
        //关系列队
        int[] restFriendIDs = UtilityFunc.FriendsNotInTeam();
        if (restFriendIDs == null)
        {
            return;
        }
        GameObject friendsRect = GameObject.Find(friendsRectPath);
        RectTransform rectTrans = friendsRect.GetComponent<RectTransform>();
        float containerW = rectTrans.rect.width;
        float rectW = containerW / 4f;
        // Row count rounds up: 10 friends make 2 full rows plus 1 partial row, so 3 rows.
        int columns = restFriendIDs.Length / 4;//每行4个
        int k = 0;
        k = (restFriendIDs.Length % 4 == 0) ? 0 : 1;
        float contentH = (columns + k) * rectW;
        // With a cell width of 100, 24 friends make 600 > 512, so the rect grows to 600 and shifts
        // by (512 - 600) / 2 = -44.
        if (contentH > friendsSVH) //需要更改高度
        {
            rectTrans.anchoredPosition = new Vector2(0f, (friendsSVH - contentH) / 2f);
            rectTrans.sizeDelta = new Vector2(containerW, contentH);
        }
        for (int i = 0; i < restFriendIDs.Length; i++)
        {
            int roleId = restFriendIDs[i];
            // Grid cards get stand point 0, and their slot comes from their index in the
            // not-in-team list.
            InitRole(roleId, friendsRect.transform,
                RestPositionByIndex(i), 0);
        }
    }
    /// <summary>
    /// 列队座位变了，根据列队新位置重新排布位置
    /// </summary>
    public void ReSortTeamFriendsView()
    {
        GameObject hallContainer = GameObject.Find(teamViewPath);
        // The player card is also a child here, so it is moved too, using its stored stand point.
        FRoleOC[] teamFriends = hallContainer.GetComponentsInChildren<FRoleOC>();
        if (teamFriends == null)
        {
            return;
        }
        for (int i = 0; i < teamFriends.Length; i++)
        {
            FRoleOC teamRole = teamFriends[i];
            teamRole.transform.SetPositionAndRotation(
                TeamPositionByPoint(teamRole.inTeamPoint),
                Quaternion.identity);
        }
    }
    public void ReSortRestFriendsView()
    {
        //右侧好友视图列队
        GameObject friendsRect = GameObject.Find(friendsRectPath);
        // Cards are placed by their order in this array, which follows hierarchy order, so a
        // card's grid slot follows its sibling position.
        FRoleOC[] restFriends = friendsRect.GetComponentsInChildren<FRoleOC>();
        if (restFriends == null)
        {
            return;
        }
        for (int i = 0; i < restFriends.Length; i++)
        {
            Transform tran = restFriends[i].transform;
            Debug.Log("child name:" + tran.name + " index:" + i);
            tran.SetPositionAndRotation(
                RestPositionByIndex(i), Quaternion.identity);
        }
    }
    void InitRole(int roleID, Transform parentTrans,
         Vector3 position, int teamPoint)
    {
        // Loads the prefab again on every call, and the card is placed at the given world position
        // under the given parent.
        GameObject prefab = Resources.Load<GameObject>("Prefabs/FriendRect");
        Transform trans = Instantiate(prefab.transform, position, Quaternion.identity,
           parentTrans);

        FRoleOC frOC = trans.GetComponent<FRoleOC>();
        frOC.ids = roleID;
        frOC.inTeamPoint = teamPoint;
        Transform portraitTran = trans.Find("Portrait");
        Image portrait = portraitTran.GetComponent<Image>();

        // The jail marker is only turned on here and never turned off for a reused id.
        if (UtilityFunc.FriendState(roleID) == WORDS.Friend_State_Injail)
        {
            //当前状态来自定义的状态，1是关押状态，关押的则显示关押
            frOC.jailImg.gameObject.SetActive(true);
        }
        Transform nameTran = trans.Find("Name");
        Text nameText = nameTran.GetComponent<Text>();
        // Friend cards load the role portrait and table name. The role matching ID_role_xiaobai
        // shows the name the player saved instead.
        if (roleID > 0)
        {
            portrait.sprite = Resources.Load("Images/Role/role" + roleID + "m",
                typeof(Sprite)) as Sprite;
            Role role = FileC.instance.jsonRoleArr[roleID];
            nameText.text = (role.ids != WORDS.ID_role_xiaobai) ? role.name :
                PlayerPrefs.GetString("playerxiaobainame");
        }
        else if (roleID == -1)
        {
            portrait.sprite = Resources.Load("Images/Born/born"
                + PlayerPrefs.GetInt("playerborn") + "sex"
                + PlayerPrefs.GetInt("playersex"),
                typeof(Sprite)) as Sprite;
            nameText.text = PlayerPrefs.GetString("playername");
        }
        SaySomething(position, roleID);
    }

    void SaySomething(Vector3 dialogPosition, int roleID)
    {
        if (roleID < 0)
        { //玩家本身不出对话
            return;
        }
        // The integer Range excludes its maximum and returns 1, 2 or 3, so about one card in three
        // gets a bubble.
        int rd = UnityEngine.Random.Range(1, 4);
        if (rd == 2)
        {
            StartCoroutine(AddDialog(dialogPosition, roleID));
        }
    }
    IEnumerator AddDialog(Vector3 position, int roleID)
    {


        // Waits 0.5 to 2 seconds, so bubbles appear out of step.
        float randomTime = UnityEngine.Random.Range(0.5f, 2f);
        yield return new WaitForSeconds(randomTime);
        GameObject prefab = Resources.Load<GameObject>("Prefabs/RoleSaying");
        // The bubble is parented to "View" at the card's world position, not under the card.
        Transform trans = Instantiate(prefab.transform, position, Quaternion.identity,
          GameObject.Find("View").transform);
        RoleSayingOC rsoc = trans.GetComponent<RoleSayingOC>();
        rsoc.InitView(roleID);
    }
}
