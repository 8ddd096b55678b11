using UnityEngine;
using System.IO;

/// <summary>
/// 本地缓存目录, rooted at Application.persistentDataPath.
/// </summary>
public static class CDirectory
{
	public static void Init()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
	}

	public static string MakeCachePath(string name)
	{
		return Path.Combine(Application.persistentDataPath, name);
	}

	/// <summary>
	/// Deletes the folder with all it holds, where it exists.
	/// </summary>
	public static void ClearCachePath(string name)
	{
		string path = MakeCachePath(name);
		if (Directory.Exists(path))
		{
			Directory.Delete(path, true);
		}
	}
}
