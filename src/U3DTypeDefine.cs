/*
 * Holds constant strings: an SDK version label, a notify class name, a config file path and
 * Android's UnityPlayer class name.
 */
using UnityEngine;

public class U3DTypeDefine {

    public const string U3D_SDK_VERSION = "VERSION_1.3";

    public const string NOTIFY_CLASS = "U3DTypeSDK";

	public const string Type_SDK_CONFIG_PATH = "/Type_u3d/recourse/TypeSDKConfig.xml";

	public const string UNIYT_TO_ANDROID_CLASS = "com.unity3d.player.UnityPlayer";

}
