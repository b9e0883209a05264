/*
 * Runs the boot scene's start-up as chained coroutines. The database step runs first and is given
 * 0.1 seconds, then a loading prefab is shown. After 2.3 more seconds the next view is chosen: the
 * role-setup prefab on first launch, an error tip if any FileC data array is null, and otherwise
 * the Main scene. PlayerPrefs keys carry state between runs: dbcreate marks the tables as made,
 * versionKey the data version they match, and firstlaunch picks the first-launch path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class PreloadSC : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("PreloadSC");
        StartCoroutine(WaitForInit());
    }

    private void Test()
    {
    }

    IEnumerator WaitForInit()
    {
        TestDb();
        // TestDb has already returned, so this wait only delays InitGame, started as its own
        // coroutine, by 0.1 seconds.
        yield return new WaitForSeconds(0.1f); //等待数据库操作
        StartCoroutine(InitGame());
    }

    IEnumerator InitGame()
    {
        LoadingView();//加载友情提示windows
        UtilityWork();
        // The 2.3 second pause keeps the loading prefab on screen before LaunchMainView runs.
        yield return new WaitForSeconds(2.3f);
        LaunchMainView();
    }

    private void LoadingView(){
        Debug.Log("load111");
        // The prefab must exist at this path under a Resources folder, since Resources.Load
        // returns null when no asset is found.
        GameObject tipPrefab = (GameObject)Resources.Load("Prefabs/Loading");
        Instantiate(tipPrefab.transform, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity, GameObject.Find("Canvas").transform);
    }

    private void UtilityWork()
    {
        Debug.Log("load222");
    }

    private void LaunchMainView()
    {
        Debug.Log("load333");
        // GetInt returns 0 for a missing key, so a fresh install takes this branch, and it keeps
        // doing so on each launch until firstlaunch is stored as non-zero.
        if (PlayerPrefs.GetInt("firstlaunch") == 0)
        {
            Debug.Log("load444");
            FirstLaunchUtility();
            GameObject rolePrefab = (GameObject)Resources.Load("Prefabs/RoleSet");
            Instantiate(rolePrefab.transform, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity, GameObject.Find("Canvas").transform);
        }
        else
        {
            Debug.Log("load1555");
            // All eight arrays must be non-null before Main loads, and a single null shows the tip
            // and leaves this scene open.
            if (FileC.instance.jsonBornArr == null || FileC.instance.jsonGoodsArr == null || FileC.instance.jsonMenpaiArr == null
                || FileC.instance.jsonPlaceArr == null || FileC.instance.jsonRoleArr == null || FileC.instance.jsonSkillArr == null
                || FileC.instance.jsonStoryArr == null || FileC.instance.jsonTeamArr == null)
            {
                UtilityFunc.ShowTip("文件加载错误", "请重启APP，若不行请咨询小林", GameObject.Find("Canvas").transform);

            }
            else
            {
                SceneManager.LoadScene("Main", LoadSceneMode.Single);
            }

        }
        Debug.Log("newGoldSave:" + PlayerPrefs.GetInt("playergold"));
    }
    //首次用户做的操作
    private void FirstLaunchUtility()
    {
        UtilityFunc.SetBoolValueOfPref("bgMusicOn", true);
        UtilityFunc.SetBoolValueOfPref("gameMusicOn", true);
        UtilityFunc.SetBoolValueOfPref("roleSoundOn", true);
        
    }

    //初次检查 数据库
    private void TestDb()
    {
        // A missing dbcreate key reads as 0, so the tables are created once, and after the flag is
        // saved later launches go to the version check instead.
        if (PlayerPrefs.GetInt("dbcreate") == 0)
        {
            Debug.Log("new xx");
            // The file name comes from the playerfileindex key, which reads as 0 when unset.
            DbAccess db = new DbAccess(UtilityFunc.DbPathName(PlayerPrefs.GetInt("playerfileindex")));
            db.CreateTable("goods", new string[] { "ids", "num", "type" , "type2","type3","star" },
                new string[] { "INTEGER", "INTEGER", "INTEGER", "INTEGER", "INTEGER", "INTEGER" });
            db.CreateTable("skill", new string[] { "ids", "level", "type", "type2", "star", "use"},
               new string[] { "INTEGER", "INTEGER", "INTEGER", "INTEGER", "INTEGER" , "INTEGER" });
            db.CreateTable("friend", new string[] { "ids", "level", "teamPoint", "state" },
               new string[] { "INTEGER", "INTEGER", "INTEGER", "INTEGER" });
            db.CreateTable("place", new string[] { "ids", "level" },
               new string[] { "INTEGER", "INTEGER" });
            db.CreateTable("team", new string[] { "ids", "level","use" },
               new string[] { "INTEGER", "INTEGER", "INTEGER" });
            db.CreateTable("fight", new string[] { "ids", "gentle", "lose", "win" },
               new string[] { "INTEGER", "INTEGER", "INTEGER" , "INTEGER" });
            db.CloseSqlConnection();
            Debug.Log("new bd ok");

            PlayerPrefs.SetInt("dbcreate",1);
            // A fresh database already has the fight table, so versionKey is set straight to
            // PRE_VERSION and NewVersionDbDoing finds nothing to add on the next launch.
            PlayerPrefs.SetInt("versionKey", WORDS.PRE_VERSION);
            PlayerPrefs.Save();
        }
        else
        {
            NewVersionDbDoing();

        }
    }

    //版本4做的数据库变动
    private void NewVersionDbDoing()
    {
        // This runs only when the stored versionKey is below PRE_VERSION. For example, a stored 3
        // with PRE_VERSION 4 adds the fight table once and stores 4, and the next launch logs that
        // there is no new version.
        if(WORDS.PRE_VERSION > PlayerPrefs.GetInt("versionKey"))
        {
            // This path comes from PreDbPathName, not the playerfileindex-based name used when the
            // tables were first created.
            DbAccess db = new DbAccess(UtilityFunc.PreDbPathName());
            db.CreateTable("fight", new string[] { "ids", "gentle", "lose", "win" },
               new string[] { "INTEGER", "INTEGER", "INTEGER", "INTEGER" });
            db.CloseSqlConnection();
            PlayerPrefs.SetInt("versionKey", WORDS.PRE_VERSION);
            PlayerPrefs.Save();
            Debug.Log("addNew");
        }else
        {
            Debug.Log("not new version");
        }
    }

}
