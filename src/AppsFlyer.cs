/*
 * Relays analytics events to a Java plugin on Android and to AppsFlyeriOS. Every call goes through
 * the lazily created singleton, which inherits SendAndroidMessage from BaseSDK. Each event method
 * except SetCustomerUserId forwards both to the Java plugin and to the matching AppsFlyeriOS
 * method.
 */
using UnityEngine;


public class AppsFlyer : BaseSDK
{

    static AppsFlyer _instance = null;
    public static AppsFlyer Instance
    {
        get
        {
            // Created on first access and then reused, so the static event methods all share one
            // object.
            if (_instance == null)
            {
                _instance = new AppsFlyer();
            }
            return _instance;
        }
    }

    protected override string SdkMethodName()
    {
        // Passed to SDKFactory.getPlugin to choose the Java plugin, and also used in the logged
        // package name.
        return "com.gartara.plugins.appsflyer.AppsFlyerFactory";
    }
        
    public void SetCustomerUserId(string userId)
    {
        Instance.SendAndroidMessage("setCustomerUserId", userId);
    }

    //支付成功
    public void PaySuccess(string accountid, SdkPayInfo payinfo)
    {
        // The four payment fields go as separate Java arguments in this order, so the Java method
        // must take them in the same order.
        Instance.SendAndroidMessage("setPaySuccess", payinfo.totalAmount, payinfo.productId, payinfo.productName, payinfo.currencyName);
        AppsFlyeriOS.PaySuccess(accountid, payinfo);
    }

    //start game
    public static void Launch()
    {
        Instance.SendAndroidMessage("Launch");

        AppsFlyeriOS.Launch();
    }

    //开始更新
    public static void UpdateSource()
    {
        Instance.SendAndroidMessage("UpdateSource");

        AppsFlyeriOS.UpdateSource();
    }

    //更新完成
    public static void UpdateSourceComplete()
    {
        Instance.SendAndroidMessage("UpdateSourceComplete");

        AppsFlyeriOS.UpdateSourceComplete();
    }

    //更新失败
    public static void UpdateSourceError(string error)
    {
        Instance.SendAndroidMessage("UpdateSourceError", error);

        AppsFlyeriOS.UpdateSourceError(error);
    }

    public static void CustomEvent(string eventName)
    {
        Instance.SendAndroidMessage("CustomEvent", eventName);

        AppsFlyeriOS.CustomEvent(eventName);
    }
}
