/*
 * Runs the login panel, where a user-agreement checkbox gates quick play. Update raises
 * androidSDKOK once the SDK reports a uid. Until then FastLogin_ButtonClick only asks the SDK to
 * log in; after that it registers the account and starts a chain of requests: Register, then
 * GetAllItems, then GetActivity, then InitCharacter. Each callback stores its response in the
 * shared managers and issues the next request only on success; a failed step shows header.desc as
 * a warning and the chain stops there. Offline and Gambling0 buttons skip the network and go
 * straight to loading screen 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Login : MonoBehaviour 
{    
    /// <summary>
    /// Decides whether the typed nickname is saved to PlayerPrefs once the activity data has
    /// arrived.
    /// </summary>
    public bool toggle_nickname;

    public Text nickname;
    public Text password;

    public Button btn_quickPlay;
    public Material myMaterial;

    public GameObject obj_userAgreement;           //用户协议对象
    bool readUserAgreement;                         //已阅读用户协议
    public Button btn_mark_userAgreement;
    public Image img_mark_userAgreement;
    public Button btn_text_userAgreement;
    public Text text_userAgreement;

    public GameObject panel_pop_userAgreement;
    public Button btn_close_userAgreement;

    /// <summary>
    /// Set to false by Start and to true by Update when the SDK uid appears; this class never
    /// clears it after that.
    /// </summary>
    bool androidSDKOK;

	// Use this for initialization
	void Start () 
    {
        // Opening the agreement also ticks its mark, so quick play starts out allowed.
        openUserAgreement(true);
        androidSDKOK = false;
        panel_pop_userAgreement.gameObject.SetActive(false);        
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Checked every frame, so the flag flips on the first frame in which the SDK uid is
        // non-empty.
        if (Quick_SDK.quick_uid != string.Empty && androidSDKOK == false)
        {
            androidSDKOK = true;
        }
	}

    private void openUserAgreement(bool _isOpen)
    {
        obj_userAgreement.SetActive(_isOpen);
        if (_isOpen)
        {
            readUserAgreement = true;
            img_mark_userAgreement.gameObject.SetActive(readUserAgreement);
            text_userAgreement.text = StaticText.LOGIN_USERAGREEMENT_TEXT;
        }
    }

    public void ClickUserAgreementMark()
    {
        // Flips the tick, then sets myMaterial on the quick play button when unticked and clears
        // it when ticked, so the button's look follows the checkbox.
        readUserAgreement = (readUserAgreement == false) ? true : false;
        img_mark_userAgreement.gameObject.SetActive(readUserAgreement);
        if (readUserAgreement)
            btn_quickPlay.image.material = null;
        else
            btn_quickPlay.image.material = myMaterial;
    }

    public void ClickUserAgreementText()
    {
        panel_pop_userAgreement.SetActive(true);
        // Opening the agreement text counts as reading it, so an unticked mark gets ticked.
        if (readUserAgreement == false)
            ClickUserAgreementMark();
    }

    public void ClickClosePopUserAgreement()
    {
        panel_pop_userAgreement.SetActive(false);
    }

    public void FastLogin_ButtonClick()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON, false);
        if (readUserAgreement)
        {
            if (androidSDKOK)
            {
                // SDK ready: the account name is built from the SDK uid, and OnRegisterComplete
                // goes on to the rest of the chain.
                Messager.Instance.Register(null, null, "Quick" + Quick_SDK.quick_uid, "0", OnRegisterComplete);
            }
            else
            {
                // SDK not ready: asks the SDK to log in and warns the user, who has to press again
                // once the uid has arrived.
                Quick_SDK.instance.onLogin();
                WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, StaticText.LOGIN_SDK_TISP);
            }
        }
        else
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, StaticText.LOGIN_USERAGREEMENT_TISP);
    }

    public void OnButtonClick_OffLineGame()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON, false);
        // Picks mode -1 and hides the login panel before showing loading screen 2, without
        // contacting the server.
        GameInfoManager.instance.setGameMode(-1);
        LogoMain.instance.OpenPanelLogin(false);
        LoadingManager.instance.ShowPanelLoading(2);
    }

    public void OnClick_Gambling0()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_BUTTON, false);
        // Unlike the offline button, this leaves the login panel open.
        GameInfoManager.instance.setGameMode(4);    // 百人牌九
        LoadingManager.instance.ShowPanelLoading(2);
    }

    private void OnRegisterComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            RegisterResp response = JsonParser.ToObject<RegisterResp>(s);
            // RegInfo must be stored here, because OnGetActivityComplete later reads its
            // accountid.
            PlayerManager.Instance.RegInfo = response.data;

            Messager.Instance.GetAllItems(OnGetAllItemsComplete);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    private void OnGetAllItemsComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            GetAllItemsResp response = JsonParser.ToObject<GetAllItemsResp>(s);
            GameInfoManager.instance.gameAllItemsData = response.data;

            Messager.Instance.GetActivity(OnGetActivityComplete);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    private void OnGetActivityComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            ActivityResp response = JsonParser.ToObject<ActivityResp>(s);
            GameInfoManager.instance.info_actData = response.data;

            // 存储寄存名; the password is never kept on the device
            if (toggle_nickname)
            {
                PlayerPrefs.SetString("loginNickname", nickname.text);
                PlayerPrefs.SetString("loginPassword", string.Empty);
            }
            else
            {
                PlayerPrefs.SetString("loginNickname", string.Empty);
                PlayerPrefs.SetString("loginPassword", string.Empty);
            }
            // Depends on RegInfo from OnRegisterComplete, so this request can only come after
            // registration.
            Messager.Instance.InitCharacter(PlayerManager.Instance.RegInfo.accountid, OnInitCharacterComplete);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    private void OnInitCharacterComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {            
            InitCharacterResp response = JsonParser.ToObject<InitCharacterResp>(s);
            PlayerManager.Instance.SelfInfo = response.data.role;
            PlayerManager.Instance.achievementsID = response.data.achievement;

            // Reports the role's sex, nickname and level to the SDK, then hides the login panel
            // and shows loading screen 1.
            Quick_SDK.instance.onEnterGame(PlayerManager.Instance.SelfInfo.sex, PlayerManager.Instance.SelfInfo.nickname, PlayerManager.Instance.SelfInfo.level);
            LogoMain.instance.OpenPanelLogin(false);
            LoadingManager.instance.ShowPanelLoading(1);
        }
        else
        {
            // On failure this step shows no warning: it picks mode 3, shows loading screen 2 and
            // resets the two tip flags in PlayerPrefs to 0.
            GameInfoManager.instance.setGameMode(3);    // 德州扑克
            LoadingManager.instance.ShowPanelLoading(2);
            PlayerPrefs.SetInt("NoticeTisp", 0);
            PlayerPrefs.SetInt("ActivityTisp", 0);
        }
    }

    private void OnGenerateCharacterComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            GenerateCharacterResp response = JsonParser.ToObject<GenerateCharacterResp>(s);
            PlayerManager.Instance.SelfInfo = response.data.role;
            PlayerManager.Instance.achievementsID = response.data.achievement;

            // On success this re-enters the chain at GetAllItems, which leads on to GetActivity
            // and InitCharacter.
            Messager.Instance.GetAllItems(OnGetAllItemsComplete);
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }
}
