/*
 * Works out the app version and the resource server host once, when the class is first used, and
 * wraps calls into Android Java classes through AndroidJavaClass and AndroidJavaObject. Each value
 * is asked of the native SDK config first; if that gives nothing, it is read from a Resources text
 * asset. Other launcher code reads the two static fields, and InitRes may later overwrite version
 * with the cached manifest value. Several device queries return fixed placeholders instead of
 * calling native code.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;
using System.IO;
using LitJson;

public static class CApplication
{
	/// <summary>
	/// Set by Init with the version prefix stripped; InitRes replaces it with a cached manifest
	/// version that is not older.
	/// </summary>
	public static string version = string.Empty;
	public static string RES_SERVER_HOST = string.Empty;

	[DllImport("__Internal")]
	private static extern float IOSGetVersion ();

	[DllImport("__Internal")]
	private static extern IntPtr IOSGetIMEI ();

	[DllImport("__Internal")]
	private static extern IntPtr IOSGetIMSI ();

	[DllImport("__Internal")]
	private static extern IntPtr IOSGetNetwork ();

	[DllImport("__Internal")]
	private static extern IntPtr IOSGetCarriar ();

	[DllImport("__Internal")]
	private static extern string getIPv6 (string mHost, string mPort);

	[DllImport("__Internal")]
	private static extern string IOSLoadConfig ();

	[DllImport("__Internal")]
	private static extern bool IOSEnableLog ();

	[DllImport("__Internal")]
	private static extern string IOSGetAppName();
	[DllImport("__Internal")]
	private static extern string IOSGetEnglishAppName();

	[DllImport("__Internal")]
	private static extern float IOSGetBatteryLevel();
	
	[DllImport("__Internal")]
	private static extern string IOSGetResSeverHost();

	[DllImport("__Internal")]
	private static extern string IOSGetAppVersion();

	[DllImport("__Internal")]
	private static extern int IOSGetFileData (string filename, out IntPtr data);

	/// <summary>
	/// Init runs on the first access to any member, so its exception for an empty version fails the
	/// type initializer and every later use of the class.
	/// </summary>
	static CApplication ()
	{
		Init ();
	}

	public static void Init()
	{
		TextAsset txt = null;

		// Both sources go through the same prefix handling: the asset text gets the prefix added
		// here and removed again below, so a native value with or without the prefix ends up the
		// same.
		version = GetAppVersion ();
		if (string.IsNullOrEmpty (version)) {
			txt = Resources.Load ("version") as TextAsset;
			version = VersionHelper.version_prefix + txt.text;
			Resources.UnloadAsset (txt);
		}

		version = version.Replace ("\r", string.Empty).Replace ("\n", string.Empty).Trim ();
		if (version.StartsWith (VersionHelper.version_prefix)) {
			version = version.Substring (VersionHelper.version_prefix.Length);
		}
		if (string.IsNullOrEmpty (version)) {
			throw new Exception ("get app version is empty. please check version.txt");
		}
		
		// In the editor the native lookup is skipped, so the host always comes from the url asset
		// there.
		if (!Application.isEditor) RES_SERVER_HOST = GetResSeverHost ();//尝试通过原生插件动态获得服务器IP地址
		if (string.IsNullOrEmpty (RES_SERVER_HOST)) {
			//加在静态资源配置文件，获得服务器IP
			txt = Resources.Load ("url") as TextAsset;
			StringReader sr = new StringReader (txt.text);
			// Takes the first line that is not a comment and not blank. For example "#main\n\n
			// host:80" gives "host:80". Lines are tested for "#" before trimming, so an indented
			// "#" line is kept. If no line qualifies, ReadLine ends the loop with null and
			// RES_SERVER_HOST is left null.
			while ((RES_SERVER_HOST = sr.ReadLine ()) != null) {
				if (RES_SERVER_HOST.StartsWith ("#")) 
					continue;
				RES_SERVER_HOST = RES_SERVER_HOST.Trim (new char[]{' ', '\t'});
				if (string.IsNullOrEmpty (RES_SERVER_HOST))
					continue;
				break;
			}
			sr.Close ();
		}

		Resources.UnloadAsset (txt);
	}
	/// <summary>
	/// Each wrapper creates the Java class reference inside a using block, so it is disposed right
	/// after the single static call.
	/// </summary>
	public static int GetBatteryLevel()
	{
		using (var content = new AndroidJavaClass("com.gartara.util.Content")) {
			return  content.CallStatic<int> ("getBatteryLevel");
		}
	}
	
	public static string GetEnglishApplicationName()
	{
		using (var content = new AndroidJavaClass("com.gartara.util.Content")) {
			return content.CallStatic<string>("getEnglishApplicationName");
		}
	}
	
	public static string GetApplicationName()
	{
		using (var content = new AndroidJavaClass("com.gartara.util.Content")) {
			return content.CallStatic<string>("getApplicationName");
		}
	}
	/// <summary>
	/// These return fixed values on every platform and make no native call.
	/// </summary>
	public static string GetSystemModel ()
	{
		return "unknown";
	}
	
	public static string GetIMEI ()
	{
		return "unknown";
	}
	
	public static string GetIMSI ()
	{
		return "unknown";
	}
	
	public static string GetCarriar ()
	{
		return "unknown";
	}
	
	public static string GetNetwork ()
	{
		return "unknown";
	}
	
	public static bool IsFastMobileNetwork ()
	{
		return false;
	}
	
	public static void StartPushService ()
	{
		using (AndroidJavaClass mClass = new AndroidJavaClass("com.gartara.util.GartaraNotifyService")) {
			mClass.CallStatic("startService");
		}
	}
	
	public static void StopPushService ()
	{
		using (AndroidJavaClass mClass = new AndroidJavaClass("com.gartara.util.GartaraNotifyService")) {
			mClass.CallStatic("stopService");
		}
	}
	
	public static long GetAvailMemeryKB()
	{
		using (AndroidJavaClass mClass = new AndroidJavaClass("com.gartara.util.MemeryCheck")) {
			return mClass.CallStatic<long>("getAvailMemeryKB");
		}
	}

	/// <summary>
	/// Reads the "version" key from the config of the SDK proxy; returns empty when getProxy gives
	/// no object.
	/// </summary>
	public static string GetAppVersion()	//android get app version
	{
		AndroidJavaClass cls = new AndroidJavaClass ("com.gartara.sdk.SDKFactory");
		if (cls == null) {
			return string.Empty;
		}
		AndroidJavaObject proxy = cls.CallStatic<AndroidJavaObject> ("getProxy");
		if (proxy != null) {
			return proxy.Call<string> ("getConfig", "version");
		}
		return string.Empty;
	}
	public static int GetAppVersionCode ()
	{
		using (AndroidJavaClass content = new AndroidJavaClass("com.gartara.util.Content")) {
			return content.CallStatic<int>("getAppVersionCode");
		}
	}
	public static long GetAppMemeryKB ()
	{
		using (AndroidJavaClass mClass = new AndroidJavaClass("com.gartara.util.MemeryCheck")) {
			return mClass.CallStatic<long> ("getAppMemeryKB");
		}
	}
	
	/// <summary>
	/// Looks up the splash plugin by class name and calls onHideSplash on it; any exception is
	/// logged and not rethrown.
	/// </summary>
	public static void HideSplash ()
	{
		LOG.Debug ("[HideSplash]");
		try{
			AndroidJavaClass cls = new AndroidJavaClass ("com.gartara.sdk.SDKFactory");
			if (cls == null) {
				return;
			}
			AndroidJavaObject o = cls.CallStatic<AndroidJavaObject> ("getPlugin", new object[]{"com.gartara.plugins.splash.SplashFactory"});
			if (o != null) {
				o.Call ("onHideSplash");
			}
		}catch(Exception err) {
			LOG.Log ("[HideSplash]Exception:" + err);
		}
	}
	
	/// <summary>
	/// Does no lookup and ignores the port: host "a.b" gives "a.b&amp;&amp;ipv4".
	/// </summary>
	public static string GetIPv6 (string mHost, string mPort)
	{
		return mHost + "&&ipv4";
	}
	
	public static void Vibrate ()
	{
		Handheld.Vibrate ();
	}
	
	public static string LoadConfig ()
	{
		return string.Empty;
	}
	
	/// <summary>
	/// Reads the "debug" config key; Convert.ToBoolean accepts "true" or "false" in any case and
	/// throws FormatException for other text such as "1".
	/// </summary>
	public static bool EnableLog ()
	{
		bool prj_debug = false;
		AndroidJavaClass cls = new AndroidJavaClass ("com.gartara.sdk.SDKFactory");
		if (cls == null)
			return false;
		AndroidJavaObject proxy = cls.CallStatic<AndroidJavaObject> ("getProxy");
		if (proxy != null) {
			string debug = proxy.Call<string> ("getConfig", "debug");
			if (!string.IsNullOrEmpty (debug)) {
				prj_debug = Convert.ToBoolean (debug);
			}
		}
		return prj_debug;
	}
	
	/// <summary>
	/// Reads the "url" config key; Init uses this on devices before falling back to the url asset.
	/// </summary>
	public static string GetResSeverHost ()
	{
		AndroidJavaClass cls = new AndroidJavaClass ("com.gartara.sdk.SDKFactory");
		if (cls == null) {
			return string.Empty;
		}
		AndroidJavaObject proxy = cls.CallStatic<AndroidJavaObject> ("getProxy");
		if (proxy != null) {
			return proxy.Call<string> ("getConfig", "url");
		}
		return string.Empty;
	}

	/// <summary>
	/// Returns null both for an empty byte array and for any exception, which is logged as a
	/// warning, so callers only need a null check.
	/// </summary>
	public static byte[] GetPlatformAssetFile(string filePath)
	{
		try
		{
			using (AndroidJavaClass mClass = new AndroidJavaClass("com.gartara.util.Content"))
			{
				byte[] bytes = mClass.CallStatic<byte[]>("getFileData", filePath);
				if (bytes.Length == 0)
				{
					return null;
				}
				return bytes;
			}
		}
		catch (Exception e)
		{
			LOG.LogWarning(string.Format("GetPlatformAssetFile error:filepath={0}  error={1}", filePath, e.Message));
			return null;
		}
	}

	public static void AndroidClassCall(string class_name, string method_name, params object[] args)
	{
		using (AndroidJavaClass mClass = new AndroidJavaClass(class_name)) {
			mClass.CallStatic (method_name, args);
		}
	}

	public static T AndroidClassCall<T>(string class_name, string method_name, params object[] args)
	{
		using (AndroidJavaClass mClass = new AndroidJavaClass(class_name)) {
			return mClass.CallStatic<T> (method_name, args);
		}
	}

	/// <summary>
	/// The object overloads do nothing, or return default(T), when obj is not an AndroidJavaObject.
	/// </summary>
	public static void AndroidObjectCall(object obj, string method_name, params object[] args)
	{
		AndroidJavaObject o = obj as AndroidJavaObject;
		if (o == null)
			return ;
		o.Call(method_name, args);
	}
	public static T AndroidObjectCall<T>(object obj, string method_name, params object[] args)
	{
		AndroidJavaObject o = obj as AndroidJavaObject;
		if (o == null)
			return default(T);
		return o.Call<T> (method_name, args);
	}

	/// <summary>
	/// Calls the method on UnityPlayer.currentActivity; both Java references are disposed
	/// afterwards.
	/// </summary>
	public static void MainActivityCall(string methodName, params object[] args)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call(methodName,  args);
			}
		}
	}

	/// <summary>
	/// Returns the current activity, or null if the lookup throws; the caller owns the returned
	/// reference.
	/// </summary>
	public static AndroidJavaObject GetJavaObject()
	{
		try {
			AndroidJavaClass jcPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			return jcPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		} catch(Exception) {
			return null;
		}
	}

	public static AndroidJavaClass GetJavaClass(string className)
	{
		try {
			return new AndroidJavaClass(className);
		} catch(Exception) {
			return null;
		}
	}

	/// <summary>
	/// Calls getMetaDataValue with the given name through the class reference from GetJavaClass.
	/// </summary>
	public static string GetAndroidMetadata(string metaDataName) //from android manefest.
	{
		using (AndroidJavaClass jclass = CApplication.GetJavaClass("com.gartara.util.Content")) {
			return jclass.CallStatic<string>("getMetaDataValue", metaDataName);
		}
	}
}
