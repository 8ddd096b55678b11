/// <summary>
/// Static methods with empty bodies, so the calls TalkingData routes here have no effect.
/// </summary>
public class TalkingDataiOS
{

    public static void onRegister(string account)
    {
    }

    public static void onLogin(string account)
    {
    }

    public static void onCreateRole(string roleName)
    {
    }

    public static void OnPay(string account, string orderId, int amount, string currencyType, string payType)
    {

    }
}
