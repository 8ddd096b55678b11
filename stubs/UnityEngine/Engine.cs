// Stand-in for the Unity engine's static services, value types and assets: only the members the
// project's scripts call. The host program (example/ or a test) sets Application.platform,
// isEditor, dataPath and persistentDataPath, as the engine's player would.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Unity's names and numbers.
	/// </summary>
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static bool isEditor;
		public static string dataPath = AppContext.BaseDirectory;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "persistent");

		public static event Action quitting;

		public static void Quit()
		{
			if (quitting != null)
			{
				quitting();
			}
		}
	}

	/// <summary>
	/// Kept as "key=value" lines in a file under persistentDataPath, so a value lasts as long as the
	/// install does.
	/// </summary>
	public static class PlayerPrefs
	{
		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, string> Read()
		{
			if (!File.Exists(FilePath))
			{
				return new Dictionary<string, string>();
			}
			return File.ReadAllLines(FilePath).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value;
			return Read().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value.ToString();
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class Caching
	{
		public static bool CleanCache()
		{
			return true;
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
		}
	}

	public static class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();

		public static float realtimeSinceStartup
		{
			get { return (float)clock.Elapsed.TotalSeconds; }
		}

		public static float time
		{
			get { return realtimeSinceStartup; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }

		public string text
		{
			get { return System.Text.Encoding.UTF8.GetString(bytes); }
		}
	}

	/// <summary>
	/// Text assets are the files "path.txt" or "path.bytes" under the Resources folder beside the
	/// running program; prefabs are engine assets, which the host registers.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

		public static void RegisterPrefab(string path, Object prefab)
		{
			prefabs[path] = prefab;
		}

		public static Object Load(string path)
		{
			Object prefab;
			if (prefabs.TryGetValue(path, out prefab))
			{
				return prefab;
			}
			foreach (string ext in new[] { ".txt", ".bytes" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file))
				{
					return new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file) };
				}
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}
	}

	/// <summary>
	/// Reads "file://path" and "jar:file://zip!/entry" (a file inside the app package, as Unity's
	/// Android player serves it) at once; bytes is null when there is nothing to read.
	/// </summary>
	public class WWW
	{
		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("jar:file://"))
				{
					string[] parts = url.Substring("jar:file://".Length).Split(new[] { "!/" }, 2, StringSplitOptions.None);
					using (ZipArchive zip = ZipFile.OpenRead(parts[0]))
					using (Stream s = zip.GetEntry(parts[1]).Open())
					using (MemoryStream ms = new MemoryStream())
					{
						s.CopyTo(ms);
						bytes = ms.ToArray();
					}
				}
				else
				{
					bytes = File.ReadAllBytes(new Uri(url).LocalPath);
				}
			}
			catch (Exception e)
			{
				Debug.LogError("WWW " + url + ": " + e.Message);
			}
		}

		public bool isDone
		{
			get { return true; }
		}

		/// <summary>
		/// Empty when the read failed, as in Unity.
		/// </summary>
		public byte[] bytes { get; private set; } = new byte[0];
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1, 1, 1); }
		}

		public override string ToString()
		{
			return string.Format("({0}, {1}, {2})", x, y, z);
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}
	}

	/// <summary>
	/// Unity's names and numbers.
	/// </summary>
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8,
	}

	public abstract class PropertyAttribute : Attribute
	{
	}

	public enum TextureFormat
	{
		ARGB32 = 5,
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
		}

		/// <summary>
		/// No pixels are decoded: true when the data is PNG or JPEG.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			byte[] png = { 0x89, 0x50, 0x4E, 0x47 };
			byte[] jpeg = { 0xFF, 0xD8, 0xFF };
			return data != null && (data.Take(4).SequenceEqual(png) || data.Take(3).SequenceEqual(jpeg));
		}
	}
}

namespace UnityEngine.Networking
{
}
