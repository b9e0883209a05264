/*
 * 数据库中的一行
 */
public class DbGoods
{
    public int ids;
    public int num;
    public int type;
    public int type2;
    public int type3;
    public int star;
}
public class DbSkill
{
    public int ids;
    public int level;
    public int type;
    public int type2;
    public int star;
}
public class DbFriend
{
    public int ids;
    public int level;
    /// <summary>
    /// UtilityC.UpdatePlayerTeam uses teamPoint minus one as an index into a 10-slot array, so a
    /// friend in the team needs a value from 1 to 10.
    /// </summary>
    public int teamPoint;
    public int state;
}
public class DbPlace
{
    public int ids;
    public int level;
}
public class DbFight
{
    public int ids;
    public int gentle;
    public int lose;
    public int win;
}
