/// <summary>
/// 日志输出. A message is formatted only when arguments are given, so a message holding braces
/// passes through as it is.
/// </summary>
public static class LOG
{
	public static void Debug(string fmt, params object[] args)
	{
		UnityEngine.Debug.Log(Format(fmt, args));
	}

	public static void Trace(string fmt, params object[] args)
	{
		UnityEngine.Debug.Log(Format(fmt, args));
	}

	public static void Log(string msg)
	{
		UnityEngine.Debug.Log(msg);
	}

	public static void LogWarning(string msg, params object[] args)
	{
		UnityEngine.Debug.LogWarning(Format(msg, args));
	}

	static string Format(string fmt, object[] args)
	{
		if (args == null || args.Length == 0)
		{
			return fmt;
		}
		return string.Format(fmt, args);
	}
}
