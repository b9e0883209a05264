/*
 * Runs the map screen. On Start it wires the bottom and menu buttons, reads the saved current
 * place from PlayerPrefs and draws that place's child cells on a 4x4 grid. A cell tap arrives
 * through OnCellSelected, which stores selectedCellID, moves the outline and configures the main,
 * task and add buttons. Those buttons then act on selectedCellID. Drawing a place first calls
 * ClearOldPlace and then overwrites the preplace pref. Because of that, the map type stored under
 * preplace decides whether later ids are read as role ids or place ids. Story progress lives in
 * the storyIndex pref and is read and advanced across the task button, its dialogs and
 * TaskSpecial.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System;

public class MapSC : MonoBehaviour {
	/// <summary>
	/// Opens the top-level picker built in TopMap.
	/// </summary>
	public Button topMapBtn;

	public Text titleText;
	public Text mainBtnText;
	public Text taskBtnText;
	public Text cellDesText;
	public Text addBtnText;
	/// <summary>
	/// Rumor line shown by LiuYanDoing; its alpha is faded in and out by a DOTween sequence.
	/// </summary>
	public Text liuyanText;

	public Button mainBtn;
	public Button taskBtn;
	public Button addBtn;
	public Button upBtn;






	public Transform View;
	public Transform Utility;
	public Transform PlacePanel;
	public Transform PlaceInfo;
	public Transform thingSV;
	public Transform thingContent;
	/// <summary>
	/// Highlight moved onto the tapped cell's world position in OnCellSelected.
	/// </summary>
	public Transform selectedOutLine;
	/// <summary>
	/// Id of the last tapped cell. Inside an NPC map (preplace of type PlaceTypeNPCMap) it indexes
	/// jsonRoleArr; otherwise it indexes jsonPlaceArr. MainBtnDoing, AddBtnDoing, taskBtnDoing and
	/// ComplexPlaceAnswer all read it, so it must be set by a tap before those buttons act.
	/// </summary>
	public int selectedCellID;

	// menu
	public Button mapBtn;
	public Button JHBtn;
	public Button skillBtn;
	public Button infoBtn;
	public Button friendsBtn;
	public Button toHomeBtn;

	/// <summary>
	/// Last non-empty text entered in the complex-place input dialog. It lives for this component's
	/// lifetime and is never cleared, so complex type 8 sees any earlier answer given in this
	/// scene.
	/// </summary>
	private string answerString = string.Empty;
	/// <summary>
	/// Tap counter for complex type 2. It is a plain field and is not saved, so it restarts at 0
	/// whenever the scene reloads. A single counter is shared by every type-2 place.
	/// </summary>
	private	int increaseNum;

    /// <summary>
    /// Grid height used by AddMapCell; each of the 4 rows gets 470 / 4 = 117.5 units.
    /// </summary>
    private float placePanelH = 470;

	// Use this for initialization
	void Start () {
		Debug.Log ("MapSC");
		InitView ();

	}
	/// <summary>
	/// UtilityDoing must run before ShowMap: it attaches the listeners once and sets the title, and
	/// ShowMap then redraws. StartAddThings goes last so its overlay is created after the cells.
	/// </summary>
	void InitView(){
		UtilityDoing ();
		MenuBtnWork ();

		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh save opens place 0.
		int placeID = PlayerPrefs.GetInt (GVar.PlayerPrefJosn.preplace);
		ShowMap (placeID);
		StartAddThings ();
	}


	// btn menu
	void MenuBtnWork(){
		// Each menu button swaps to a whole scene by name; mapBtn gets no listener here.
		infoBtn.onClick.AddListener (delegate {
			SceneManager.LoadScene ("Info");
		});
		JHBtn.onClick.AddListener (delegate {
			SceneManager.LoadScene ("JiangHu");
		});
		skillBtn.onClick.AddListener (delegate {
			SceneManager.LoadScene ("Skill");
		});
		friendsBtn.onClick.AddListener (delegate {
			SceneManager.LoadScene ("Friends");
		});
		toHomeBtn.onClick.AddListener (delegate {
			SceneManager.LoadScene ("Main");
		});
	}
	void StartAddThings(){
		// Story index 48 gets the BgAlpha overlay, parented to the object named "View";
		// UtilityDoing swaps the music for the same index.
		if (PlayerPrefs.GetInt (GVar.PlayerPrefJosn.storyIndex) == 48) {
			GameObject bgPrefabs = (GameObject)Resources.Load ("Prefabs/BgAlpha");
			Instantiate (bgPrefabs.transform, GameObject.Find ("View").transform);
		}
	}

	// bottomAction


	void UtilityDoing(){
		// Listeners are added once from InitView; calling UtilityDoing again would stack duplicate
		// handlers on each button.
		topMapBtn.onClick.AddListener(TopMap);

		upBtn.onClick.AddListener (ToUpPlace);
		mainBtn.onClick.AddListener (MainBtnDoing);

		taskBtn.onClick.AddListener (taskBtnDoing);
		addBtn.onClick.AddListener (AddBtnDoing);


		int placeID = PlayerPrefs.GetInt (GVar.PlayerPrefJosn.preplace);
		// The title is set here from preplace and set again by ShowMap for the same id.
		Place place = FileC.instance.jsonPlaceArr [placeID];
		titleText.text = place.name;

		// 特殊处理 -> 剧情靠后  锦衣卫死地
		if(PlayerPrefs.GetInt(GVar.PlayerPrefJosn.storyIndex) == 48 && UtilityFunc.BoolValueOfPref("bgMusicOn")){
			// The clip is only swapped when the bgMusicOn pref is on, so the danger music never
			// starts with music disabled.
			FileC.instance.bgMusic.clip = (AudioClip)Resources.Load ("bgdanger",typeof(AudioClip));
			FileC.instance.bgMusic.Play ();
		}

	}












	// 流言大作，打击群众
	void LiuYanDoing(){
		// The integer Random.Range excludes its max, so rand is 0 or 1 and a rumor shows on about
		// half of the redraws.
		int rand = UnityEngine.Random.Range (0, 2);
		if(rand == 1){
			liuyanText.text = LiuyanText ();
			// Snap to full alpha in 0.01 s, hold for 4 s, then fade out over 0.5 s.
			Sequence mySequence = DOTween.Sequence ();
			mySequence.Append (liuyanText.DOFade (1f, 0.01f));
			mySequence.AppendInterval (4f);
			mySequence.Append (liuyanText.DOFade (0, 0.5f));
		}

	}
	//流言：
	string LiuyanText(){
		string liuyan = string.Empty;
		// The rumors rotate in order across sessions: the stored index picks the line and the next
		// index is saved. With the 23 entries, index 22 shows the last line and stores 0. A stored
		// value outside 0..22 would make the array access throw.
		int liuIndex = PlayerPrefs.GetInt (GVar.PlayerPrefJosn.liuyanIndex);
		string[] yanArr = new string[] {
			"最近江湖好像不太平啊！",
			"女娃娃也一定要学武，世道太乱！",
			"流言：郑浪真是太浪了，经常骗女孩子",
			"二狗子经常吹牛自己天下第一",
			"江南好地方啊~",
			"告示：抓做淫贼，直接阉割！",
			"想赚大钱吗？那就来加盟【老王烧饼】",
			"九王爷也是一个有想法的人",
			"听说【无双诀】就在桃花岛！",
			"某侠客：【无双诀】威力太恐怖了！",
			"辛十九的燃心诀是一门奇特的功夫",
			"遇到极恶仇敌时，【燃心诀】无限制爆发",
			"白刹鬼堡？！千万别去！",
			"传言【白起之刃】被镇压在中原某处！",
			"独孤之人，非丑必帅！",
			"无双刀好像又出世了！",
			"传闻【无双刀】有两把！",
			"请不要忘记初心！",
			"千万别信那些江湖术士！",
			"你知道【玄天经】吗？！",
			"【玄天经】乃无上心法！",
			"想要玄天经，就得打败【血书老祖】",
			"一人，一酒，一剑天涯！"
		};
		liuyan = yanArr [liuIndex];
		liuIndex ++;
		// Wrap back to the first rumor after the last.
		if (liuIndex >= yanArr.Length) {
			liuIndex = 0;
		}
		PlayerPrefs.SetInt (GVar.PlayerPrefJosn.liuyanIndex, liuIndex);
		return liuyan;
	}




















	/// <summary>
	/// Redraws the grid for placeID and makes it the current place. The place's typeList and
	/// typeNumList are parallel lists, and index i pairs child id i with grid slot i.
	/// </summary>
	public void ShowMap(int placeID){
		Debug.Log ("placeMap:" + placeID);

		ClearOldPlace ();


		// mapCell sprite		
		Place place = FileC.instance.jsonPlaceArr [placeID];
		// Saving preplace here is what later calls (OnCellSelected, MainBtnDoing, ToUpPlace) use
		// to know which map is on screen.
		PlayerPrefs.SetInt (GVar.PlayerPrefJosn.preplace, placeID);
		titleText.text = place.name;

		int[] idsList = UtilityFunc.StringToIntArray (place.typeList);
		int[] pointList = UtilityFunc.StringToIntArray (place.typeNumList);
		// Children drawn here are place ids; cells whose hide flag is 1 appear only when their
		// need code's condition holds.
		for (int i = 0; i < idsList.Length; i++) {
			int placesIndex = idsList [i];
			bool shouldShow = false;

			Place cellPlace = FileC.instance.jsonPlaceArr [placesIndex];
			if (cellPlace.hide == 1) {
				// Need codes: 11 = current weather equals needNum, 12 = clock hour equals needNum,
				// 13 = born pref equals needNum, 14 = storyIndex at least needNum, 15 = friend
				// state of role needNum is 1. Any other code leaves the cell hidden.
				switch (cellPlace.need) {
				case 11:
					// 天气
					if ((int)UtilityC.instance.weather == cellPlace.needNum) {
						shouldShow = true;
					}
					break;
				case 12:
					// 小时
					if (DateTime.Now.Hour == cellPlace.needNum) {
						shouldShow = true;
					}
					break;
				case 13:
					// 出生
					if (PlayerPrefs.GetInt (GVar.PlayerPrefJosn.born) == cellPlace.needNum) {
						shouldShow = true;
					}
					break;
				case 14:
					// 剧情
					if(PlayerPrefs.GetInt(GVar.PlayerPrefJosn.storyIndex) >= cellPlace.needNum){
						shouldShow = true;
					}
					break;
				case 15:
					//友情
					if(UtilityFunc.FriendState(cellPlace.needNum) == 1){
						shouldShow = true;
					}
				break;
				}
			} else {
				shouldShow = true;
			}

			if (shouldShow) {
				// pointList is indexed by the same i, so typeNumList must have at least as many
				// entries as typeList.
				AddMapCell (placesIndex, pointList [i]);
			}

		
		}

		// 流言
		LiuYanDoing ();
	}

	/// <summary>
	/// Converts a slot 0..15 into a world position on a 4-column, 4-row grid centred on the panel,
	/// then scales it by 1/100. Example with a screen width of 400: cellW = 100 and cellH = 117.5.
	/// Slot 6 gives row 1, col 2, so x = (200 + 50 - 200) / 100 = 0.5 and y = (235 - 176.25) / 100
	/// = 0.5875. The +1 below lifts that to 1.5875.
	/// </summary>
	void AddMapCell(int placeIds,int point){
		GameObject cellPrefabs = (GameObject)Resources.Load ("Prefabs/MapCell");

		// x,y
		float mapW = UtilityFunc.RealScreenW ();
		float cellW = mapW / 4;

		float cellH = placePanelH / 4;

		int row = point / 4;
		int col = point % 4;
		  

		float thingX = (col * cellW + cellW / 2 - cellW * 2) / 100;
		float thingY = (cellH * 2 - (row * cellH + cellH / 2)) / 100;

		Vector3 pos = new Vector3 (thingX, thingY + 1, 0);
		// The cell is parented to PlacePanel first and then placed by world position, so the
		// panel's own offset does not shift it.
		Transform cellTransform = Instantiate (cellPrefabs.transform, PlacePanel);
		cellTransform.position = pos;
		MapCellOC cell = cellTransform.GetComponent<MapCellOC> ();
		cell.InitView (placeIds);
	}

	// 回调->
	public void OnCellSelected(int cellIds,Vector3 cellPosition){
		// 人物选择
		if (FileC.instance.jsonPlaceArr [PlayerPrefs.GetInt (GVar.PlayerPrefJosn.preplace)].type == PlaceType.PlaceTypeNPCMap) {
			// In an NPC map the id is a role id: the description comes from jsonRoleArr, and only
			// the main button stays, with a fixed label.
			selectedCellID = cellIds;
			if (!selectedOutLine.gameObject.activeSelf) {
				selectedOutLine.gameObject.SetActive (true);
			}
			selectedOutLine.position = cellPosition;

			Role role = FileC.instance.jsonRoleArr [cellIds];
			cellDesText.text = role.des;

			// Clears any things left from a previous place selection so the role view shows none.
			UtilityFunc.DeleteAllChildren (thingContent);
			taskBtn.gameObject.SetActive (false);
			addBtn.gameObject.SetActive (false);

			if(!mainBtn.gameObject.activeSelf){
				mainBtn.gameObject.SetActive (true);
			}
			mainBtnText.text = "人物详情";
			Image mainBtnImg = mainBtn.GetComponent<Image> ();
			mainBtnImg.sprite = Resources.Load ("Images/Btn/btn_bg1", typeof(Sprite)) as Sprite;  
		}
		else {
			selectedCellID = cellIds;
			if (!selectedOutLine.gameObject.activeSelf) {
				selectedOutLine.gameObject.SetActive (true);
			}
			selectedOutLine.position = cellPosition;

			Place place = FileC.instance.jsonPlaceArr [cellIds];
			cellDesText.text = place.des;


			// mainBtn
			MainBtnConfig (cellIds);
			TaskBtnConfig (cellIds);
			AddBtnConfig (cellIds);
			PlaceThingsContent (place);
		}



	}
	/// <summary>
	/// The add button applies only to NPC places whose typeNumList is not NilKey. Its label is
	/// element [1] of that list.
	/// </summary>
	void AddBtnConfig(int cellPlaceID){
		Place cellPlace = FileC.instance.jsonPlaceArr [cellPlaceID];
		if (cellPlace.type == PlaceType.PlaceTypeNPC && cellPlace.typeNumList != GVar.NilKey) {
			
			if (ShouldShowAddBtn (cellPlaceID)) {
				addBtn.gameObject.SetActive (true);
				addBtnText.text = UtilityFunc.StringToStringArray (cellPlace.typeNumList) [1];
			} else {
				addBtn.gameObject.SetActive (false);
			}
		} else {
			addBtn.gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Element [0] of typeNumList picks a mode, and the button stays only while the place level
	/// plus an offset is below the list length. Example, mode 1 with a 5-entry list: at level 0, 4
	/// &gt;= 5 is false, so the button shows; at level 1, 5 &gt;= 5 hides it. Mode 2 uses level*3+5
	/// and mode 3 uses level+6. Other modes keep the default true.
	/// </summary>
	bool ShouldShowAddBtn(int placeID){
		bool shouldShow = true;
		Place cellPlace = FileC.instance.jsonPlaceArr [placeID];
		// 加好感
		int placeLevel = UtilityFunc.PlaceLevel (placeID);
		string[] complexStr = UtilityFunc.StringToStringArray (cellPlace.typeNumList);
		switch (int.Parse (complexStr [0])) {
		case 1:
			if (placeLevel + 4 >= complexStr.Length) {
				shouldShow = false;
			}else {
				shouldShow = true;
			}
			break;
		case 2:
			if (placeLevel * 3 + 5 >= complexStr.Length) {
				shouldShow = false;
			}else {
				shouldShow = true;
			}
			break;
		case 3:
			if (placeLevel + 6 >= complexStr.Length) {
				shouldShow = false;
			}else {
				shouldShow = true;
			}
			break;

		}
		return shouldShow;
	}





	/// <summary>
	/// Opens the role dialog for the selected cell's place id, under "View".
	/// </summary>
	void AddBtnDoing(){
		Transform viewTransform = GameObject.Find ("View").transform;
		GameObject prefabs = (GameObject)Resources.Load ("Prefabs/RoleDialog");
		Transform pf = Instantiate (prefabs.transform, viewTransform);
		RoleDialogOC dialog = pf.GetComponent<RoleDialogOC> ();
		dialog.InitView (selectedCellID);
	}


	/// <summary>
	/// Picks the task button label from the current story's task type. If no label is chosen, the
	/// button is hidden.
	/// </summary>
	void TaskBtnConfig(int placeID){
		string btnStr = string.Empty;
		Story story = FileC.instance.jsonStoryArr [PlayerPrefs.GetInt (GVar.PlayerPrefJosn.storyIndex)];
		Debug.Log ("cell placeID:" + placeID);
		Debug.Log ("storyID:" + story.ids + " story taskNeed:" + story.taskNeed);
		if (story.taskType == StoryTaskType.StoryTaskTypeRole || story.taskType == StoryTaskType.StoryTaskTypeStoryEnd) {
			// taskNeed holds a place id as text for these task types, so it must parse as an int.
			if (placeID == int.Parse (story.taskNeed)) {
				btnStr = story.button;
			}
			Debug.Log ("cell taskNeed:" + story.taskNeed);
		} else if (story.taskType == StoryTaskType.StoryTaskTypeManyRoles) {
			// For ManyRoles the button field is split: [0] and [1] are the prize goods and amount
			// used by taskBtnDoing, [2] is the label, and [3] onward are the place ids that can
			// answer. The playerManyRoles{storyId}_{placeId} pref becomes 1 once that place has
			// answered.
			string[] storyData = UtilityFunc.StringToStringArray (story.button);
			//答过的人不再回答
			for (int i = 3; i < storyData.Length; i++) {
				if (placeID == int.Parse (storyData [i]) && PlayerPrefs.GetInt ("playerManyRoles" + story.ids + "_" + placeID) == 0) {
					btnStr = storyData [2];
					break;
				}
			}
		} else if (story.taskType == StoryTaskType.StoryTaskTypeInputPlayerPref) {
			// This type compares against the numeric taskNeedNum, not the text taskNeed.
			if (placeID == story.taskNeedNum) {
				btnStr = "点开";
			}
		} else if (story.taskType == StoryTaskType.StoryTaskTypeMovie) {
			if (placeID == int.Parse (story.taskNeed)) {
				btnStr = "开始新生活";
			}

		} else if (story.taskType == StoryTaskType.StoryTaskTypeAllMap) {
			if (placeID == int.Parse (story.taskNeed)) {
				// special taskdoing
				TaskSpecial(placeID);

			}

		}
		Debug.Log (btnStr);
		if (btnStr != string.Empty) {
			taskBtn.gameObject.SetActive (true);
			taskBtn.GetComponentInChildren<Text> ().text = btnStr;
		} else {
			taskBtn.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Only places 133 and 201 do anything. Place 133 plays the full-screen movie and advances the
	/// story by one at once; place 201 opens the TenYears prefab.
	/// </summary>
	void TaskSpecial(int placeID){
		if (placeID == 133) {
			UtilityFunc.ShowFullScreenMovie ("sx", "gui");
			int storyID = PlayerPrefs.GetInt (GVar.PlayerPrefJosn.storyIndex);
			PlayerPrefs.SetInt (GVar.PlayerPrefJosn.storyIndex, storyID + 1);
			PlayerPrefs.Save ();
		} else if (placeID == 201) {
			GameObject prefabs = (GameObject)Resources.Load ("Prefabs/TenYears");
			Instantiate (prefabs.transform, GameObject.Find ("View").transform);
		}
	}




	/// <summary>
	/// Applies the current story task, saves, and then, unless the type cleared canPlayMovie, shows
	/// PrizeGet for that story.
	/// </summary>
	void taskBtnDoing(){
		int storyID = PlayerPrefs.GetInt (GVar.PlayerPrefJosn.storyIndex);
		Story story = FileC.instance.jsonStoryArr [storyID];

		bool canPlayMovie = true;
		Debug.Log ("task : " + storyID);
		switch (story.taskType) {
		case StoryTaskType.StoryTaskTypeRole:
			// Advancing storyIndex by one is what moves the story forward. The story variable
			// still holds the finished story, so PrizeGet below gets the completed story's id.
			PlayerPrefs.SetInt (GVar.PlayerPrefJosn.storyIndex, storyID + 1);
			break;
		case StoryTaskType.StoryTaskTypeGoods:
			break;
		case StoryTaskType.StoryTaskTypeStoryEnd:
			PlayerPrefs.SetInt (GVar.PlayerPrefJosn.storyIndex, storyID + 1);
			// Story indexes 38 and 90 carry extra friend changes on completion.
			if (storyID == 38) {
				// 独孤笑有一剑？!
				UtilityFunc.AddFriend (51);
			} else if (storyID == 90) {
				Debug.Log ("嘿嘿");
				UtilityFunc.FriendStateChange (WORDS.ID_role_xiaobai, WORDS.Friend_State_Injail);

			}
			break;
		// Grants the prize goods from the button field and marks this place as answered. The key
		// uses selectedCellID, which is the same id TaskBtnConfig checked when the label appeared.
		// The story index is not advanced here.
		case StoryTaskType.StoryTaskTypeManyRoles:
			canPlayMovie = false;
			string[] prizes = UtilityFunc.StringToStringArray (story.button);
			taskBtn.gameObject.SetActive (false);
			UtilityFunc.ChangeGoods (int.Parse (prizes [0]), int.Parse (prizes [1]));
			PlayerPrefs.SetInt ("playerManyRoles" + story.ids + "_" + selectedCellID, 1);


			UtilityFunc.ShowTip ("恭喜", "获得了 " + UtilityFunc.GoodsName (int.Parse (prizes [0])) + " +" + int.Parse (prizes [1]), GameObject.Find ("View").transform);
			break;
		// The story advances only inside the dialog's confirm callback, after non-empty input.
		case StoryTaskType.StoryTaskTypeInputPlayerPref:
			InputSureByStory (story.button);
			canPlayMovie = false;
			break;
		case StoryTaskType.StoryTaskTypeMovie:
			PlayerPrefs.SetInt (GVar.PlayerPrefJosn.storyIndex, storyID + 1);
			break;
		}
		// One Save covers all the pref changes made in the switch.
		PlayerPrefs.Save ();
		if (canPlayMovie) {
			Transform viewTransform = GameObject.Find ("View").transform;
			GameObject prefabs = (GameObject)Resources.Load ("Prefabs/PrizeGet");
			Transform pf = Instantiate (prefabs.transform, viewTransform);

			PrizeGetOC prizeGet = pf.GetComponent<PrizeGetOC> ();
			prizeGet.ids = story.ids;
			prizeGet.initView ();
			taskBtn.gameObject.SetActive (false);
		}
	}
















	/// <summary>
	/// Only Fight places (roles) and Store places (goods) list things; every other type leaves the
	/// list empty after the delete.
	/// </summary>
	void PlaceThingsContent(Place place){
		UtilityFunc.DeleteAllChildren (thingContent);
		switch (place.type) {
		case PlaceType.PlaceTypeFight:
			int[] roles = UtilityFunc.StringToIntArray (place.typeList);
			for (int i = 0; i < roles.Length; i++) {
				AddThing (roles [i], ThingOC.ThingType.ThingTypeRoleDetail);
			}
			break;
		case PlaceType.PlaceTypeStore:
			int[] goods = UtilityFunc.StringToIntArray (place.typeList);
			for (int i = 0; i < goods.Length; i++) {
				AddThing (goods [i], ThingOC.ThingType.ThingTypeBuyGoods);
			}
			break;
		}
	}
	/// <summary>
	/// Each thing is a Thing prefab instance under thingContent; ThingOC decides its look from the
	/// type.
	/// </summary>
	void AddThing(int thingID,ThingOC.ThingType thingType){
		GameObject thingPrefabs = (GameObject)Resources.Load ("Prefabs/Thing");
		Transform thingTransform = Instantiate(thingPrefabs.transform, thingContent);
		ThingOC thing = thingTransform.GetComponent<ThingOC> ();
		thing.InitView (thingID, thingType);
	}









	//mainBtn


	void MainBtnConfig(int placeID){
		// Forces the main button visible and picks its label and background by place type. Store
		// uses btn_bgDown and the rest btn_bg1. A Complex place takes its label from typeList[1].
		// A Menpai place offers to join unless it is the player's current one. A type not listed
		// keeps an empty label.
		if(!mainBtn.gameObject.activeSelf){
			mainBtn.gameObject.SetActive (true);
		}


		Place place = FileC.instance.jsonPlaceArr [placeID];
		PlaceType type = place.type;


		string btnStr = string.Empty;
		//btn_bg1: normal
		//btn_bgDown
		string bgImgName = "btn_bg1";
		switch (type) {
		case PlaceType.PlaceTypeComplex:
			bgImgName = "btn_bg1";
			string[] complexStr = UtilityFunc.StringToStringArray (place.typeList);
			btnStr = complexStr [1];
			break;
		case PlaceType.PlaceTypeFight:
			bgImgName = "btn_bg1";
			btnStr = "打斗";
			break;
		case PlaceType.PlaceTypeMap:
			bgImgName = "btn_bg1";
			btnStr = "进入";
			break;
		case PlaceType.PlaceTypeMenpai:
			bgImgName = "btn_bg1";
			int currentPaiID = PlayerPrefs.GetInt (GVar.PlayerPrefJosn.menpai);
			// Comparing against the saved menpai id is what flips the label between joining and
			// leaving.
			btnStr = currentPaiID != placeID ? "拜入师门" : "叛离师门";
			break;
		case PlaceType.PlaceTypeStore:
			bgImgName = "btn_bgDown";
			btnStr = "欢迎光临";
			break;
		case PlaceType.PlaceTypeNPC:
			bgImgName = "btn_bg1";
			btnStr = "人物详情";
			break;
		case PlaceType.PlaceTypeNPCMap:
			bgImgName = "btn_bg1";
			btnStr = "进入";
			break;
		}
		Debug.Log ("btn_bg:" + bgImgName);
		mainBtnText.text = btnStr;
		Image mainBtnImg = mainBtn.GetComponent<Image> ();
		mainBtnImg.sprite = Resources.Load ("Images/Btn/" + bgImgName, typeof(Sprite)) as Sprite;
	}

	/// <summary>
	/// Resets the panel before a redraw. Destroy is deferred to the end of the frame, so the old
	/// cells still exist until then. Passing false skips inactive cells. thingContent is not
	/// cleared here.
	/// </summary>
	void ClearOldPlace(){
		//地图配置
		MapCellOC[] mapCells = PlacePanel.GetComponentsInChildren<MapCellOC> (false);
		if (mapCells != null) {
			for (int i = 0; i < mapCells.Length; i++) {
				Destroy (mapCells[i].gameObject);
			}
		}
		// Hides the child named "Selected" so no outline is left over from the previous place.
		PlacePanel.Find ("Selected").gameObject.SetActive (false);
		// 内容重置
		cellDesText.text = string.Empty;
		mainBtn.gameObject.SetActive (false);
		taskBtn.gameObject.SetActive (false);
		addBtn.gameObject.SetActive (false);
	}


	/// <summary>
	/// Dispatches the main button. In an NPC map every tap shows role details; otherwise the
	/// selected place's type chooses the action.
	/// </summary>
	void MainBtnDoing (){
		if (FileC.instance.jsonPlaceArr [PlayerPrefs.GetInt (GVar.PlayerPrefJosn.preplace)].type == PlaceType.PlaceTypeNPCMap) {
			PlaceNPC (selectedCellID);
		} else {
			switch (FileC.instance.jsonPlaceArr [selectedCellID].type) {
			case PlaceType.PlaceTypeComplex:
				PlaceComplex (selectedCellID);
				break;
			case PlaceType.PlaceTypeFight:
				PlaceFighting (selectedCellID);
				break;
			case PlaceType.PlaceTypeMap:
				// Map places drill down by redrawing with the selected child as the new current
				// place.
				ShowMap (selectedCellID);
				break;
			case PlaceType.PlaceTypeMenpai:
				PlaceMenpai (selectedCellID);
				break;
			case PlaceType.PlaceTypeStore:
				PlaceStore ();
				break;
			case PlaceType.PlaceTypeNPC:
				PlaceNPC (selectedCellID);
				break;
			case PlaceType.PlaceTypeNPCMap:
				PlaceNPCMap (selectedCellID);
				break;
			}
		}
	}

	// 人物地图
	void PlaceNPCMap(int placeID){
		// Like ShowMap but with no hide/need filtering. Afterwards preplace holds an NPC-map id,
		// so OnCellSelected and MainBtnDoing treat later cell ids as role ids.
		Debug.Log ("placeMap:" + placeID);

		ClearOldPlace ();


		// mapCell sprite		
		Place place = FileC.instance.jsonPlaceArr [placeID];
		PlayerPrefs.SetInt (GVar.PlayerPrefJosn.preplace, placeID);
		titleText.text = place.name;

		int[] idsList = UtilityFunc.StringToIntArray (place.typeList);
		int[] pointList = UtilityFunc.StringToIntArray (place.typeNumList);
		for (int i = 0; i < idsList.Length; i++) {
			int placesIndex = idsList [i];

			AddMapCell (placesIndex, pointList [i]);
		}
		// 流言
		LiuYanDoing ();
	}





	// btn -> mainBtnDoing


	void PlaceMenpai(int menpaiID){
		// A menpai value of 0 means none; LeaveMenpai writes 0 back.
		int selfMenpai = PlayerPrefs.GetInt (GVar.PlayerPrefJosn.menpai);
		Place selfMenpaiPlace = FileC.instance.jsonPlaceArr [selfMenpai];
		Place menpaiPlace = FileC.instance.jsonPlaceArr [menpaiID];
		if (selfMenpai == 0) {
            // SureTip runs the lambda when the player confirms; EnterMenpai still checks the level
            // after that confirmation.
            UtilityFunc.SureTip(GameObject.Find("View").transform, "拜入【" + menpaiPlace.name + "】？", "入师门后可学习本门武功",()=>{EnterMenpai(menpaiID);});
		}else if (selfMenpai == menpaiID) {
            UtilityFunc.SureTip(GameObject.Find("View").transform, "确定叛离" + selfMenpaiPlace.name, "将失去"+ WORDS.Leave_menpai_Gold + "元宝，" + WORDS.Leave_menpai_Honor + "点声望",()=>{LeaveMenpai(menpaiID);});
		} else {
			UtilityFunc.ShowTipText ("你已有门派！");
		}
	}
	// 入门派
	void EnterMenpai(int menpaiID){
		// Joining needs level 10. typeList holds the skill id in [0] and the group id in [1]. The
		// skill is only raised when the player's level in it is 0, so rejoining does not raise it
		// again.
		if (PlayerPrefs.GetInt (GVar.PlayerPrefJosn.level) < 10) {
			UtilityFunc.ShowTipText ("10级后才能拜师！");
		} else {
			Place menpaiPlace = FileC.instance.jsonPlaceArr [menpaiID];
			string[] enterMsg = UtilityFunc.StringToStringArray (menpaiPlace.typeList);
			int skillID = int.Parse (enterMsg [0]);
			int groupID = int.Parse (enterMsg [1]);
			PlayerPrefs.SetInt (GVar.PlayerPrefJosn.menpai, menpaiID);
			PlayerPrefs.SetInt (GVar.PlayerPrefJosn.group, groupID);
			PlayerPrefs.Save ();

			if (UtilityFunc.PlayerSkillLevel (skillID) == 0) {
				UtilityFunc.UpSkillLevel (skillID);
			}
			UtilityFunc.ShowTip ("正式拜入【" + menpaiPlace.name + "】", "学会了武学：" + FileC.instance.jsonSkillArr [skillID].name, GameObject.Find ("View").transform);
		}
	}
	// 离师门
	void LeaveMenpai(int menpaiID){
		// 元宝 -200
		int goldAmount = PlayerPrefs.GetInt (GVar.PlayerPrefJosn.gold);
		// Leaving costs WORDS.Leave_menpai_Gold gold through ChangePointGoods and reduces the
		// honor pref by WORDS.Leave_menpai_Honor. It then resets menpai and group to 0. Without
		// enough gold nothing changes.
		if (goldAmount < WORDS.Leave_menpai_Gold) {
			UtilityFunc.ShowTipText ("元宝不足！");
		} else {
			UtilityFunc.ChangePointGoods (PointGoodsType.PointGoodsGold, -WORDS.Leave_menpai_Gold);

			// 声望-10000
			int honor = PlayerPrefs.GetInt (GVar.PlayerPrefJosn.honor);
			PlayerPrefs.SetInt (GVar.PlayerPrefJosn.honor, honor - WORDS.Leave_menpai_Honor);

			PlayerPrefs.SetInt (GVar.PlayerPrefJosn.menpai, 0);
			PlayerPrefs.SetInt (GVar.PlayerPrefJosn.group, 0);
			PlayerPrefs.Save ();

			Place menpaiPlace = FileC.instance.jsonPlaceArr [menpaiID];
			UtilityFunc.ShowTip ("叛离【" + menpaiPlace.name + "】", "声望-" + WORDS.Leave_menpai_Honor + "元宝-" + WORDS.Leave_menpai_Gold, GameObject.Find ("View").transform);
		}
	}


	// 交谈
	void PlaceNPC(int placeID){
		// In an NPC map the id is already a role id; for an NPC place the whole typeList is parsed
		// as one role id.
		if (FileC.instance.jsonPlaceArr [PlayerPrefs.GetInt (GVar.PlayerPrefJosn.preplace)].type == PlaceType.PlaceTypeNPCMap) {
			UtilityFunc.ShowRoleDetail (placeID);
		} else {
			Place npcPlace = FileC.instance.jsonPlaceArr [placeID];
			UtilityFunc.ShowRoleDetail (int.Parse (npcPlace.typeList));
		}
	}

	// 复杂
	void PlaceComplex(int placeID){
		// typeList[0] is the sub-type and typeNumList holds that sub-type's parameters. A place
		// whose level is above 0 counts as obtained and is refused, except sub-type 10. Cases that
		// set canAddPlaceInfo raise the level at the end, which makes them one-shot.
		Place place = FileC.instance.jsonPlaceArr [placeID];
		string[] placeTypeList = UtilityFunc.StringToStringArray (place.typeList);
		string[] placeTypeContentStr = UtilityFunc.StringToStringArray (place.typeNumList);
		int placeCmlType = int.Parse (placeTypeList [0]);

		//若已得到
		if (UtilityFunc.PlaceLevel (placeID) > 0 && placeCmlType != 10) {
			UtilityFunc.ShowTipText ("已获取！");
			return;
		}

		// need update place info
		bool canAddPlaceInfo = false;

		Transform viewTransform = GameObject.Find ("View").transform;
		// 概率
		int rand = UnityEngine.Random.Range (0, 100);
		switch (placeCmlType) {
		case 0:
			// 提示
			UtilityFunc.ShowMsg (place.typeNumList);
			break;
		case 1:
			// 单次概率 几率 物品 得到数量
			if (rand < int.Parse (placeTypeContentStr [0])) {
				UtilityFunc.ChangeGoods (int.Parse (placeTypeContentStr [1]), int.Parse (placeTypeContentStr [2]));
				UtilityFunc.ShowGoodsGet(int.Parse (placeTypeContentStr [1]), int.Parse (placeTypeContentStr [2]));

				canAddPlaceInfo = true;
			}
			else {
				UtilityFunc.ShowTip ("无所获", "再试试吧~", viewTransform);
			}
			break;
		case 2:
			// 递增概率 提高次数 物品 得到数量 任务内容
			if (increaseNum >= int.Parse (placeTypeContentStr [0])) {
				increaseNum = 0;
				UtilityFunc.ChangeGoods (int.Parse (placeTypeContentStr [1]), int.Parse (placeTypeContentStr [2]));
				UtilityFunc.ShowGoodsGet(int.Parse (placeTypeContentStr [1]), int.Parse (placeTypeContentStr [2]));
				canAddPlaceInfo = true;
			}
			else {
				increaseNum++;
				UtilityFunc.ShowTip (string.Empty, placeTypeContentStr [3]+ " "+ increaseNum +" " + placeTypeContentStr [4], viewTransform);
			}
			break;
		case 3:
			// 增加物品 物品 数量
			UtilityFunc.ChangeGoods (int.Parse (placeTypeContentStr [0]), int.Parse (placeTypeContentStr [1]));
			UtilityFunc.ShowGoodsGet (int.Parse (placeTypeContentStr [0]), int.Parse (placeTypeContentStr [1]));

			canAddPlaceInfo = true;
			break;


		case 4:
			// 消耗物品增加物品->条件：物品amount>=need  准备物品 准备数量 需要物品 需要数量
			if (UtilityFunc.GoodsAmount (int.Parse (placeTypeContentStr [2])) >= int.Parse (placeTypeContentStr [3])) {
				UtilityFunc.ChangeGoods (int.Parse (placeTypeContentStr [2]), -int.Parse (placeTypeContentStr [3]));
				UtilityFunc.ChangeGoods (int.Parse (placeTypeContentStr [0]), int.Parse (placeTypeContentStr [1]));
				UtilityFunc.ShowGoodsGet (int.Parse (placeTypeContentStr [0]), int.Parse (placeTypeContentStr [1]));

				canAddPlaceInfo = true;
			} else {
				UtilityFunc.ShowTip ("物品不足", "需要 "+ UtilityFunc.GoodsName(int.Parse (placeTypeContentStr [2])) + " x" + placeTypeContentStr[3], viewTransform);
			}
			break;
		case 5:
			// 随机数值->增加物品 增加物品 随机最小值 随机最大值
			int randValue = UnityEngine.Random.Range (int.Parse (placeTypeContentStr [1]), int.Parse (placeTypeContentStr [2]));
			UtilityFunc.ChangeGoods (int.Parse (placeTypeContentStr [0]), randValue);
			UtilityFunc.ShowGoodsGet (int.Parse (placeTypeContentStr [0]), randValue);

			canAddPlaceInfo = true;
			break;
		case 6:
			// 根据答案得到 回答答案 回答正确物品 获得数量
			InputSureTip ("请在下方输入");
			break;
		case 7:
			// 加朋友款 消耗物品
			//物品 需要数量
			if (UtilityFunc.GoodsAmount (int.Parse (placeTypeContentStr [1])) >= int.Parse (placeTypeContentStr [2])) {
				UtilityFunc.ChangeGoods (int.Parse (placeTypeContentStr [1]), -int.Parse (placeTypeContentStr [2]));
				UtilityFunc.AddFriend (int.Parse (placeTypeContentStr [0]));
				UtilityFunc.ShowTip ("恭喜", FileC.instance.jsonRoleArr [int.Parse (placeTypeContentStr [0])].name + "答应和你携手走江湖啦~", viewTransform);
				canAddPlaceInfo = true;
			} else {
				UtilityFunc.ShowTip ("物品不足", "需要 "+ UtilityFunc.GoodsName(int.Parse (placeTypeContentStr [1])) + " x" + placeTypeContentStr[2], viewTransform);
			}
			break;

		case 8:
			// 根据答案得到 回答答案 回答正确物品 获得数量
			if (answerString != string.Empty) {
				UtilityFunc.ShowTip ("恭喜", answerString + "将和你携手走江湖啦~", viewTransform);
				canAddPlaceInfo = true;
			} else {
				UtilityFunc.ShowTipText ("不行哦~");
			}
			break;

		case 9:
			// 赌博 消耗物品 获得物品 不同物品不同数量
			// need goods，need amount， +goods amount
			int needGoods = int.Parse(placeTypeContentStr [0]);
			int needAmount = int.Parse(placeTypeContentStr [1]);

			if (UtilityFunc.GoodsAmount (needGoods) >= needAmount) {
				// Parameters: [0] cost goods, [1] cost amount, [2] min and [3] exclusive max of
				// the amount won, and [4] onward the candidate goods. Example: a 7-entry list
				// gives 3 candidates, so randIndex is 0..2. The cost is paid even when randAmount
				// is 0. The level is never raised, so the gamble repeats.
				int lengthNum = placeTypeContentStr.Length - 4;
				int randIndex = UnityEngine.Random.Range (0, lengthNum);
				int randGoods = int.Parse(placeTypeContentStr [4 + randIndex]);

				int minAmount = int.Parse(placeTypeContentStr [2]) ;
				int maxAmount = int.Parse(placeTypeContentStr [3]);
				int randAmount = UnityEngine.Random.Range (minAmount, maxAmount);
				UtilityFunc.ChangeGoods (needGoods, -needAmount);
				if (randAmount > 0) {
					UtilityFunc.ChangeGoods (randGoods, randAmount);
					UtilityFunc.ShowGoodsGet (randGoods, randAmount);
				} else {
					UtilityFunc.ShowTipText ("无所得");
				}


			} else {
				UtilityFunc.ShowTipText (UtilityFunc.GoodsName (needGoods) + "不足!");
			}
			break;

		case 10:
			// 找异图
			//异图找的参考地图的数据

			bool shouldGetPic = false;
			// The fee ([1] of goods [0]) is paid once and raises the level; later taps show the
			// cells again for free. Entries [2] onward are place ids whose cells get added to the
			// current panel.
			if (UtilityFunc.PlaceLevel (placeID) > 0) {
				shouldGetPic = true;
			} 
			else if (UtilityFunc.GoodsAmount (int.Parse (placeTypeContentStr [0])) >= int.Parse (placeTypeContentStr [1])) {
				UtilityFunc.PlaceLevelAdd (placeID);
				UtilityFunc.ChangeGoods (int.Parse (placeTypeContentStr [0]), -int.Parse (placeTypeContentStr [1]));
				shouldGetPic = true;
			} else {
				UtilityFunc.ShowTip ("物品不足", "需要 " + UtilityFunc.GoodsName (int.Parse (placeTypeContentStr [0])) + " x" + placeTypeContentStr [1], viewTransform);
			}
			if (shouldGetPic) {
				// ids 就是一幅异图
				for (int i = 2; i < placeTypeContentStr.Length; i++) {
					int thePlaceID = int.Parse (placeTypeContentStr [i]);
					Place thePlace = FileC.instance.jsonPlaceArr [thePlaceID];
					// The slot comes from the place's parent map: find its index in the parent's
					// typeList and use the same index in typeNumList. If it is not found, myPos
					// stays 0 and the first slot is used.
					Place targetPlace = FileC.instance.jsonPlaceArr [thePlace.up];
					int[] targetIDs = UtilityFunc.StringToIntArray (targetPlace.typeList);
					int[] targetPoints = UtilityFunc.StringToIntArray (targetPlace.typeNumList);
					int myPos = 0;
					for (int j = 0; j < targetIDs.Length; j++) {
						if (targetIDs [j] == thePlaceID) {
							myPos = j;
							break;
						}
					}


					Debug.Log ("placeID:" + thePlaceID + " point:" + targetPoints [myPos]);
					UtilityFunc.PlayGameSound ("open_place");
					AddMapCell (thePlaceID, targetPoints [myPos]);
				}
			}
			break;
		case 11:
			// 根据等级随机获得钱
			if (placeID == 111 && (PlayerPrefs.GetInt (GVar.PlayerPrefJosn.money) <= 0)) {
				UtilityFunc.ShowTipText ("没钱你怎么赌？！");
			} else {
				int randMoney = UnityEngine.Random.Range (int.Parse (placeTypeContentStr [1]), int.Parse (placeTypeContentStr [2]));
				UtilityFunc.ChangeGoods (int.Parse (placeTypeContentStr [0]), randMoney);
				UtilityFunc.ShowGoodsGet (int.Parse (placeTypeContentStr [0]), randMoney);
			}
			break;
		case 12:
			int needHave = int.Parse (placeTypeContentStr [0]);
			int needHaveNum = int.Parse (placeTypeContentStr [1]);
			string tipMsg = placeTypeContentStr [2];
			int friendID = int.Parse (placeTypeContentStr [3]);
			int friendState = int.Parse (placeTypeContentStr [4]);
			string tailMsg = UtilityFunc.StringTransform(placeTypeContentStr [5]);
			//不需要物品
			if (needHave == 0) {
				UtilityFunc.FriendStateChange (friendID, friendState);
				UtilityFunc.ShowTip (string.Empty, tailMsg, GameObject.Find ("View").transform);
				UtilityC.instance.UpdatePlayerTeam();
			} else if (UtilityFunc.GoodsAmount (needHave) >= needHaveNum) {
				// 有物品 改变状态 更新信息
				UtilityFunc.FriendStateChange (friendID, friendState);
				UtilityFunc.ShowTip (string.Empty, tailMsg, GameObject.Find ("View").transform);
				UtilityC.instance.UpdatePlayerTeam();
			} else {
				UtilityFunc.ShowTip (string.Empty, tipMsg, GameObject.Find ("View").transform);
			}
			break;

		case 13:
			//显示购买1次
			if (UtilityFunc.PlaceLevel (placeID) > 0) {
				UtilityFunc.ShowTipText ("往事如风~");
			} else {
				GameObject prefabs = (GameObject)Resources.Load ("Prefabs/BtnGoods");
				Transform pf = Instantiate (prefabs.transform, GameObject.Find ("View").transform);
				BtnGoodsOC btnGoods = pf.GetComponent<BtnGoodsOC> ();
				btnGoods.InitView (placeID);
			}
			break;

		case 14:
			{
				// 落难 线条
				// 金额物品可以完成的名额

				string selfGoodsName = placeTypeContentStr [0];
				int maxAmount = int.Parse (placeTypeContentStr [1]);
				int getGoodsID = int.Parse (placeTypeContentStr [2]);
				int getAmount = int.Parse (placeTypeContentStr [3]);

				if (PlayerPrefs.GetInt (selfGoodsName) >= maxAmount) {
					UtilityFunc.ChangeGoods (getGoodsID, getAmount);
					UtilityFunc.ShowGoodsGet (getGoodsID, getAmount);
				} else {
					UtilityFunc.ShowTipText ("目前无法获取");
				}
				break;
			}
		case 15:
			// 花费物品取得n件随机物品
			int tradeGoods = int.Parse (placeTypeContentStr [0]);
			int tradeAmount = int.Parse (placeTypeContentStr [1]);
			int tradeGetAmount = int.Parse (placeTypeContentStr [2]);
			if (UtilityFunc.GoodsAmount (tradeGoods) >= tradeAmount) {
				UtilityFunc.ChangeGoods (tradeGoods, -tradeAmount);
				// The randomly picked goods id comes from entries 3 to Length-1, since
				// Random.Range excludes its max.
				int randIndex = UnityEngine.Random.Range (3, placeTypeContentStr.Length);
				UtilityFunc.ChangeGoods (int.Parse (placeTypeContentStr [randIndex]), tradeGetAmount);
				UtilityFunc.ShowGoodsGet (int.Parse (placeTypeContentStr [randIndex]), tradeGetAmount);
			} else {
				UtilityFunc.ShowTipText ("需要" + tradeAmount + UtilityFunc.GoodsName (tradeGoods));
			}
			break;
		case 16:
			//天地纵横
			TianWaiTian ();
			break;
		}
		// Raising the place level is what the already-obtained check at the top reads on the next
		// tap.
		if (canAddPlaceInfo) {
			UtilityFunc.PlaceLevelAdd (placeID);
		} 
	}

	#region add because the specialWork
	/// <summary>
	/// Before story index 91 it only shows a message. From 91 on, the first tap sets the ergou
	/// friend to the Great state, and later taps show a farewell message.
	/// </summary>
	void TianWaiTian(){
		// 天空的城市
		// 出了天地纵横或者条件达成 开启动画 并会的天地遨游
		int storyID = PlayerPrefs.GetInt (GVar.PlayerPrefJosn.storyIndex);
		if (storyID < 91) {
			// 俗世如浮云
			UtilityFunc.ShowMsg("俗世如浮云~");
		} else if(storyID >= 91 && UtilityFunc.FriendState(WORDS.ID_role_ergou) != WORDS.Friend_State_Great) {
			// 二狗悟得新武功
			UtilityFunc.FriendStateChange(WORDS.ID_role_ergou, WORDS.Friend_State_Great);
			UtilityFunc.ShowTipText ("二狗悟得新武功！");
		}else{
			// 相忘于江湖
			UtilityFunc.ShowMsg("很久很久很久以后，我们会再见！");


		}
	}
	#endregion


	// -> 问题回答
	private void ComplexPlaceAnswer(){
		// Judges the text from InputSureTip against the selected place. typeNumList gives [0]
		// goods, [1] amount and [2] the answer. The answer can also have the form playerpref#key,
		// which means the value stored under that key. Example: "playerpref#abc" compares the
		// input with PlayerPrefs.GetString("abc").
		Transform viewTransform = GameObject.Find ("View").transform;
		Place place = FileC.instance.jsonPlaceArr [selectedCellID];
		string[] placeTypeContentStr = UtilityFunc.StringToStringArray (place.typeNumList);

		string answerStr = placeTypeContentStr [2];

		string[] ansStrArr = placeTypeContentStr [2].Split('#');
		Debug.Log ("lengthAns:" + ansStrArr.Length);
		// A string with no '#' splits into one element, so the literal answer in [2] is used.
		if (ansStrArr.Length > 1) {
			// 有引用 使用uppref
			if (ansStrArr [0] == "playerpref") {
				answerStr = PlayerPrefs.GetString (ansStrArr [1]);
			}
			Debug.Log (ansStrArr[0] + " ans1:" + ansStrArr[1]);
		}



		if (answerString == answerStr) {
			// right
			UtilityFunc.ChangeGoods (int.Parse (placeTypeContentStr [0]), int.Parse (placeTypeContentStr [1]));
			UtilityFunc.ShowTip ("恭喜", UtilityFunc.GoodsName(int.Parse(placeTypeContentStr[0])) + " +" + placeTypeContentStr [1], viewTransform);
			// A correct answer raises the place level, so PlaceComplex will refuse the place from
			// then on.
			UtilityFunc.PlaceLevelAdd (selectedCellID);
		} else {
			UtilityFunc.ShowTip ("不对哦", "再试试吧", viewTransform);
		}
	}
	void InputSureTip(string tipString){
		Transform viewTransform = GameObject.Find ("View").transform;
		GameObject prefabs = (GameObject)Resources.Load ("Prefabs/InputDialog");
		Transform dialog = Instantiate (prefabs.transform, new Vector3 (0, 0, 0), Quaternion.identity, viewTransform);
		InputDialogOC inputDialogOC = dialog.GetComponent<InputDialogOC> ();
		// Empty input keeps the dialog open with a tip. Any non-empty input is stored, judged and
		// then closes the dialog, whether the answer was right or wrong.
		inputDialogOC.InitView(tipString, delegate() {
			string inputStr = inputDialogOC.inputText.text;
			if (inputStr != string.Empty) {
				answerString = inputStr;
				ComplexPlaceAnswer();
				Destroy (dialog.gameObject);
			} else {
				UtilityFunc.ShowTipText ("不能为空！");
			}
		});
	}
	// 剧情相关的
	void InputSureByStory(string tipString){
		Transform viewTransform = GameObject.Find ("View").transform;
		GameObject prefabs = (GameObject)Resources.Load ("Prefabs/InputDialog");
		Transform dialog = Instantiate (prefabs.transform, new Vector3 (0, 0, 0), Quaternion.identity, viewTransform);
		InputDialogOC inputDialogOC = dialog.GetComponent<InputDialogOC> ();
		// The prompt is the story's button text. Confirmed input is saved as a string under the
		// story's taskNeed key; a complex place can compare against it later through
		// playerpref#key.
		inputDialogOC.InitView(tipString, delegate() {
			string inputStr = inputDialogOC.inputText.text;
			if (inputStr != string.Empty) {
				// The story is read before storyIndex is incremented, so taskNeed and replyContent
				// belong to the task being completed.
				Story story = FileC.instance.jsonStoryArr [PlayerPrefs.GetInt (GVar.PlayerPrefJosn.storyIndex)];
				PlayerPrefs.SetString (story.taskNeed, inputStr);
				PlayerPrefs.SetInt (GVar.PlayerPrefJosn.storyIndex, PlayerPrefs.GetInt (GVar.PlayerPrefJosn.storyIndex) + 1);
				PlayerPrefs.Save();
				string[] replyStr = UtilityFunc.StringToStringArray (story.replyContent);
				// replyContent holds the speaking role id in [0] and the text in [1]; the prize
				// comes from the same story.
				UtilityFunc.ShowPrizeWithRole(int.Parse(replyStr[0]),replyStr[1],story.prizeType,story.prizeNum);
				Destroy (inputDialogOC.transform.gameObject);

			}else {
				UtilityFunc.ShowTipText ("不能为空！");
			}
		});
	}

	void PlaceStore(){
		UtilityFunc.ShowTipText ("想要什么就买~");
	}


	// -> fight give placeID
	void PlaceFighting(int fightPlaceID){
		// Starts a fight unless the place is finished. It counts as finished when its goods field
		// is not NilKey, its level is above 0 and element [3] of the goods list is 1.
		Debug.Log ("fighting");
		// fighting
		Place place = FileC.instance.jsonPlaceArr [fightPlaceID];
		// fight完结
		bool canFight = true;
		if (place.goods != GVar.NilKey && UtilityFunc.PlaceLevel (fightPlaceID) > 0) {
			int[] fightFinish = UtilityFunc.StringToIntArray (place.goods);
			if (fightFinish [3] == 1) {
				canFight = false;
			}
		}
		if (!canFight) {
			UtilityFunc.ShowTipText ("已完结~");
		} else {
			int[] idsList = UtilityFunc.StringToIntArray (place.typeList);
			int[] pointList = UtilityFunc.StringToIntArray (place.typeNumList);
			List<int> curTeam = new List<int> ();
			// The enemy team always has 10 slots, and 0 marks an empty one.
			for (int i = 0; i < 10; i++) {
				curTeam.Add (0);
			}
			for (int i = 0; i < pointList.Length; i++) {
				// The positions in typeNumList are 1-based. Example: ids [7, 9] at points [1, 5]
				// fill slots 0 and 4.
				int point = pointList [i] - 1;
				curTeam [point] = idsList [i];
			}
			// The team is stored on UtilityC.enemyTeam and also passed directly to GoToFight with
			// this place id.
			UtilityC.instance.enemyTeam = curTeam.ToArray ();
			UtilityFunc.GoToFight(curTeam.ToArray(),fightPlaceID,-1,-1);
		}


	}


	void BackToMain(){
		SceneManager.LoadScene ("Main");
	}



	// -----------------
	// 上一个
	void ToUpPlace(){
		// Goes to the parent map; a negative up value means there is no parent, so the top-level
		// picker opens instead.
		int upID = FileC.instance.jsonPlaceArr [PlayerPrefs.GetInt (GVar.PlayerPrefJosn.preplace)].up;
		if (upID >= 0) {
			ShowMap (upID);
		} else {
			TopMap ();
		}
	}


	// 大地图选择
	void TopMap(){
		// The TopMap prefab must contain children Btn0..Btn5, and each one opens place 0..5.
		GameObject prefabs = (GameObject)Resources.Load ("Prefabs/TopMap");
		Transform topMap = Instantiate (prefabs.transform, View);
		for (int i = 0; i < 6; i++) {
			Button btn = topMap.Find ("Btn" + i).GetComponent<Button> ();
			btn.onClick.AddListener (delegate() {
				// The id is recovered from the button's name: "Btn3" split on 'n' gives ["Bt",
				// "3"], so element [1] parses to 3. btn is declared inside the loop, so each
				// listener captures its own button.
				string[] btnNames = btn.name.Split ('n');
				int placeID = int.Parse (btnNames[1]);
				ShowMap(placeID);

				// The picker is destroyed after ShowMap has redrawn the chosen place.
				Destroy (topMap.gameObject);
			});
		}
	}

}
