/*
 * Runs a settings popup that shows the player's name and uid, with toggles for the music and sound
 * flags kept in SoundManager. Each toggle flips its flag and then redraws its button with the on
 * or off sprite that matches the flag. Start does the same redraw, so the buttons match the state
 * on open. Closing first plays the close animation; the close event then closes this popup and
 * reopens the player popup, refreshed with the current self info.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Pop_Set : MonoBehaviour
{
    public Text text_name;
    public Text text_uid;
    public Button btn_music;
    public Button btn_sound;
    private Animator anim_pop_set;

    // Use this for initialization
    void Awake()
    {
        anim_pop_set = GetComponent<Animator>();    //取得元件
        anim_pop_set.SetInteger("PopSetState", (int)AnimState.UI_idel);
    }

    // Use this for initialization
    void Start()
    {
        setMusicButton();
        setSoundButton();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void initData(PlayerInfo _selfInfo)
    {
        // Prefixes entries 0 and 1 of StaticText.PLAYER_SET_INFO to the nickname and uid.
        text_name.text = StaticText.PLAYER_SET_INFO[0] + _selfInfo.nickname;
        text_uid.text = StaticText.PLAYER_SET_INFO[1] + _selfInfo.uid;
    }

    public void PopSetCloseButtonClick()
    {
        SoundManager.instance.PlayNewAUD((int)BGM_AUD.BUTTON_POPPANEL_CLOSE);
        anim_pop_set.SetInteger("PopSetState", (int)AnimState.UI_off_switch); //設定參數
    }

    public void PopSetCloseEvent()
    {
        // Refreshes the player popup with PlayerManager's self info before opening it.
        MainMenuMain.instance.PopSetOpen(false);
        MainMenuMain.instance.panel_pop_player.UpdatePopPlayer(PlayerManager.Instance.SelfInfo);
        MainMenuMain.instance.PopPlayerOpen(true);
    }

    public void OnButtonMusicClick()
    {
        SoundManager.instance.PlayNewAUD((int)BGM_AUD.EFFECT_BUTTON_CLICK);
        // Sprite and background are updated after setMusic, so both follow the new flag: on plays
        // the music track, off stops it.
        SoundManager.instance.setMusic();
        setMusicButton();
        if (SoundManager.instance.isMusicOn)
        {
            SoundManager.instance.PlayBackground((int)BGM_AUD.TYPE_MUSIC);
        }
        else
        {
            SoundManager.instance.StopBackground();
        }
    }

    public void setMusicButton()
    {
        string resourceSBFileName = string.Empty;
        if (SoundManager.instance.isMusicOn)
        {
            resourceSBFileName = "p_set_button_on";
        }
        else
        {
            resourceSBFileName = "p_set_button_off";
        }
        btn_music.transform.GetComponent<Image>().overrideSprite = ToolFunc.loadSprite(resourceSBFileName);
    }

    public void OnButtonSoundClick()
    {
        SoundManager.instance.PlayNewAUD((int)BGM_AUD.EFFECT_BUTTON_CLICK);
        // Only the flag and the button sprite change here; nothing already playing is started or
        // stopped.
        SoundManager.instance.setSound();
        setSoundButton();
    }

    public void setSoundButton()
    {
        string resourceSBFileName = string.Empty;
        if (SoundManager.instance.isSoundOn)
        {
            resourceSBFileName = "p_set_button_on";
        }
        else
        {
            resourceSBFileName = "p_set_button_off";
        }
        btn_sound.transform.GetComponent<Image>().overrideSprite = ToolFunc.loadSprite(resourceSBFileName);
    }
}
