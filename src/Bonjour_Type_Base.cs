/*
 * Declares the abstract contract a platform SDK wrapper must fill in: setup and teardown, login
 * and logout, the personal center and floating toolbar, payment, sharing, local push, clipboard,
 * device info and friends. Most calls take or return their arguments as a U3DTypeBaseData
 * key-value bag. DoAnyFunction pairs a function name with such a bag for calls outside the fixed
 * set.
 */
using UnityEngine;

public abstract class Bonjour_Type_Base
{
    //初始化
    public abstract void initSDK();

    //打开登录
    public abstract void ShowLogin();

    /// <summary>
    /// Overload of ShowLogin that passes a login type as a string; which values it accepts is left
    /// to each subclass.
    /// </summary>
    public abstract void ShowLogin(string loginType);

    //打开登出界面
    public abstract void ShowLogout();

    //平台个人中心
    public abstract void ShowPersonCenter();

    //隐藏平台个人中心
    public abstract void HidePersonCenter();

    //打开浮动图标
    public abstract void ShowToolBar();

    //隐藏浮动界面
    public abstract void HideToolBar();

    //支付接口
    public abstract string PayItem(U3DTypeBaseData _in_pay);

    //获取登陆状态接口
    public abstract int LoginState();

    // 分享
    public abstract void ShowShare(U3DTypeBaseData _in_share);

    //设置角色数据
    public abstract void SetPlayerInfo(U3DTypeBaseData data);

    // 获取设置的用户数据
    public abstract U3DTypeBaseData GetUserData();

    // 获取平台设置的数据 
    public abstract U3DTypeBaseData GetPlatformData();
 
    // 复制到剪切板
    public abstract void CopyClipboard(U3DTypeBaseData data);

    // 是否存在正请求接口，just for requestType is payItem
    public abstract bool IsHasRequest(string requestType);

    // 销毁sdk
    public abstract void Destory();

    // 退出
    public abstract void ExitGame();

    /**
     *  DoAnyFunction接口 可以实现任意能力的调用
     */
    public abstract string DoAnyFunction(string funcName, U3DTypeBaseData _in_data);

    // 外设取得
    public abstract string DoPhoneInfo();

    // 本地推送接口
    public abstract void AddLocalPush(U3DTypeBaseData _push_data);
    /// <summary>
    /// Removal is keyed by a push id string rather than by the data object given to AddLocalPush.
    /// </summary>
    public abstract void RemoveLocalPush(string pushid);
    public abstract void RemoveAllLocalPush();

    // 用户好友
    public abstract void GetUserFriends();
}
