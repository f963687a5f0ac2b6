/*
 * Drives the logo scene: it exposes itself through a static instance, shows the login panel at
 * startup, initializes shared managers, starts two analytics sessions tagged with the SDK channel
 * name, and passes the Escape key to the SDK exit call.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoMain : MonoBehaviour
{
    public static LogoMain instance;
    public GameObject panel_logo0;  
    public GameObject panle_login;      //登陆画面

    void Awake()
    {
        // Set first, so that Panel_Login and Panel_Logo0 can reach this object through instance.
        instance = this;
        Logo0Open(false);
        OpenPanelLogin(true);
        WarningManager.instance.InitData();
        GetItemManager.instance.InitData();
        NetDisconnectionManager.instance.InitData();
        LoadingManager.instance.InitData();
        GameParam.instance.InitData();
        SoundManager.instance.PlayBackground((int)BGM_AUD.TYPE_MUSIC);        
    }

    void Start () 
    {        
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "Quick_SDK_" + Quick_SDK.instance.getChannelName());
        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "Quick_SDK_" + Quick_SDK.instance.getChannelName());
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Quick_SDK.instance.onExit();
        }
    }

    public void Logo0Open(bool _isActive)
    {
        panel_logo0.SetActive(_isActive);
    }

    public void OpenPanelLogin(bool _isActive)
    {
        panle_login.SetActive(_isActive);        
    }   
}
