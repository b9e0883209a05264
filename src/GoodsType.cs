/// <summary>
/// Declares the enums that sort goods into categories and skills into kinds; both are plain int
/// enums numbered from 0 unless a value is given.
/// </summary>
public enum GoodsType { GoodsTypeEquip, GoodsTypeBook, GoodsTypeUtility, GoodsTypeNone } ;


public enum SkillType {SkillTypeOut,SkillTypeIn,SkillTypeHeart} ;


public enum SkillType2 { 
    SkillType2Hand, 
    SkillType2Fist, 
    SkillType2Leg,
    SkillType2Finger,
    SkillType2Sword,
    SkillType2Knife, 
    SkillType2QiangFa, 
    SkillType2AnQi,
    SkillType2DianXue,
    SkillType2YiRong,
    SkillType2QingGong,
    SkillType2BianFa,
    SkillType2Axe,
    SkillType2Stick,
    SkillType2Fan,

    /// <summary>
    /// The numbering jumps here: the entries above run from 0 to 14, and these four take 101 to
    /// 104.
    /// </summary>
    SkillType2Sun=101,
    SkillType2Moon,
    SkillType2SunAndMoon,
    SkillType2Heart

} ;
