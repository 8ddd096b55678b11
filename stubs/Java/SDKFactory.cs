// Stand-in for the Java side of the Android plug-ins (com.gartara.sdk.SDKFactory in the app
// package). The channel's sign-in, billing and config are not rebuilt: getPlugin and getProxy
// hand out a plain Java object that has no methods, so the JNI stand-in logs every call made on
// it with its arguments and answers default (no config values, no callbacks; a payment never
// succeeds).
namespace com.gartara.sdk
{
	public static class SDKFactory
	{
		public static object getPlugin(string name)
		{
			return new JavaObject(name);
		}

		public static object getProxy()
		{
			return new JavaObject("com.gartara.sdk.SDKProxy");
		}
	}

	/// <summary>
	/// A Java object with no callable methods; its name is what the JNI log shows.
	/// </summary>
	public class JavaObject
	{
		readonly string className;

		public JavaObject(string className)
		{
			this.className = className;
		}

		public override string ToString()
		{
			return className;
		}
	}
}
