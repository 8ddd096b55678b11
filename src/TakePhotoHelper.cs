/*
 * Lazily created singleton that asks the Android plugin to take a photo by sending a "takePhoto"
 * message through BaseSDK.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class TakePhotoHelper : BaseSDK
{

    [DllImport("__Internal")]
    private static extern void IOSTakePhoto(int type,int width,int height,string imageName);

    private static TakePhotoHelper _instance = null;
    public static TakePhotoHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TakePhotoHelper();
            }
            return _instance;
        }
    }

    protected override string SdkMethodName()
    {
        return "com.gartara.plugins.customhead.CustomHeadFactory";
    }

    /// <summary>
    /// The defaults request a 100 by 100 image named avatar.jpg. All four arguments are forwarded
    /// in order through the singleton.
    /// </summary>
    public void TakePhoto(int type, int width = 100 , int height = 100, string imageName = "avatar.jpg")
    {
        LOG.Debug("TakePhoto");
		Instance.SendAndroidMessage("takePhoto",type, width, height, imageName);
    }

}
