/// <summary>
/// iOS side of each AppsFlyer event method; every body is empty, so these calls do nothing.
/// </summary>
public class AppsFlyeriOS
{
    public static void Launch()
    {
    }

    public static void UpdateSource()
	{
    }

    public static void UpdateSourceComplete()
	{
    }

    public static void UpdateSourceError(string error)
	{
    }

    public static void CustomEvent(string eventName)
	{
    }

    public static void PaySuccess(string accountid, SdkPayInfo payinfo)
	{
    }
}
