using UnityEngine;

// BuglyUnity对外统一提供的API
public class BuglyUnity
{
    private const string BuglyAppIDForiOS = "YOUR_BUGLY_IOS_APP_ID";
    private const string BuglyAppIDForAndroid = "YOUR_BUGLY_ANDROID_APP_ID";          // 登陆http://bugly.qq.com/获得appID切换到你的应用，填写设置页面。
    private static BuglyUnity _instance;

    public static BuglyUnity Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BuglyUnity();
            }
            return _instance;
        }
    }

    // 整个游戏只需要初始化一次，最好在程序一开始的时候初始化，参数填写你的App ID
    public void InitBuglySDK()
    {
        BuglyAgent.ConfigDebugMode(false);

        ISdkAPI api = WindowsSdkAPI.instance;
#if UNITY_ANDROID
        // 初始化Bugly游戏上报
        BuglyAgent.InitWithAppId(BuglyAppIDForAndroid);
        api = AndroidSdkAPI.instance;
#elif UNITY_IPHONE
        // 初始化Bugly游戏上报
        BuglyAgent.InitWithAppId(BuglyAppIDForiOS);
#endif

        // 启用SemiAutomaticMode模式
        BuglyAgent.EnableExceptionHandler();

        string channel = string.Empty;
        string version = CApplication.GetAppVersion();
        BuglyAgent.ConfigDefault(channel, version, "gartara", 0L);
        BuglyAgent.PrintLog(LogSeverity.LogInfo, "Init the bugly sdk");
    }
}
