// Stand-ins for the crash and analytics services (Bugly, Crasheye, Reyun): their native SDKs and
// servers are not rebuilt here. Each call is logged with its arguments, and nothing is sent.
using UnityEngine;

static class ServiceLog
{
	public static void Call(string service, string method, params object[] args)
	{
		Debug.Log(string.Format("[{0}] {1}({2})", service, method, string.Join(", ", args)));
	}
}

public static class BuglyAgent
{
	public static void InitWithAppId(string appId)
	{
		ServiceLog.Call("Bugly", "InitWithAppId", appId);
	}

	public static void ConfigDebugMode(bool enable)
	{
		ServiceLog.Call("Bugly", "ConfigDebugMode", enable);
	}

	public static void EnableExceptionHandler()
	{
		ServiceLog.Call("Bugly", "EnableExceptionHandler");
	}

	public static void ConfigDefault(string channel, string version, string user, long delay)
	{
		ServiceLog.Call("Bugly", "ConfigDefault", channel, version, user, delay);
	}

	public static void PrintLog(LogSeverity level, string message)
	{
		ServiceLog.Call("Bugly", "PrintLog", level, message);
	}
}

namespace CrasheyeLib
{
	public static class Crasheye
	{
		public static void RegisterLogCallback()
		{
			ServiceLog.Call("Crasheye", "RegisterLogCallback");
		}
	}
}

public class ReYun
{
	public static readonly ReYun Instance = new ReYun();

	public void setRegisterWithAccountID(string accountId, string gender, string serverId, string campaignId)
	{
		ServiceLog.Call("Reyun", "setRegisterWithAccountID", accountId, gender, serverId, campaignId);
	}

	public void setLoginWithAccountID(string accountId, int level, string serverId, string roleId)
	{
		ServiceLog.Call("Reyun", "setLoginWithAccountID", accountId, level, serverId, roleId);
	}

	public void setPaymentStart(string transactionId, string paymentType, string currencyType, int currencyAmount, float virtualCoinAmount, string itemName, int itemAmount)
	{
		ServiceLog.Call("Reyun", "setPaymentStart", transactionId, paymentType, currencyType, currencyAmount, virtualCoinAmount, itemName, itemAmount);
	}

	public void setPayment(string transactionId, string paymentType, string currencyType, int currencyAmount, float virtualCoinAmount, string itemName, int itemAmount, int level)
	{
		ServiceLog.Call("Reyun", "setPayment", transactionId, paymentType, currencyType, currencyAmount, virtualCoinAmount, itemName, itemAmount, level);
	}
}
