/*
 * Keeps state across scene loads on one object reached through the static instance.
 * UpdatePlayerTeam rebuilds the 10-slot playerTeam from PlayerPrefs and from the friends
 * UtilityFunc lists as in the team.
 */
using System.Collections.Generic;
using UnityEngine;
/*
 * 跨场景保存的状态：天气、上阵队伍、战斗的敌人与来处
 */
public class UtilityC : MonoBehaviour
{
    public static UtilityC instance;

    public WeatherType weather;
    public int[] playerTeam;//10个位置：-1主角，0空，>0队友id
    public int[] enemyTeam;
    public int prePlace = -1;//>=0地点，-1章节，-2单挑
    public int preChapter = -1;
    public int preLevel = -1;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    // 按存档重排上阵队伍
    public void UpdatePlayerTeam()
    {
        playerTeam = new int[10];
        // Slots are 1-based: a saved value of 3 puts the protagonist marker -1 at index 2. A
        // stored or missing value of 0 gives index -1 and throws IndexOutOfRangeException.
        playerTeam[PlayerPrefs.GetInt("playerteampoint") - 1] = -1;
        List<DbFriend> friends = UtilityFunc.FriendsInTeam();
        if (friends != null)
        {
            foreach (DbFriend friend in friends)
            {
                playerTeam[friend.teamPoint - 1] = friend.ids;
            }
        }
    }
}
