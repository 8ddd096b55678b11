// Stand-in for Unity's Android player class (com.unity3d.player.UnityPlayer). The activity is not
// rebuilt: currentActivity is a plain Java object with no methods, so the JNI stand-in logs every
// call made on it with its arguments and answers default.
using com.gartara.sdk;

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static readonly object currentActivity = new JavaObject("com.unity3d.player.UnityPlayerActivity");
	}
}
