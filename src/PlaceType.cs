/// <summary>
/// Declares the enums for place, price, point-goods, story-reply, skill-fight, added-state and
/// story-task kinds; most number from 0, while price and point-goods use negative values.
/// </summary>
public enum PlaceType {PlaceTypeComplex, PlaceTypeMap, PlaceTypeFight,PlaceTypeMenpai,PlaceTypeStore,PlaceTypeNPC,PlaceTypeNPCMap };

/// <summary>
/// PriceTypeMoney is -1 and PriceTypeGold is -2, the same numbers as PointGoodsMoney and
/// PointGoodsGold below.
/// </summary>
public enum PriceType{PriceTypeMoney=-1, PriceTypeGold=-2};

/// <summary>
/// PointGoodsWXD is 0, so it is also this enum's default value.
/// </summary>
public enum PointGoodsType {PointGoodsGold = -2,PointGoodsMoney=-1,PointGoodsWXD=0};

public enum StoryReplyType { StoryReplyTypeRole, StoryReplyTypeGif, StoryReplyTypeWord ,StoryReplyTypeGoods};


/// <summary>
/// Values 0 to 5 are implicit; the explicit 6 to 10 continue the same run without gaps.
/// </summary>
public enum SkillFightType { SkillFTAttack, SkillFTDrug, SkillFTReduceDefend, SkillFTAddDefend, SkillFTAddHP, SkillFTSleep, SkillFTShield = 6,SkillAddMp=7,SkillAddAttack=8, SkillReduceAttack=9,SkillSpecial=10}

public enum AddStateType { AddStateTypeSleep, AddStateTypeDrug, AddStateTypeAddDefend, AddStateTypeAddAttack, AddStateTypeReduceDefend, AddStateTypeReduceAttack ,AddStateTypeShield,AddStateTypeSpecial1}

public enum StoryTaskType
{
    StoryTaskTypePlace, StoryTaskTypeFight, StoryTaskTypeFriend, StoryTaskTypeBtns, StoryTaskTypePref,
    StoryTaskTypeRole, StoryTaskTypeGoods, StoryTaskTypeManyRoles, StoryTaskTypeInputPlayerPref, StoryTaskTypeMovie
    ,StoryTaskTypeAllMap, StoryTaskTypeStoryEnd
}
