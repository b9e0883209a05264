/// <summary>
/// Lists role kinds; RoleTyePlayer comes first, so it is 0 and the default.
/// </summary>
public enum RoleType {RoleTyePlayer, RoleTyeEnemy, RoleTyeFriend, ZHU} ;
