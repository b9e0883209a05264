/*
 * 全局常量
 */
public static class GVar
{
    public const string NilKey = "null";

    /// <summary>
    /// Key strings with the "player" prefix. The team-slot key "playerteampoint" that UtilityC
    /// reads from PlayerPrefs is written as a literal there and has no constant here.
    /// </summary>
    public static class PlayerPrefJosn
    {
        public const string preplace = "playerpreplace";
        public const string storyIndex = "playerStoryIndex";
        public const string liuyanIndex = "playerliuyanIndex";
        public const string born = "playerborn";
        public const string menpai = "playermenpai";
        public const string level = "playerlevel";
        public const string group = "playergroup";
        public const string gold = "playergold";
        public const string honor = "playerhonor";
        public const string money = "playermoney";
    }
}
