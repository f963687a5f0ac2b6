/*
 * Registers an account from a typed name and a password entered twice. OnClick_FillAccount
 * validates the input and sends it through Messager, together with the mac value kept in
 * PlayerManager's RegInfo. OnFillAccountComplete then stores the reply data as the new RegInfo.
 * Closing takes two steps: OnClick_Close plays the off animation, and Event_Close hides the panel
 * and reopens the player popup.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

//===============================================================================
//通行证注册信息
//===============================================================================

public class Panel_Pop_AccountInfo : MonoBehaviour {

    //动画控件
    private Animator _anim;
    //账号文本框
    public InputField input_account;
    //密码文本框
    public InputField input_password;
    //第2次密码文本框
    public InputField input_passwordAgain;


    void Awake()
    {
        _anim = transform.GetComponent<Animator>();
        _anim.Play("AccountInfoOn");
    }

	void Start () {
	
	}

	void Update () {
	
	}

    //初始化界面数据
    public void InitData()
    {
    }

    //点击了完成
    public void OnClick_FillAccount()
    {
        // The checks below run in order and stop at the first failure, so only one warning shows.
        // Both lengths must be 5 to 17 characters because both bounds are strict, so empty text
        // fails.
        Debug.Log("OnClick_FillAccount");
        
        //判断账号名是否符合规则
        if (input_account.text.Length > 4 && input_account.text.Length < 18)
        {
            //判断密码字符数是否符合规则
            if (input_password.text.Length > 4 && input_password.text.Length < 18)
            {
                //判断2次密码是否符合规则
                if (input_password.text.Equals(input_passwordAgain.text))
                {
                    string mac = PlayerManager.Instance.RegInfo.mac;
                    Messager.Instance.FillAccount(input_account.text, input_password.text, mac, OnFillAccountComplete);
                }
                else
                {
                    WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "两次密码输入不一致！");
                }
            }
            else
            {
                WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "密码长度不符合要求！");
            }           
        }
        else
        {
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "账号长度不符合要求！");
        }
    }

    //账号,密码注册
    public void OnFillAccountComplete(Header header, string s)
    {
        if (header.code == Header.SUCCEED)
        {
            FillAccountResp resp = JsonParser.ToObject<FillAccountResp>(s);
            PlayerManager.Instance.RegInfo = resp.data;
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, "注册成功！");
            // This only starts the off animation; the panel stays active until Event_Close runs.
            OnClick_Close();
        }
        else
        {
            // On failure the server's desc is shown, and the typed input stays for another try.
            WarningManager.instance.ShowWarning(WarningManager.WARNING_TYPE_0, header.desc);
        }
    }

    //点击了关闭按钮
    public void OnClick_Close()
    {
        SoundManager.instance.PlayNewAUD(SoundType.SOUND_IN_UI_FALSE, false);
        _anim.Play("AccountInfoOff");
    }

    //关闭处理
    public void Event_Close()
    {
        gameObject.SetActive(false);
        // The player popup is refreshed from SelfInfo, not from the RegInfo replaced on success.
        MainMenuMain.instance.panel_pop_player.UpdatePopPlayer(PlayerManager.Instance.SelfInfo);
        MainMenuMain.instance.PopPlayerOpen(true);
    }
}
