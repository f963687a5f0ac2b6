/*
 * Drives the mission popup, which has a row of category tabs, each with a horizontally scrolling
 * list of task cards. InitData dims every tab, highlights the chosen one, clears the card
 * containers and asks the server for the player's tasks. The reply callback drops entries whose
 * isaward is nonzero and builds one card per remaining task, for each category the reply contains.
 * The close button only sets the animator state. PopMissionCloseEvent then hands control back to
 * the main menu and first opens the daily reward popup when closeType is 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_Mission : MonoBehaviour {
	/// <summary>
	/// Horizontal gap in pixels before the first card and after each card; together with ITEM_WIDTH
	/// it sets the width of each content container.
	/// </summary>
	private const int ITEM_X = 5;
	
	private const int ITEM_WIDTH = 174;
	
	/// <summary>
	/// Fetched in Awake, which sets PopMissionState to 0; the close button sets it to 1.
	/// </summary>
	private Animator anim_pop_mission;
	
	public Button DailyReward;
	
	public Image isGetDailyReward;
	
	public Button[] button_lable;
	
	public Text[] text_lable;
	//	0：每日， 1：每周， 2：成长， 3：活动
	public ScrollRect[] scrollRect_panel;
	//	0：每日， 1：每周， 2：成长， 3：活动
	public Transform[] add_mission_item;
	
	public GameObject pfb_mission_item;
	
	//	0：每日， 1：每周， 2：成长， 3：活动
	private Pop_Mission_Item[][] go_mission_item = new Pop_Mission_Item[4][];
	
	/// <summary>
	/// Filled only by initSimulationData, as three groups of Mission_Item built from parallel
	/// literal arrays.
	/// </summary>
	private Mission_Item[][] simulation_mission;
	
	// Use this for initialization
	void Awake () {
		Debug.Log("Panel_Pop_Mission Awake");
		anim_pop_mission = transform.GetComponent<Animator>();
		anim_pop_mission.SetInteger("PopMissionState",0);
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	public int missionLableIndex;
	
	/// <summary>
	/// Order matters here. Every tab is dimmed before the chosen one is highlighted, and closeType
	/// is reset so an earlier daily-reward close does not carry over. Old cards are cleared before
	/// the request, so the reply builds into empty slots. The chosen scroll panel is shown at once,
	/// before the reply arrives.
	/// </summary>
	public void InitData(int _index){
		closeType = 0;
		CloseAllPanel();
		Image _image = button_lable[_index].GetComponent<Image>();
		_image.color = new Color(1,1,1);
		CanvasGroup _canvasGroup = button_lable[_index].GetComponent<CanvasGroup>();
		_canvasGroup.alpha = 1;
		for(int i=0;i<text_lable.Length;i++){
			text_lable[i].text = StaticText.MISSION_LABLE[i];
		}
		if(GameInfoManager.instance.IsGetDailyReward()){
			isGetDailyReward.gameObject.SetActive(true);
		}else{
			isGetDailyReward.gameObject.SetActive(false);
		}
		missionLableIndex = _index;
		clearMission();
		
		Messager.Instance.GetPlayerTaskInfo(OnGetPlayerTaskInfoComplete);
		
		scrollRect_panel[_index].gameObject.SetActive(true);
	}
	
	public void PopMissionButtonClick(int _index){
		SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_LABLE);
		InitData(_index);
	}
	
	/// <summary>
	/// Destroys every child under all four containers and resets the per-category arrays to null,
	/// so UpdateMission builds each category again.
	/// </summary>
	private void clearMission(){
		for(int i=0;i<add_mission_item.Length;i++){
			for(int j=0;j<add_mission_item[i].transform.childCount;j++){
				GameObject go = add_mission_item[i].transform.GetChild(j).gameObject;
				Destroy(go);
			}
		}
		go_mission_item = new Pop_Mission_Item[4][];
	}
	
	/// <summary>
	/// Each category present in the reply is filtered and rendered into its fixed slot, 0 to 3; a
	/// null category leaves its container empty. On a failed header only a warning with the
	/// server's description is shown.
	/// </summary>
	public void OnGetPlayerTaskInfoComplete(Header header, string s) {
		if (header.code == Header.SUCCEED) {
			PlayerTaskInfoResp response = JsonParser.ToObject<PlayerTaskInfoResp>(s);
			if(response.data.DAY != null){
				UpdateMission(getNotCompleteTask(response.data.DAY),0);
			}
			if(response.data.WEEK != null){
				UpdateMission(getNotCompleteTask(response.data.WEEK),1);
			}
			if(response.data.GROWTH != null){
				UpdateMission(getNotCompleteTask(response.data.GROWTH),2);
			}
			if(response.data.ACT != null){
				UpdateMission(getNotCompleteTask(response.data.ACT),3);
			}
			
		}
		else 
		{
			WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
			
		}
	}
	
	/// <summary>
	/// Works in two passes: the first counts entries with isaward == 0 to size the result, the
	/// second copies them in their original order. For isaward values 0,1,0 the result holds the
	/// first and third entries; an empty input gives an empty array.
	/// </summary>
	private PlayerTasksData[] getNotCompleteTask(PlayerTasksData[] _taskData){
		int _i = 0;
		for(int m=0;m<_taskData.Length;m++){
			if(_taskData[m].isaward == 0){
				_i++;
			}
		}
		PlayerTasksData[] _playerTasksData = new PlayerTasksData[_i];
		_i = 0;
		for(int m=0;m<_taskData.Length;m++){
			if(_taskData[m].isaward == 0){
				_playerTasksData[_i] = _taskData[m];
				_i++;
			}
		}
		return _playerTasksData;
	}
	
	/// <summary>
	/// Builds three groups, and each group's length comes from its id array. The text, reward, type
	/// and progress arrays must therefore hold at least that many entries, and any extra entry is
	/// not read. For example, entry [1][2] gets id 8, type 1 and progress 0 of 1.
	/// </summary>
	public void initSimulationData(){
		//	0：每日， 1：每周， 2：成长， 3：活动
		string[] s1 = new string[7]{"参加5次1V1对战","参加2次8人锦标赛","赢得1场1V1对战","使用1次道具","参加1次抽奖","使用1次普通表情包",""};
		string[] s2 = new string[5]{"赢得5场1V1对战","赢得2场8人锦标赛","使用1次尊贵表情包","等级提升1级","升级1次球杆"};
		string[] s3 = new string[2]{"等级提升到10级","任意球杆提升到10级"};
		
		string[] s_a1 = new string[6]{"1000金币","10钻石","扩大延长线*1","增加最大旋转*1","增加击球力量*1","普通表情包*1"};
		string[] s_a2 = new string[5]{"2000金币","20钻石","尊贵表情包*1","",""};
		string[] s_a3 = new string[2]{"青涩校园球杆","简约时尚球桌"};
		
		int[] _i1 = new int[6]{0,1,2,3,4,5};
		int[] _i2 = new int[5]{6,7,8,9,10};
		int[] _i3 = new int[2]{11,12};
		int[] _it1 = new int[6]{5,2,1,1,1,1};
		int[] _it2 = new int[5]{5,2,1,1,1};
		int[] _it3 = new int[2]{10,10};
		int[] _ic1 = new int[6]{1,1,0,0,0,0};
		int[] _ic2 = new int[5]{1,1,0,0,0};
		int[] _ic3 = new int[2]{5,6};
		int[][] _missonType = new int[3][]{new int[6]{0,1,2,0,0,0},new int[5]{0,1,1,0,4},new int[2]{2,3}};
		simulation_mission = new Mission_Item[3][];
		int[][] _int = new int[3][]{_i1,_i2,_i3};
		string[][] s = new string[3][]{s1,s2,s3};
		string[][] _rewards = new string[3][]{s_a1,s_a2,s_a3};
		int[][] _it = new int[3][]{_it1,_it2,_it3};
		int[][] _ic = new int[3][]{_ic1,_ic2,_ic3};
		for(int i=0;i<simulation_mission.Length;i++){
			simulation_mission[i] = new Mission_Item[_int[i].Length];
			for(int j=0;j<simulation_mission[i].Length;j++){
				simulation_mission[i][j] = new Mission_Item();
				simulation_mission[i][j].missionId = _int[i][j];
				simulation_mission[i][j].missionType = _missonType[i][j];
				simulation_mission[i][j].missionRewardName = _rewards[i][j];
				simulation_mission[i][j].missionInfo = s[i][j];
				simulation_mission[i][j].missionBarAll = _it[i][j];
				simulation_mission[i][j].missionBar = _ic[i][j];
			}
		}
	}
	//0：每日， 1：每周， 2：成长， 3：活动
	private void UpdateMission(PlayerTasksData[] _playerTasksData,int index){
		// Builds only when the slot is null, which holds after clearMission; otherwise it just
		// stores the category's scroll rect in ToolFunc.staticSR.
		if(go_mission_item[index] == null){
			go_mission_item[index] = new Pop_Mission_Item[_playerTasksData.Length];
			
			RectTransform r = (add_mission_item[index].transform).GetComponent<RectTransform>();
			float _y = r.sizeDelta.y;
			// Content width fits every card while keeping the current height: with 3 tasks it is 5
			// + (174 + 5) * 3 = 542.
			r.sizeDelta = new Vector2(ITEM_X+(ITEM_WIDTH+ITEM_X)*_playerTasksData.Length,_y);
			for(int i=0;i<go_mission_item[index].Length;i++){
				GameObject go = Instantiate(pfb_mission_item);
				// Names carry the category and position, for example Pfb_Mission2_Item0.
				go.name = "Pfb_Mission"+index+"_Item"+i;
				go_mission_item[index][i] = go.GetComponent<Pop_Mission_Item>();
				go_mission_item[index][i].SetMissonInfo(_playerTasksData[i]);
				ToolFunc.AddChild(go.transform,add_mission_item[index]);
			}
		}else{
			ToolFunc.staticSR = scrollRect_panel[index];
		}
	}
	//0：每日， 1：每周， 2：成长， 3：活动
	public void PopMissionItemClick(int _index){
	}
	
	private int closeType = 0;	//0：正常关闭,1：打开DailyReward
	/// <summary>
	/// Marks the close so that PopMissionCloseEvent opens the daily reward popup, then closes this
	/// popup through the usual close path.
	/// </summary>
	public void OnDailyRewardButtonClick(){
		closeType = 1;
		PopMissionCloseButtonClick();
	}
	//----------------------------------------------------
	//	UI_Event
	//----------------------------------------------------
	public void CloseAllPanel(){
		// Dims every tab to grey at half opacity and hides its scroll panel; scrollRect_panel
		// needs at least as many entries as button_lable.
		for(int i=0;i<button_lable.Length;i++){
			Image _image = button_lable[i].GetComponent<Image>();
			_image.color = new Color(0.5f,0.5f,0.5f);
			CanvasGroup _canvasGroup = button_lable[i].GetComponent<CanvasGroup>();
			_canvasGroup.alpha = 0.5f;
			scrollRect_panel[i].gameObject.SetActive(false);
		}
	}

	public void PopMissionCloseButtonClick(){
		SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_FALSE);
		// Only changes the animator state; the main menu is told about the close in
		// PopMissionCloseEvent.
		anim_pop_mission.SetInteger("PopMissionState",1);
	}
	
	public void PopMissionCloseEvent(){
		// Opens the daily reward popup first when closeType is 1, then refreshes the main menu's
		// red point and marks this popup closed.
		if(closeType == 1){
			MainMenuMain.instance.PopDailyRewardOpen(true);
		}
		MainMenuMain.instance.UpdateRedPoint();
		MainMenuMain.instance.PopMissionOpen(false);
	}
	//	UI_Event
	//----------------------------------------------------
}
