/*
 * Static wrapper that sends each event twice, on every platform: first as an Android plugin
 * message through a lazily created BaseSDK instance, then to TalkingDataiOS.
 */
using UnityEngine;
/// <summary>
/// TalkingData SDK 统计调用
/// </summary>
public class TalkingData : BaseSDK
{
    private static TalkingData instance_ = null;
    private static TalkingData instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new TalkingData();
            }
            return instance_;
        }
    }

    protected override string SdkMethodName()
    {
        return "com.gartara.plugins.talkingdata.TalkingDataFactory";
    }

    public static void OnRegister(string userId)
    {
        instance.SendAndroidMessage("onRegister", userId);
        TalkingDataiOS.onRegister(userId);
    }

    public static void OnLogin(string userId)
    {
        instance.SendAndroidMessage("onLogin", userId);
        TalkingDataiOS.onLogin(userId);
    }

    public static void OnCreateRole(string roleTalkingData)
    {
        instance.SendAndroidMessage("onCreateRole", roleTalkingData);
        TalkingDataiOS.onCreateRole(roleTalkingData);
    }

    /// <summary>
    /// The Android message carries the user, trade id and amount. The TalkingDataiOS call also gets
    /// a fixed "RMB" currency and the pay type.
    /// </summary>
    public static void OnPay(string userId, string trade_id, int pay_amount, string pay_type)
    {
        instance.SendAndroidMessage("onPay", userId, trade_id, pay_amount);
        TalkingDataiOS.OnPay(userId, trade_id, pay_amount, "RMB", pay_type);
    }
}
