/*
 * Holds the player's session data in one persistent object: own profile, two opponents,
 * registration, tournament details and current game ids. Setting a profile property stores it and
 * calls the matching listener if one is set; setting the own profile also saves some of its fields
 * to PlayerPrefs.
 */
using UnityEngine;
using Random=UnityEngine.Random;


public class PlayerManager : MonoBehaviour
{
    public static PlayerManager Instance;
	/// <summary>
	/// The static constructor runs on first use of the type, creating a GameObject that survives
	/// scene loads; AddComponent triggers Awake, which fills the fields with empty objects.
	/// </summary>
	static PlayerManager(){
		if (Instance == null) {
			GameObject go = new GameObject("PlayerManager") ;
			DontDestroyOnLoad(go);
			Instance = go.AddComponent<PlayerManager>() ;
		}
	}


	/// <summary>
	///  Awake,初始化
	/// </summary>
	public void Awake(){
		regInfo = new RegisterInfo ();
		selfInfo = new PlayerInfo ();

		oppenentInfo0  = new PlayerInfo ();
		tournamentsDetails = new TournamentsDetailsRespData();
    }

	/// <summary>
	///  玩家注册信息
	/// </summary>
	private RegisterInfo regInfo;
	public RegisterInfo RegInfo{
		get{ return regInfo; }
		set{ regInfo = value; }
	}

    public delegate void OnUpdatePlayerInfo(PlayerInfo player);


    public OnUpdatePlayerInfo onUpdatePlayerInfo;
    private PlayerInfo selfInfo;
    public void UpdatePlayerInfo()
    {
        // The listener is skipped when none is set or the profile is null.
        if (onUpdatePlayerInfo != null && selfInfo != null)
        {
            onUpdatePlayerInfo(selfInfo);
        }
    }
    /// <summary>
    /// 玩家信息
    /// </summary>
    public PlayerInfo SelfInfo
    {
		get{ return selfInfo; }
        // The listener runs before the PlayerPrefs writes, and value must not be null, because its
        // fields are read below.
        set { selfInfo = value; UpdatePlayerInfo();

			// coins and golds are longs saved through int casts, since PlayerPrefs stores ints.
			PlayerPrefs.SetInt("coins",(int)value.coins);
			PlayerPrefs.SetInt("golds",(int)value.golds);
			PlayerPrefs.SetInt("level",value.level);
			PlayerPrefs.SetInt("exp",value.exp);
			PlayerPrefs.SetInt("expup",value.expup);
			PlayerPrefs.SetString("image",value.image);
			PlayerPrefs.SetString("nickname",value.nickname);
        }
    }

    /// <summary>
    /// 对手0
    /// </summary>
    public OnUpdatePlayerInfo onUpdateOpponentInfo0;
    private PlayerInfo oppenentInfo0;
    public PlayerInfo OppenentInfo0
    {
		get{ return oppenentInfo0; }
        // Assigning null clears the opponent without calling the listener.
        set { oppenentInfo0 = value; UpdateOpponentInfo0(); }
    }
    public void UpdateOpponentInfo0()
    {
        if (onUpdateOpponentInfo0 != null && oppenentInfo0 != null)
        {
            onUpdateOpponentInfo0(oppenentInfo0);
        }
    }
    /// <summary>
    /// 对手1
    /// </summary>
    public OnUpdatePlayerInfo onUpdateOpponentInfo1;
    private PlayerInfo oppenentInfo1;
    public PlayerInfo OppenentInfo1
    {
        get{ return oppenentInfo1; }
        set { oppenentInfo1 = value; UpdateOpponentInfo1(); }
    }
    public void UpdateOpponentInfo1()
    {
        if (onUpdateOpponentInfo1 != null && oppenentInfo1 != null)
        {
            onUpdateOpponentInfo1(oppenentInfo1);
        }
    }


	private TournamentsDetailsRespData tournamentsDetails;
	public TournamentsDetailsRespData TournamentsDetails{
		get { return tournamentsDetails; }
		set { tournamentsDetails = value; }
	}

	public GameInfo CurGameInfo{ get; set;}

	public PlayerInfo TourWinnerInfo{ get; set;}
	public AchievementsAcquired[] achievementsID{ get; set;}

	public long TableId{ get; set;}
	public long TournamentsId{ get; set;}
	public int RuleId{ get; set;}
}
