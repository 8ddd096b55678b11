/*
 * Base for native Android plugins. A subclass names its plugin through SdkMethodName, sdkInstance
 * looks that plugin up through SDKFactory.getPlugin, and SendAndroidMessage logs and then calls
 * the named Java method. In the editor, calls are only logged.
 */
using UnityEngine;
using System;

public abstract class BaseSDK
{
    /// <summary>
    /// Looked up again on every read rather than cached. Any exception is logged and gives null, so
    /// the message is skipped.
    /// </summary>
    AndroidJavaObject sdkInstance
    {
        get
        {
            try
            {
                AndroidJavaClass ajc = new AndroidJavaClass("com.gartara.sdk.SDKFactory");
                if (ajc == null)
                    return null;

                return ajc.CallStatic<AndroidJavaObject>("getPlugin", SdkMethodName());
            }
            catch (Exception e)
            {
                LOG.LogWarning("[AndroidJavaObject sdkInstance]Exception:" + e, null);
            }
            return null;
        }
    }

    protected abstract string SdkMethodName();

    /// <summary>
    /// Used only for the debug log line.
    /// </summary>
    string SdkPackageName()
    {
       return "com.gartara.sdk.SDKFactory." + SdkMethodName();
    }

    public void SendAndroidMessage(string method, params object[] parameters)
    {
        LOG.Debug(string.Format("SDK:[{0}] call method:{1}", SdkPackageName(), method));

        if (Application.isEditor)
            return;

        // Reads the property twice, so each message does two plugin lookups.
        if (sdkInstance != null)
            sdkInstance.Call(method, parameters);
    }

    public T SendAndroidMessage<T>(string method, params object[] parameters)
    {
        LOG.Debug(string.Format("SDK:[{0}] call method:{1}", SdkPackageName(), method));

        // For example, T as int returns 0 here or when no plugin is found.
        if (Application.isEditor)
            return default(T);

        if (sdkInstance != null)
            return sdkInstance.Call<T>(method, parameters);

        return default(T);
    }
}
