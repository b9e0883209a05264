/// <summary>
/// Lists team-work kinds for hp, mp, attack and defend, numbered 0 to 3.
/// </summary>
public enum TeamWorkType { teamWorkTypeHp, teamWorkTypeMp, teamWorkTypeAttack, teamWorkTypeDefend } ;
