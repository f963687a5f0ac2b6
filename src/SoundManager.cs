using UnityEngine;

/// <summary>
/// Background music and sound effects by id. Music 0 is the menu's and 1 the game's. The switches
/// are kept in PlayerPrefs; with music or sound off nothing of that kind plays.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	public const int ButtonOK = 10;
	public const int BuyOK = 4;
	public const int ItemObtain = 11;
	private const int SOUND_COINS = 12;
	private const int SOUND_WIN = 13;
	private const int SOUND_LOSE = 14;
	private const int SOUND_YOUR_TURN = 15;

	public bool isMusicOn = true;
	public bool isSoundOn = true;

	/// <summary>
	/// The music playing, -1 for none; the last sound played and whether it loops.
	/// </summary>
	public int curBackground = -1;
	public int lastSound = -1;
	public bool lastSoundLoop;

	static SoundManager ()
	{
		if (instance == null) {
			GameObject go = new GameObject ("SoundManager");
			DontDestroyOnLoad (go);
			instance = go.AddComponent<SoundManager> ();
		}
	}

	void Awake ()
	{
		isMusicOn = PlayerPrefs.GetInt ("MusicOn", 1) == 1;
		isSoundOn = PlayerPrefs.GetInt ("SoundOn", 1) == 1;
	}

	public void PlayBackground (int _index)
	{
		if (isMusicOn) {
			curBackground = _index;
		}
	}

	public void StopBackground ()
	{
		curBackground = -1;
	}

	public void PlayNewAUD (int _index)
	{
		PlayNewAUD (_index, false);
	}

	public void PlayNewAUD (int _index, bool _loop)
	{
		if (isSoundOn) {
			lastSound = _index;
			lastSoundLoop = _loop;
		}
	}

	public void setMusic ()
	{
		isMusicOn = !isMusicOn;
		PlayerPrefs.SetInt ("MusicOn", isMusicOn ? 1 : 0);
	}

	public void setSound ()
	{
		isSoundOn = !isSoundOn;
		PlayerPrefs.SetInt ("SoundOn", isSoundOn ? 1 : 0);
	}

	public static void PlayCoins ()
	{
		instance.PlayNewAUD (SOUND_COINS);
	}

	public static void PlayWin ()
	{
		instance.PlayNewAUD (SOUND_WIN);
	}

	public static void PlayLose ()
	{
		instance.PlayNewAUD (SOUND_LOSE);
	}

	public static void PlayYourTurn ()
	{
		instance.PlayNewAUD (SOUND_YOUR_TURN);
	}
}
