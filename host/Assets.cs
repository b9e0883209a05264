/*
 * Builds the object trees that the game scripts expect. BuildScene makes the root objects of a
 * named scene, and BuildPrefab returns a template for a prefab name. Both use the same helpers:
 * Root and Template create the top object, Child walks or creates a slash path below it and adds
 * components to the last object on that path, and Add attaches components in order. When a script
 * reaches its objects through fields rather than by name, the created objects are kept and
 * assigned to the script right after it is added. An unknown scene name throws, while an unknown
 * prefab name yields null.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The asset table: the root objects of each scene and the template of each prefab that the scripts
/// load. Names and components only; the stand-in fills the other inspector fields by name.
/// </summary>
public static class Assets
{
    /// <summary>
    /// Short aliases for the three UI component types that most entries pass in their component
    /// lists.
    /// </summary>
    static readonly Type Img = typeof(Image), Txt = typeof(Text), Btn = typeof(Button);

    #region Scenes
    // Builds the root objects of a scene (EngineHost.SceneBuilder).
    public static void BuildScene(string name)
    {
        // Each case makes a Canvas root, a View root in all but PreLoad, and a Controller root
        // holding the scene's script. When the script needs object references, its fields are set
        // right after AddComponent from objects built just before or inline.
        switch (name)
        {
            case "PreLoad":
                // The singletons first, so their data is there before anything else wakes.
                Root("FileC", typeof(FileC));
                Root("UtilityC", typeof(UtilityC));
                Root("Canvas");
                Root("Controller", typeof(PreloadSC));
                break;
            case "Main":
                Root("Canvas");
                Root("View");
                Root("Controller", typeof(MainC));
                break;
            case "Info":
                {
                    Root("Canvas");
                    GameObject view = Root("View");
                    // Child reuses an existing object for each path part. The first slot creates
                    // Equip and Weapon, and the other three only add their own child under that
                    // Equip. EquipBg below works the same way.
                    foreach (string slot in new[] { "Weapon", "Clothes", "Treasure1", "Treasure2" })
                        Child(view, "Equip/" + slot, Btn, Img);
                    // Four image-only objects, Down0 through Down3, under one EquipBg.
                    for (int i = 0; i < 4; i++) Child(view, "EquipBg/Down" + i, Img);
                    Root("Controller", typeof(InfoSC));
                }
                break;
            case "Map":
                {
                    Root("Canvas");
                    GameObject view = Root("View");
                    GameObject placePanel = Child(view, "PlacePanel");
                    GameObject selected = Child(placePanel, "Selected", Img);
                    GameObject thingSV = Child(view, "thingSV");
                    GameObject thingContent = Child(thingSV, "thingContent");
                    GameObject ctrl = Root("Controller");
                    // mainBtn needs an Image; each button holds its label, so it hides with it.
                    Child(ctrl, "mainBtn/mainBtnText", Txt);
                    // Child puts components only on the last path part. So the label is made first
                    // with its Text, then Find fetches the parent that call created, and Add gives
                    // that parent the Button and Image.
                    Add(Find(ctrl, "mainBtn"), Btn, Img);
                    Child(ctrl, "taskBtn/taskBtnText", Txt);
                    Add(Find(ctrl, "taskBtn"), Btn, Img);
                    Child(ctrl, "addBtn/addBtnText", Txt);
                    Add(Find(ctrl, "addBtn"), Btn, Img);
                    // MapSC is added after the buttons and scroll objects exist. Utility and
                    // PlaceInfo are created inline, at the moment their fields are assigned.
                    MapSC map = ctrl.AddComponent<MapSC>();
                    map.View = view.transform;
                    map.Utility = Child(view, "Utility").transform;
                    map.PlaceInfo = Child(view, "PlaceInfo").transform;
                    map.PlacePanel = placePanel.transform;
                    map.selectedOutLine = selected.transform;
                    map.thingSV = thingSV.transform;
                    map.thingContent = thingContent.transform;
                }
                break;
            case "JiangHu":
                {
                    Root("Canvas");
                    GameObject view = Root("View");
                    GameObject sv = Child(view, "sv");
                    GameObject content = Child(sv, "content");
                    // The controller script gets the scroll view, its content and that content's
                    // RectTransform through three fields.
                    JiangHuSC jh = Root("Controller").AddComponent<JiangHuSC>();
                    jh.sv = sv.transform;
                    jh.content = content.transform;
                    jh.contentRect = content.GetComponent<RectTransform>();
                }
                break;
            case "Skill":
                {
                    Root("Canvas");
                    GameObject view = Root("View");
                    // The four bar buttons are renamed to skill ids at run time.
                    for (int i = 1; i <= 4; i++) Child(view, "UsingSkill/Skill" + i, Btn, Img);
                    Root("Controller", typeof(SkillSC));
                }
                break;
            case "Friends":
                {
                    Root("Canvas");
                    GameObject view = Root("View");
                    Child(view, "TeamView");
                    Child(view, "FriendsSV/FriendsRect");
                    // Ten image backgrounds, Bg1 through Bg10; the loop bound is inclusive.
                    for (int i = 1; i <= 10; i++) Child(view, "TeamViewBg/Bg" + i, Img);
                    // Drop areas of the team slots, shown during a long-press drag.
                    GameObject hitPlace = Child(view, "TeamHitPlace");
                    for (int i = 1; i <= 10; i++)
                        Child(hitPlace, "Hit" + i, Img).AddComponent<HitRectOC>().point = i;
                    FriendsSC friends = Root("Controller").AddComponent<FriendsSC>();
                    // FriendsSC reaches all ten Hit objects through hitView, their common parent.
                    friends.hitView = hitPlace.transform;
                }
                break;
            case "Fighting":
                {
                    Root("Canvas");
                    GameObject view = Root("View");
                    GameObject fightPlace = Child(view, "FightPlace");
                    // The fighter prefab, held by the controller's field.
                    GameObject role = Template("Role", typeof(RoleState), Img);
                    Child(role, "portraitImg", Img);
                    Child(role, "nameText", Txt);
                    Child(role, "hpLine", Img);
                    Child(role, "mpLine", Img);
                    FightingSC fight = Root("Controller").AddComponent<FightingSC>();
                    fight.rolePrefab = role.transform;
                    fight.fightPlaceTrans = fightPlace.transform;
                }
                break;
            default:
                // An unknown scene name is an error here, whereas BuildPrefab answers an unknown
                // name with null.
                throw new ArgumentException("no scene " + name);
        }
    }
    #endregion

    #region Prefabs
    // A new template for Resources.Load("Prefabs/" + name) (EngineHost.PrefabBuilder); null if none.
    public static GameObject BuildPrefab(string name)
    {
        // Shared by the multi-step cases. Each of them assigns it from a Template call before
        // adding children.
        GameObject t;
        switch (name)
        {
            // Launch and character creation
            case "Loading": return Template(name, typeof(LoadingOC));
            case "RoleSet":
                t = Template(name, typeof(RoleSetOC));
                Child(t, "Portrait", Img);
                Child(t, "NameInput", typeof(InputField));
                Child(t, "DesText", Txt);
                Child(t, "PlaceList", typeof(Dropdown));
                Child(t, "MaleBtn", Btn, Img);
                Child(t, "FemaleBtn", Btn, Img);
                Child(t, "StartBtn", Btn, Img);
                Child(t, "MaleCheck", Img);
                Child(t, "FemaleCheck", Img);
                return t;
            case "ShowUpText": return Template(name, Txt);
            // Popups that UtilityFunc.ClearAddThing closes.
            case "FullScreenBg": return Tagged(Template(name, Img));

            // Dialogs and tips
            case "Dialog":
                {
                    // ShowTip finds the children by name, SureTip goes through DialogOC's fields.
                    t = Template(name);
                    // DialogOC is added to the bare root first, so its title and content Text
                    // references can be taken from the children as they are made. The two buttons
                    // get no field and are left for lookup by name.
                    DialogOC dialog = t.AddComponent<DialogOC>();
                    dialog.titleText = Child(t, "Title", Txt).GetComponent<Text>();
                    dialog.contentText = Child(t, "Content", Txt).GetComponent<Text>();
                    Child(t, "LeftBtn", Btn, Img);
                    Child(t, "RightBtn", Btn, Img);
                    return t;
                }
            case "ShowTipText":
                t = Template(name);
                Child(t, "Tip", Txt);
                return t;
            case "TimeTip": return Template(name, Txt);
            case "TimeTipNobg": return Template(name, Txt);
            case "TextMsg": return Template(name, typeof(TextMsgOC));
            case "InputDialog":
                t = Template(name, typeof(InputDialogOC));
                Child(t, "TipText", Txt);
                Child(t, "InputText", typeof(InputField));
                Child(t, "CancelBtn", Btn, Img);
                Child(t, "SureBtn", Btn, Img);
                return t;
            case "GoodsGet": return Template(name, typeof(GoodsGetOC));
            case "PrizeGet": return Tagged(Template(name, typeof(PrizeGetOC)));
            case "BigGif": return Template(name, typeof(BigGifOC));
            case "FullScreenGif": return Template(name, typeof(FullScreenGifOC));
            case "FullScreenMovie": return Template(name, typeof(FullScreenMovieOC));
            case "GifImage": return Template(name, Img);
            case "BgAlpha": return Template(name, Img);

            // Main: bag, config, story book, role book
            case "BagView":
                // Tagged returns its argument, so t still holds the tagged template for the child
                // added below.
                t = Tagged(Template(name, typeof(BagOC)));
                // One call creates both GoodsSV and Content under it, with no components on
                // either.
                Child(t, "GoodsSV/Content");
                return t;
            case "GoodsRect": return Template(name, typeof(GoodsOC), Img);
            case "GoodsDetail": return Tagged(Template(name, typeof(GoodsDetailOC)));
            case "SellMany": return Template(name, typeof(SellManyOC));
            case "Config": return Template(name, typeof(ConfigOC));
            case "Payixiao": return Template(name, typeof(PayixiaoOC));
            case "SoundRolesNames":
                t = Template(name, typeof(SoundRoleNameViewOC));
                Child(t, "SV/contentRT");
                return t;
            case "SoundRoleName": return Template(name, typeof(SoundRoleNameOC));
            case "StoryBook":
                t = Template(name, typeof(StoryBookOC));
                // Btn1..Btn7 are renamed to story ids when filled.
                for (int i = 1; i <= 7; i++)
                {
                    // Both labels go under Btn1 through Btn7 first. The Button and Image are then
                    // added to the parent, which the first label call created.
                    Child(t, "Btn" + i + "/Index", Txt);
                    Child(t, "Btn" + i + "/Title", Txt);
                    Add(Find(t, "Btn" + i), Btn, Img);
                }
                return t;
            case "StoryDetail":
                t = Template(name, typeof(StoryDetailOC));
                // bg2 is built with its Image and left inactive in the template.
                Child(t, "bg2", Img).SetActive(false);
                return t;
            case "Movie": return Template(name, typeof(MovieOC));
            case "RoleBook":
                t = Template(name, typeof(RoleBookOC));
                Child(t, "SV/contentRT");
                return t;
            case "RoleInBook": return Template(name, typeof(RoleInBook));

            // Info
            case "EquipDoing":
                t = Template(name, typeof(EquipDoingOC));
                Child(t, "SV/content");
                // The current item's part, hidden when the slot is empty.
                GameObject old = Child(t, "oldEquip");
                Child(old, "oldEquipImage", Img);
                Child(old, "oldEquipName", Txt);
                Child(old, "oldEquipDes", Txt);
                Child(old, "oldEquipProp", Txt);
                Child(old, "starImg", Img);
                // downBtn sits inside oldEquip, so it is hidden along with the current item's
                // part.
                Child(old, "downBtn", Btn, Img);
                return t;
            case "EquipCell": return Template(name, typeof(EquipCellOC));

            // Skill
            case "Skills":
                t = Template(name, typeof(SkillsOC));
                Child(t, "SV/content");
                return t;
            case "SkillRect": return Template(name, typeof(SkillRectOC), Img);
            case "SkillDetail": return Template(name, typeof(SkillDetailOC));
            case "SkillChoose":
                t = Template(name, typeof(SkillChooseOC));
                Child(t, "SkillSV/content");
                return t;
            case "SkillCHCell":
                t = Template(name, typeof(SkillCHCOC));
                Child(t, "Image", Img);
                Child(t, "Text", Txt);
                return t;

            // Friends
            case "FriendRect":
                t = Template(name, typeof(FRoleOC), Img);
                Child(t, "bgImg", Img);
                Child(t, "Portrait", Img);
                Child(t, "Name", Txt);
                // The jail and choose marks start inactive, so a fresh cell shows only its
                // background, portrait and name.
                Child(t, "jailImg", Img).SetActive(false);
                Child(t, "ChooseImg", Img).SetActive(false);
                return t;
            case "RoleSaying": return Template(name, typeof(RoleSayingOC));
            case "RoleDetail":
                t = Template(name, typeof(RoleDetailOC));
                // Each button holds its label, so a hidden button hides its text.
                for (int i = 0; i < 3; i++)
                {
                    // Builds skillBtn0/skillBtn0Text through skillBtn2/skillBtn2Text. The label's
                    // Child call creates the parent, which Find then fetches to receive the Button
                    // and Image.
                    Child(t, "skillBtn" + i + "/skillBtn" + i + "Text", Txt);
                    Add(Find(t, "skillBtn" + i), Btn, Img);
                }
                Child(t, "doingBtn/doingBtnText", Txt);
                Add(Find(t, "doingBtn"), Btn, Img);
                return t;
            case "DuGuShuai": return Template(name, typeof(DuGuShuaiOC));

            // Map
            case "MapCell": return Template(name, typeof(MapCellOC), Img);
            case "Thing":
                t = Template(name, typeof(ThingOC));
                Child(t, "thingBtn", Btn, Img);
                return t;
            case "BuyGoods": return Template(name, typeof(BuyGoodsOC));
            case "RoleDialog": return Template(name, typeof(RoleDialogOC));
            case "BtnGoods":
                t = Template(name, typeof(BtnGoodsOC));
                // The slots are shown as the puzzle needs them.
                for (int i = 1; i <= 5; i++)
                {
                    Child(t, "btn" + i + "/text" + i, Txt);
                    GameObject b = Find(t, "btn" + i);
                    Add(b, Btn, Img);
                    // Each of btn1 through btn5 is fully built and then switched off, so the
                    // template shows none of them until a script activates them.
                    b.SetActive(false);
                }
                return t;
            case "GoodsChoose":
                t = Template(name, typeof(GoodsChooseOC));
                // The root is the scroll view: a picked tile destroys its great-grandparent, the root.
                Child(t, "Viewport/Content");
                return t;
            case "TopMap":
                t = Template(name, typeof(TopMapOC));
                // Six buttons, Btn0 through Btn5; the loop bound is inclusive.
                for (int i = 0; i <= 5; i++) Child(t, "Btn" + i, Btn, Img);
                return t;
            case "TenYears":
                t = Template(name, typeof(TenYearsOC));
                // closeBtn starts inactive in the template.
                Child(t, "closeBtn", Btn, Img).SetActive(false);
                return t;
            case "DownFly": return Template(name, typeof(DownFlyOC));
            case "DownThing": return Template(name, typeof(DownThingOC));

            // JiangHu
            case "Chapter": return Template(name, typeof(ChapterOC), Img);
            case "ChapterDetail":
                t = Template(name, typeof(ChapterDetailOC));
                Child(t, "SV/svContent");
                return t;
            case "ChapterRoles": return Template(name, typeof(ChapterRolesOC));

            // Fighting
            case "SkillPanel":
                t = Template(name, typeof(SkillPanelOC));
                // This also creates the Skills parent. Btn1 gets its components in one call and
                // stays active, unlike Btn2 through Btn5 below.
                Child(t, "Skills/Btn1", Btn, Img);
                // Btn2..Btn5 are shown for the skills in use and renamed to their ids.
                for (int i = 2; i <= 5; i++)
                {
                    Child(t, "Skills/Btn" + i + "/ImageSkill", Img);
                    Child(t, "Skills/Btn" + i + "/Name", Txt);
                    GameObject b = Find(t, "Skills/Btn" + i);
                    Add(b, Btn, Img);
                    b.SetActive(false);
                }
                return t;
            case "FightResult":
                t = Template(name, typeof(FightResultOC));
                Child(t, "SV/goodsContent");
                return t;
            case "RoleChoose": return Template(name, typeof(RoleChooseOC));
            case "FightWords": return Template(name, typeof(FightWordsOC));
            case "RoleAddText": return Template(name, typeof(RoleAddTextOC), Txt);
            case "RoleStateImg": return Template(name, typeof(RoleStateImgOC), Img);
        }
        // Any name not listed falls out of the switch and yields null rather than an exception.
        return null;
    }
    #endregion

    #region Helpers
    // A scene root with the given components.
    static GameObject Root(string name, params Type[] components)
    {
        // A top-level object with no parent. Its components are added in the order given.
        return Add(new GameObject(name), components);
    }

    // A prefab template (detached) with the given components on its root.
    static GameObject Template(string name, params Type[] components)
    {
        // The root comes from EngineHost.NewTemplate, not from a plain new GameObject as in Root.
        return Add(EngineHost.NewTemplate(name), components);
    }

    static GameObject Tagged(GameObject go)
    {
        // Only the given object is tagged. It is returned so the call can wrap a Template call.
        go.tag = "AddThing";
        return go;
    }

    // The object at path A/B/C under parent, made where missing; the components go on the last one.
    public static GameObject Child(GameObject parent, string path, params Type[] components)
    {
        GameObject go = parent;
        // Walks the path one part at a time: an existing direct child with that name is reused,
        // and a missing one is created and parented. For example, "A/B" on an empty parent makes
        // A, then B, and a later "A/C" makes only C. Components are added again on every call, so
        // a path should receive its components in a single call.
        foreach (string part in path.Split('/'))
        {
            // transform.Find with a single name searches only the direct children of go.
            Transform t = go.transform.Find(part);
            if (t == null)
            {
                GameObject child = new GameObject(part);
                child.transform.SetParent(go.transform);
                go = child;
            }
            else
            {
                go = t.gameObject;
            }
        }
        return Add(go, components);
    }

    static GameObject Find(GameObject parent, string path)
    {
        // The path must already exist: a null result from transform.Find makes the gameObject
        // access throw. Each caller builds the path with Child just before calling this.
        return parent.transform.Find(path).gameObject;
    }

    // Adds the components to the object.
    static GameObject Add(GameObject go, params Type[] components)
    {
        // Components are attached in array order, so passing Btn before Img adds the Button first.
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        // Returns the same object so the helpers can be chained.
        return go;
    }
    #endregion
}
