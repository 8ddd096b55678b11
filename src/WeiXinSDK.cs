/*
 * Static WeChat share helpers that forward each call, by Java method name, through a private
 * lazily created instance to BaseSDK's SendAndroidMessage. The SdkMethodName override supplies the
 * Java factory class name.
 */
using UnityEngine;

public class WeiXinSDK : BaseSDK {
   
	private static WeiXinSDK instance_ = null;
    private static WeiXinSDK instance {
        get {
            if(instance_ == null) {
                instance_ = new WeiXinSDK();
            }
            return instance_;
        }
    }

    protected override string SdkMethodName(){
        return "com.gartara.plugins.weixin.WeiXinFactory";
    }

    public static void InitWeiXinShare(string appId) {
        instance.SendAndroidMessage("initWXShare", appId);
    }

    public static void WeiXinShare() {
        instance.SendAndroidMessage("sendWXSceneTimeline");
    }

    public static void SetRoleName(string name) {
        instance.SendAndroidMessage("setWXRoleName", name);
    }

    public static void SetServerName(string name) {
        instance.SendAndroidMessage("setWXServerName", name);
    }

}
