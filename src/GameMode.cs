/// <summary>
/// Game modes passed to GameInfoManager.setGameMode.
/// </summary>
public class GameMode
{
	public const int WATCH = 6;	//观战
}

/// <summary>
/// Sound ids of SoundManager.PlayNewAUD.
/// </summary>
public class SoundType
{
	public const int SOUND_IN_UI_BUTTON = 0;
	public const int SOUND_IN_UI_FALSE = 1;
	public const int SOUND_IN_UI_YES = 2;
	public const int SOUND_IN_UI_LABLE = 3;
}

/// <summary>
/// Music and effect ids: TYPE_MUSIC is the menu music, and the effects are sound ids.
/// </summary>
public enum BGM_AUD
{
	TYPE_MUSIC = 0,
	EFFECT_BUTTON_CLICK = 0,
	BUTTON_POPPANEL_CLOSE = 1,
}

/// <summary>
/// Animator states of the pop-ups: idle (open) and switching off.
/// </summary>
public enum AnimState
{
	UI_idel = 0,
	UI_off_switch = 1,
}

public enum RankType
{
	World = 0,
	Friend = 1,
}

/// <summary>
/// Ranking tabs, in the order of the RankReq types.
/// </summary>
public enum RankingLableIndex
{
	Level = 0,
	Money = 1,
	Ball = 2,
	Score = 3,
}
