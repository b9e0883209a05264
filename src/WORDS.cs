/// <summary>
/// Holds game-wide constants in one static class: fixed ids and caps, money amounts, key strings
/// for settings and saved player fields, resource paths for prefabs, images and sounds, scene
/// names, data file names, and database table and column names. Every member is const, so each
/// value is compiled into the code that uses it, and a change takes effect only where that code is
/// rebuilt. Several groups share literal text, such as the column name "level" for skills, friends,
/// places and teams, so many strings are unique only within their own group or table.
/// </summary>
public class WORDS {
    /// <summary>
    /// Fixed goods ids, 51 and 52, so code can refer to these two items by name instead of by
    /// number.
    /// </summary>
    public const int ID_flower = 51;
    public const int ID_wine = 52;

    /// <summary>
    /// Caps and counts kept as plain ints; Top_story_ids and Top_role_ids share the value 94 but
    /// are separate constants, so changing one leaves the other as it is.
    /// </summary>
    public const int Top_skill_level = 9;
    public const int Top_friend_level = 50;
    public const int Top_role_level = 500;
    public const int Top_body_level = 13;
    public const int Top_story_ids = 94;
    public const int Top_Chapter_ids = 15;
    public const int Top_role_ids = 94;
    /// <summary>
    /// PRE_VERSION holds the number 2, while VERSION_KEY is only a key name string, not a version
    /// number.
    /// </summary>
    public const int PRE_VERSION = 2;
    public const string VERSION_KEY = "versionKey";

    /// <summary>
    /// Money and point amounts as whole numbers; Leave_menpai_Gold (200) and Leave_menpai_Honor
    /// (10000) are two separate amounts, not one value in two units.
    /// </summary>
    public const int Equip_perStar_price = 70;
    public const int SaoDang_Money = 100;
    public const int Exp_get_per_level = 6;
    public const int Friend_upSkill_Levels = 5;
    public const int Leave_menpai_Gold = 200;
    public const int Leave_menpai_Honor = 10000;

    /// <summary>
    /// Booleans encoded as integers: 1 means true and 0 means false.
    /// </summary>
    public const int Pref_Bool_True = 1;
    public const int Pref_Bool_False = 0;

    /// <summary>
    /// Fixed ids of particular skills, so a single skill can be singled out by name; each constant
    /// holds one number and nothing ties it to the loaded data.
    /// </summary>
    public const int ID_skill_wushuangjue = 29;
    public const int ID_skill_ranxinjue = 33;
    public const int ID_skill_duoqingjianfa = 20;
    public const int ID_skill_hulongzhenqi = 37;
    public const int ID_skill_wanfaguizong = 38;
    public const int ID_skill_pokongzhang = 39;

    /// <summary>
    /// Fixed place ids, each a single number such as 161 for the ice box place.
    /// </summary>
    public const int ID_place_icebox = 161;
    public const int ID_place_huangcheng = 133;
    public const int ID_place_hulongjiuwei = 199;
    public const int ID_place_taohuadu = 201;


    /// <summary>
    /// Fixed role ids; ID_role_dugushuai2 is a second id, 95, separate from ID_role_dugushuai at
    /// 28.
    /// </summary>
    public const int ID_role_huayixue = 77;
    public const int ID_role_xueshulaozu = 79;
    public const int ID_role_huangdi = 87;
    public const int ID_role_ergou = 2;
    public const int ID_role_xiaobai = 5;
    public const int ID_role_dugushuai = 28;
    public const int ID_role_dugushuai2 = 95;

    public const int ID_goods_wushuangdao = 93;

    /// <summary>
    /// Named friend state numbers, 1 and 10; any other number carries no name in this class.
    /// </summary>
    public const int Friend_State_Injail = 1;
    public const int Friend_State_Great = 10;

    public const int Love_add_ByFriend = 100;

    /// <summary>
    /// Setting key names whose text differs from the constant names in case and spelling, for
    /// example Fight_saying_open holds "fightsayingopen".
    /// </summary>
    public const string Config_GameMusic_ON = "gameMusicOn";
    public const string Config_BgMusic_ON = "bgMusicOn";
    public const string Config_RoleSound_ON = "roleSoundOn";
    public const string Fight_saying_open = "fightsayingopen";
    
    

    

    /// <summary>
    /// Reference screen size of 768 by 1024, a 3:4 ratio taller than wide; a screen 1536 wide is
    /// twice standardWidth, a factor of 2.0.
    /// </summary>
    public const float standardWidth = 768.0f;
    public const float standarHeight = 1024.0f;

    /// <summary>
    /// Kept as a fraction, so 0.1f means ten percent: a value of 200 grows by 20 to 220.
    /// </summary>
    public const float weaponSameAddPercent = 0.1f;//武器类型相同 武功之属性 增加百分比



    public const string LoginNum = "LoginNum";

    /// <summary>
    /// The four-letter text "null", not a C# null reference, so matching a table cell against it is
    /// a string comparison.
    /// </summary>
    public const string TableDataNull = "null";

    /// <summary>
    /// Key names for saved player fields; most are "player" plus the field name, but player_bodyExp
    /// holds "playerbodyValue" and player_xindong holds "xindong", so the constant name does not
    /// always predict the key.
    /// </summary>
    public const string player_born = "playerborn";

    public const string player_name = "playername";
    public const string player_level = "playerlevel";
    public const string player_exp = "playerexp";
    public const string player_sex = "playersex";
    public const string player_group = "playergroup";

    public const string player_hp = "playerhp";
    public const string player_mp = "playermp";
    public const string player_attack = "playerattack";
    public const string player_defend = "playerdefend";
    public const string player_avoid = "playeravoid";
    public const string player_hitOk = "playerhitOk";
    public const string player_drugOut = "playerdrugOut";
    public const string player_useDrug = "playeruseDrug";
    public const string player_luck = "playerluck";
    public const string player_blood = "playerblood";
    public const string player_rebound = "playerrebound";

    public const string player_Weapon = "playerWeapon";
    public const string player_Clothes = "playerClothes";
    public const string player_Treasure1 = "playerTreasure1";
    public const string player_Treasure2 = "playerTreasure2";

    public const string player_gold = "playergold";
    public const string player_money = "playermoney";
    public const string player_WXD = "playerWXD";
    public const string player_teamPoint = "playerteampoint";
    public const string player_preplace = "playerpreplace";
    public const string player_menpai = "playermenpai";
    public const string player_StoryIndex = "playerStoryIndex";

    public const string player_TxdyChapter = "playerTxdyChapter";

    public const string player_TxdyChapterLevel = "playerTxdyChapterLevel";
    public const string player_fightRound = "playerfightRound";
    public const string player_liuyanIndex = "playerliuyanIndex";
    public const string player_bodyType = "playerbodyType";
    public const string player_bodyExp = "playerbodyValue";
    public const string player_bodyLevel = "playerbodyLevel";

    public const string player_honor = "playerhonor";
    public const string player_love = "playerlove";

    public const string player_xindong = "xindong";
    public const string player_xiaobai_name = "playerxiaobainame";

    public const string player_file_index = "playerfileindex";


    
    

    //以下是战斗状态
    public const string prop_hp = "hp";
    /// <summary>
    /// Short property names without the "player" prefix, so they never equal player_hp, player_mp,
    /// player_attack or player_defend above.
    /// </summary>
    public const string prop_mp = "mp";
    public const string prop_attack = "attack";
    public const string prop_defend = "defend";

    /// <summary>
    /// Prefab paths of the form "Prefabs/Name", with no file extension and no trailing slash,
    /// unlike the image folders below, which end in "/".
    /// </summary>
    public const string RS_Prefabs_BagView = "Prefabs/BagView";
    public const string RS_Prefabs_Dialog = "Prefabs/Dialog";
    public const string RS_Prefabs_FightResult = "Prefabs/FightResult";
    public const string RS_Prefabs_FriendRect = "Prefabs/FriendRect";
    public const string RS_Prefabs_FullScreenBg = "Prefabs/FullScreenBg";
    public const string RS_Prefabs_GoodsGet = "Prefabs/GoodsGet";
    public const string RS_Prefabs_GoodsRect = "Prefabs/GoodsRect";
    public const string RS_Prefabs_Loading = "Prefabs/Loading";
    public const string RS_Prefabs_RoleDetail = "Prefabs/RoleDetail";
    public const string RS_Prefabs_RoleRect = "Prefabs/RoleRect";
    public const string RS_Prefabs_RoleSet = "Prefabs/RoleSet";
    public const string RS_Prefabs_ShowUpText = "Prefabs/ShowUpText";
    public const string RS_Prefabs_SkillPanel = "Prefabs/SkillPanel";
    public const string RS_Prefabs_SkillRect = "Prefabs/SkillRect";
    public const string RS_Prefabs_Skills = "Prefabs/Skills";
    public const string RS_Prefabs_SkillDetail = "Prefabs/SkillDetail";
    public const string RS_Prefabs_TestImage = "Prefabs/TestImage";
    public const string RS_Prefabs_EquipDoing = "Prefabs/EquipDoing";
    public const string RS_Prefabs_EquipCell = "Prefabs/EquipCell";
    public const string RS_Prefabs_MapCell = "Prefabs/MapCell";
    public const string RS_Prefabs_TopMap = "Prefabs/TopMap";
    public const string RS_Prefabs_GifImage = "Prefabs/GifImage";
    public const string RS_Prefabs_FightWords = "Prefabs/FightWords";
    public const string RS_Prefabs_SkillChoose = "Prefabs/SkillChoose";
    public const string RS_Prefabs_SkillCHCell = "Prefabs/SkillCHCell";
    public const string RS_Prefabs_StoryBook = "Prefabs/StoryBook";
    public const string RS_Prefabs_StoryDetail = "Prefabs/StoryDetail";
    public const string RS_Prefabs_SellMany = "Prefabs/SellMany";
    public const string RS_Prefabs_Chapter = "Prefabs/Chapter";
    public const string RS_Prefabs_ChapterDetail = "Prefabs/ChapterDetail";
    public const string RS_Prefabs_ChapterRoles = "Prefabs/ChapterRoles";
    public const string RS_Prefabs_BigGif = "Prefabs/BigGif";
    public const string RS_Prefabs_ShowTipText = "Prefabs/ShowTipText";
    public const string RS_Prefabs_BuyGoods = "Prefabs/BuyGoods";
    public const string RS_Prefabs_Thing = "Prefabs/Thing";
    public const string RS_Prefabs_PrizeGet = "Prefabs/PrizeGet";
    public const string RS_Prefabs_InputDialog = "Prefabs/InputDialog";
    public const string RS_Prefabs_SaoDang = "Prefabs/SaoDang";
    public const string RS_Prefabs_TimeTip = "Prefabs/TimeTip";
    public const string RS_Prefabs_RoleStateImg = "Prefabs/RoleStateImg";
    public const string RS_Prefabs_RoleAddText = "Prefabs/RoleAddText";
    public const string RS_Prefabs_RoleChoose = "Prefabs/RoleChoose";
    public const string RS_Prefabs_GoodsDetail = "Prefabs/GoodsDetail";
    public const string RS_Prefabs_RoleDialog = "Prefabs/RoleDialog";
    public const string RS_Prefabs_TimeTipNobg = "Prefabs/TimeTipNobg";

    public const string RS_Prefabs_BgAlpha = "Prefabs/BgAlpha";
    public const string RS_Prefabs_RoleSaying = "Prefabs/RoleSaying";
    public const string RS_Prefabs_Config = "Prefabs/Config";
    public const string RS_Prefabs_Payixiao = "Prefabs/Payixiao";
    public const string RS_Prefabs_BtnGoods = "Prefabs/BtnGoods";
    public const string RS_Prefabs_GoodsChoose = "Prefabs/GoodsChoose";
    public const string RS_Prefabs_FullScreenGif = "Prefabs/FullScreenGif";
    public const string RS_Prefabs_TextMsg = "Prefabs/TextMsg";
    public const string RS_Prefabs_Movie = "Prefabs/Movie";
    public const string RS_Prefabs_SoundRoleName = "Prefabs/SoundRoleName";
    public const string RS_Prefabs_SoundRolesNames = "Prefabs/SoundRolesNames";
    public const string RS_Prefabs_RoleInBook = "Prefabs/RoleInBook";
    public const string RS_Prefabs_RoleBook = "Prefabs/RoleBook";


    /// <summary>
    /// Further prefab paths in the same "Prefabs/Name" form as the list above.
    /// </summary>
    public const string RS_Prefabs_FullScreenMovie = "Prefabs/FullScreenMovie";
    
    public const string RS_Prefabs_DownThing = "Prefabs/DownThing";
    public const string RS_Prefabs_DownFly = "Prefabs/DownFly";
    public const string RS_Prefabs_DuGuShuai = "Prefabs/DuGuShuai";

    public const string RS_Prefabs_TenYears = "Prefabs/TenYears";





    /// <summary>
    /// Image folder prefixes ending in "/", so a file name is appended directly: RS_Images_Role +
    /// "abc" gives "Images/Role/abc".
    /// </summary>
    public const string RS_Images_Role = "Images/Role/";
    public const string RS_Images_Btn = "Images/Btn/";
    public const string RS_Images_Born = "Images/Born/";
    public const string RS_Images_Bg = "Images/Bg/";
    public const string RS_Images_Goods = "Images/Goods/";
    public const string RS_Images_Utility = "Images/Utility/";
    public const string RS_Images_Skill = "Images/Skill/";
    public const string RS_Images_Place = "Images/Place/";
    public const string RS_Images_Gif = "Images/Gif/";
    public const string RS_Images_Chapter = "Images/Chapter/";

    /// <summary>
    /// RS_Sound is a folder prefix and the names after it are bare sound names, so a full path is
    /// built as RS_Sound + RS_Sound_win, giving "Sound/win".
    /// </summary>
    public const string RS_Sound = "Sound/";
    public const string RS_Sound_attack = "attack";
    public const string RS_Sound_bg = "bg";
    public const string RS_Sound_danger = "danger";
    public const string RS_Sound_dialog = "dialog";
    public const string RS_Sound_dialog2 = "dialog2";
    public const string RS_Sound_good = "good";
    public const string RS_Sound_lose = "lose";
    public const string RS_Sound_love = "love";
    public const string RS_Sound_skill_fist = "skill_fist";
    public const string RS_Sound_skill_manySword = "skill_many_sword";
    public const string RS_Sound_skill_stick = "skill_stick";
    public const string RS_Sound_skill_sword = "skill_sword";
    public const string RS_Sound_smile = "smile";
    public const string RS_Sound_upgrade = "upgrade";
    public const string RS_Sound_win = "win";
    public const string RS_Sound_skill_Add = "skill_Add";
    public const string RS_Sound_skill_Shield = "skill_Shield";
    public const string RS_Sound_ice_crash = "ice_crash";
    public const string RS_Sound_open_place = "open_place";
    public const string RS_Sound_aaa = "aaa";


    /// <summary>
    /// Image names for the two currencies, with no folder prefix, so they need one of the RS_Images
    /// folders added in front.
    /// </summary>
    public const string Image_gold = "gold";
    public const string Image_money = "money";



    /// <summary>
    /// Scene names as plain strings in mixed case, such as "PreLoad" and "JiangHu"; the text must
    /// match the scene name exactly, case included.
    /// </summary>
    public const string Scene_Main = "Main";
    public const string Scene_Friends = "Friends";
    public const string Scene_Fighting = "Fighting";
    public const string Scene_Map = "Map";
    public const string Scene_PreLoad = "PreLoad";
    public const string Scene_Skill = "Skill";
    public const string Scene_Info = "Info";
    public const string Scene_JiangHu = "JiangHu";

    /// <summary>
    /// Single name segments, "View" and "Controller", with no slashes.
    /// </summary>
    public const string Path_UI_topView = "View";
    public const string Path_Controller = "Controller";


    /// <summary>
    /// Data file names that include the ".txt" extension, unlike the prefab and image paths, which
    /// have none.
    /// </summary>
    public const string Json_born = "born.txt";
    public const string Json_team = "team.txt";
    public const string Json_role = "role.txt";
    public const string Json_skill = "skill.txt";
    public const string Json_goods = "goods.txt";
    public const string Json_place= "place.txt";
    public const string Json_story= "story.txt";
    public const string Json_menpai = "menpai.txt";
    public const string Json_txdy= "txdy.txt";
    public const string Json_relative= "relative.txt";
    public const string Json_cv = "cv.txt";

    

    /// <summary>
    /// The key "dbcreate" is a plain key string, not one of the table names below.
    /// </summary>
    public const string db_create = "dbcreate";


    /// <summary>
    /// Table names; col_ids ("ids") is declared once for all tables rather than per table.
    /// </summary>
    public const string table_goods = "goods";
    public const string table_skill = "skill";
    public const string table_friend = "friend";
    public const string table_place = "place";
    public const string table_team = "team";
    public const string table_fight = "fight";

    public const string col_ids = "ids";

    /// <summary>
    /// Goods and skill columns both use "type", "type2" and "star", and skill, friend, place and
    /// team all use "level", so a column constant names a column only within the table it is used
    /// with.
    /// </summary>
    public const string col_goods_num = "num";
    public const string col_goods_type = "type";
    public const string col_goods_type2 = "type2";
    public const string col_goods_type3 = "type3";
    public const string col_goods_star = "star";

    public const string col_skill_level = "level";
    public const string col_skill_type = "type";
    public const string col_skill_type2 = "type2";
    public const string col_skill_star = "star";
    /// <summary>
    /// col_skill_use and col_team_use both hold "use".
    /// </summary>
    public const string col_skill_use = "use";

    public const string col_friend_level = "level";
    public const string col_friend_teamPoint = "teamPoint";
    public const string col_friend_state = "state";

    public const string col_place_level = "level";

    public const string col_team_level = "level";
    public const string col_team_use = "use";

    public const string col_fight_gentle = "gentle";
    public const string col_fight_lose = "lose";
    public const string col_fight_win = "win";

    /// <summary>
    /// Two separate launch keys, "firstlaunch" and "everlaunch", so each can be set and read on its
    /// own.
    /// </summary>
    public const string first_launch = "firstlaunch";
    public const string ever_launch = "everlaunch";
    /// <summary>
    /// Tag strings "BgView" and "AddThing"; a tag comparison is exact text, so the case must match.
    /// </summary>
    public const string Tag_BgView = "BgView";

    public const string Tag_AddThing = "AddThing";
    /// <summary>
    /// Image name "iceBox" in camelCase, unlike the all-lower-case keys elsewhere in this class.
    /// </summary>
    public const string Image_pre_icebox = "iceBox";
    


}
