/// <summary>
/// 版本号处理. Versions are dotted numbers, major.minor.patch.
/// </summary>
public static class VersionHelper
{
	/// <summary>
	/// Marks a version text; CApplication.Init adds it to the bundled version and strips it again.
	/// </summary>
	public const string version_prefix = "v";

	/// <summary>
	/// An int that orders versions: each of the three parts weighs more than all parts after it,
	/// e.g. "1.2.3" gives 1002003 and "1.2" gives 1002000. A part that is not a number counts as 0.
	/// </summary>
	public static int StrToInt(string version)
	{
		string[] parts = version.Split('.');
		int value = 0;
		for (int i = 0; i < 3; i++)
		{
			int part = 0;
			if (i < parts.Length)
			{
				int.TryParse(parts[i].Trim(), out part);
			}
			value = value * 1000 + part;
		}
		return value;
	}
}
