/*
 * Wraps the GCloudVoice engine's message mode so the game can record, send and play push-to-talk
 * voice messages through static members. All of them share one engine and one local recording
 * file. Init prepares the directory for that file, RegisterListener attaches the completion
 * handlers, and SetOpenID configures the engine and applies for a message key. StartTalk records
 * into the file, and SendTalk stops and uploads it; the upload handler then stores the returned
 * file ID and passes it to sendFileCompleteCallback. Play either replays the local file when the
 * requested ID is the cached one, or downloads it, and the download handler plays it once done.
 */
using System;
using System.IO;
using UnityEngine;
using gcloud_voice;

public class GCloudVoiceSDK : BaseSDK {
    public const int MAX_RECORDING_TIME = 60;

    private static GCloudVoiceSDK instance_;
    private static string recordDir;
    private static string recordFile;
    private static bool initialized;
    private static bool registerListenered;
    /// <summary>
    /// ID of the message currently held in recordFile. It is emptied when a new recording starts or
    /// a transfer fails, so Play replays locally only when the file really matches.
    /// </summary>
    private static string currentShareFileID;
    private static string currentOpenID;
    private static float startTalkTime;
    private static float endTalkTime;
    private static bool _isTalking;
    private static bool _isFilePlaying;
    /// <summary>
    /// Set to true only when the key application succeeds and never reset here.
    /// </summary>
    private static bool _applyMessageKeySucc;

    public static SendFileCompleteCallback sendFileCompleteCallback;

    private static string appID = "YOUR_APP_ID";
    private static string appKey = "YOUR_APP_KEY";

    public delegate void SendFileCompleteCallback(string id);

    /// <summary>
    /// Lazily created instance, used only so static code can reach SendAndroidMessage.
    /// </summary>
    private static GCloudVoiceSDK instance
    {
        get {
            if (instance_ == null) {
                instance_ = new GCloudVoiceSDK();
            }
            return instance_;
        }
    }

    protected override string SdkMethodName()
    {
        return "com.gartara.plugins.gcloudvoice.GCloudVoiceFactory";
    }

    public static bool IsTalking
    {
        get { return _isTalking; }
    }

    public static bool IsFilePlaying
    {
        get { return _isFilePlaying; }
    }

    public static bool ApplyMessageKeySucc
    {
        get { return _applyMessageKeySucc; }
    }

    public static bool IsVoiceSupported
    {
        // Always true, so every IsVoiceSupported guard in this class passes.
        get { return true; }
    }

    public static void Init()
    {
        if (!IsVoiceSupported) {
            return;
        }
        if (initialized) {
            return;
        }
        // Set before the directory is created, so a failed creation is not retried on a later Init
        // call.
        initialized = true;
        recordDir = Application.persistentDataPath + "/voice";
        recordFile = Application.persistentDataPath + "/voice/voice.amr";
        Log("录音文件保存路径：" + recordFile);
        Log("存放目录是否存在：" + Directory.Exists(recordDir));
        try {
            if (!Directory.Exists(recordDir)) {
                Directory.CreateDirectory(recordDir);
            }
        } catch (UnauthorizedAccessException ex) {
            Debug.Log("创建目录失败！" + recordDir);
            Log(ex.Message);
            Log(ex.StackTrace);
        }
    }

    public static void RegisterListener()
    {
        if (!IsVoiceSupported) {
            return;
        }
        if (registerListenered) {
            return;
        }
        // The flag keeps the handlers from being subscribed twice, which would run each callback
        // twice per event.
        registerListenered = true;
        IGCloudVoice engine = GCloudVoice.GetEngine();
        engine.OnApplyMessageKeyComplete += OnApplyMessageKeyComplete;
        engine.OnUploadReccordFileComplete += OnUploadReccordFileComplete;
        engine.OnDownloadRecordFileComplete += OnDownloadRecordFileComplete;
        engine.OnPlayRecordFilComplete += OnPlayRecordFilComplete;
    }

    public static void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("Voice OnApplicationPause: " + pauseStatus);
        IGCloudVoice engine = GCloudVoice.GetEngine();
        if (engine == null) {
            return;
        }
        if (pauseStatus) {
            engine.Pause();
        } else {
            engine.Resume();
        }
    }

    private static void OnApplyMessageKeyComplete(IGCloudVoice.GCloudVoiceCompleteCode code)
    {
        if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_MESSAGE_KEY_APPLIED_SUCC) {
            Log("【GCloudVoiceSDK】获取authkey成功!");
            _applyMessageKeySucc = true;
        } else {
            Log("【GCloudVoiceSDK】获取authkey失败! code=" + code);
        }
    }

    private static void OnUploadReccordFileComplete(IGCloudVoice.GCloudVoiceCompleteCode code, string filepath, string fileid)
    {
        Log("【GCloudVoiceSDK】OnUploadReccordFileComplete() code=" + code + ", filepath=" + filepath + ", fileid=" + fileid);
        if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE) {
            Log("【GCloudVoiceSDK】上传录音文件成功!");
            // The ID is cached because recordFile still holds the audio just uploaded, so playing
            // this ID later can skip the download.
            currentShareFileID = fileid;
            if (sendFileCompleteCallback != null) {
                sendFileCompleteCallback(currentShareFileID);
            }
        } else {
            currentShareFileID = string.Empty;
            Log("【GCloudVoiceSDK】上传录音文件失败!");
        }
    }

    private static void OnDownloadRecordFileComplete(IGCloudVoice.GCloudVoiceCompleteCode code, string filepath, string fileid)
    {
        Log("【GCloudVoiceSDK】OnDownloadRecordFileComplete() code=" + code + ", filepath=" + filepath + ", fileid=" + fileid);
        if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE) {
            Log("【GCloudVoiceSDK】下载录音文件成功!");
            currentShareFileID = fileid;
            // The download was written into recordFile, so playing that file plays the downloaded
            // message.
            PlayRecordedFile();
        } else {
            currentShareFileID = string.Empty;
            Log("【GCloudVoiceSDK】下载录音文件失败!");
        }
    }

    private static void OnPlayRecordFilComplete(IGCloudVoice.GCloudVoiceCompleteCode code, string filepath)
    {
        if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_PLAYFILE_DONE) {
            Log("【GCloudVoiceSDK】正常播放完毕!");
        } else {
            Log("【GCloudVoiceSDK】播放失败! code=" + code);
        }
        // Cleared on every completion code, success or failure, matching the flag set in
        // PlayRecordedFile.
        _isFilePlaying = false;
    }

    public static void SetOpenID(string openID)
    {
        if (!IsVoiceSupported) {
            return;
        }
        // A repeated openID returns early so the engine is not set up again; since currentOpenID
        // starts null, a first call with null also returns here.
        if (currentOpenID == openID) {
            return;
        }
        Log("【GCloudVoiceSDK】SetOpenId() openID=" + openID);
        currentOpenID = openID;
        // On Android the credentials come from the native plugin's config and overwrite the static
        // values; other platforms use the initial values.
        if (Application.platform == RuntimePlatform.Android) {
            appID = instance.SendAndroidMessage<string>("getConfig", new object[] { "AppID" });
            appKey = instance.SendAndroidMessage<string>("getConfig", new object[] { "AppKey" });
        }
        GCloudVoice.GetEngine().SetAppInfo(appID, appKey, openID);
        GCloudVoice.GetEngine().Init();
        GCloudVoice.GetEngine().EnableLog(true);
        GCloudVoice.GetEngine().SetMode(GCloudVoiceMode.Messages);
        GCloudVoice.GetEngine().SetMaxMessageLength(60000);
        GCloudVoice.GetEngine().ApplyMessageKey(6000);
    }

    private static void StartRecording()
    {
        GCloudVoice.GetEngine().StartRecording(recordFile);
    }

    private static void StopRecording()
    {
        GCloudVoice.GetEngine().StopRecording();
    }

    private static void UploadRecordedFile()
    {
        // Upload and download both use recordFile, so a download replaces the user's own last
        // recording.
        GCloudVoice.GetEngine().UploadRecordedFile(recordFile, 60000);
    }

    private static void DownloadRecordedFile(string shareFileID)
    {
        GCloudVoice.GetEngine().DownloadRecordedFile(shareFileID, recordFile, 60000);
    }

    private static void PlayRecordedFile()
    {
        GCloudVoice.GetEngine().PlayRecordedFile(recordFile);
        // Set as soon as playback is requested, before the engine reports anything;
        // OnPlayRecordFilComplete clears it.
        _isFilePlaying = true;
    }

    private static void StopPlayFile()
    {
        GCloudVoice.GetEngine().StopPlayFile();
    }

    public static int GetMicLevel()
    {
        return GCloudVoice.GetEngine().GetMicLevel();
    }

    public static void Poll()
    {
        if (!IsVoiceSupported) {
            return;
        }
        GCloudVoice.GetEngine().Poll();
    }

    public static void StartTalk()
    {
        if (!IsVoiceSupported) {
            return;
        }
        // Both times are set equal, so GetTalkTime reports the live elapsed time until SendTalk or
        // CancelTalk moves endTalkTime past startTalkTime.
        endTalkTime = startTalkTime = Time.time;
        _isTalking = true;
        // The new recording overwrites recordFile, which then no longer holds the cached message.
        currentShareFileID = string.Empty;
        StartRecording();
    }

    public static void SendTalk()
    {
        if (!IsVoiceSupported) {
            return;
        }
        endTalkTime = Time.time;
        _isTalking = false;
        StopRecording();
        UploadRecordedFile();
    }

    public static void CancelTalk()
    {
        if (!IsVoiceSupported) {
            return;
        }
        endTalkTime = Time.time;
        _isTalking = false;
        StopRecording();
    }

    /// <summary>
    /// Example: StartTalk at 10.0 and now 13.5 gives 3.5; after SendTalk at 14.0 it stays 4.0. If
    /// talk ends in the same frame it started, the times are equal and the live value is returned.
    /// </summary>
    public static float GetTalkTime()
    {
        if (endTalkTime > startTalkTime) {
            return endTalkTime - startTalkTime;
        }
        return Time.time - startTalkTime;
    }

    public static void Play(string shareFileID)
    {
        if (!IsVoiceSupported) {
            return;
        }
        if (string.IsNullOrEmpty(shareFileID)) {
            return;
        }
        // The local file is reused only when the ID matches the cached one and the file still
        // exists on disk.
        if (currentShareFileID == shareFileID && File.Exists(recordFile)) {
            PlayRecordedFile();
        } else {
            DownloadRecordedFile(shareFileID);
        }
    }

    public static void Stop()
    {
        if (!IsVoiceSupported) {
            return;
        }
        // Stops recording without uploading, and also stops any playback.
        _isTalking = false;
        StopRecording();
        StopPlayFile();
    }

    private static void Log(string s)
    {
        Debug.Log(s);
    }
}
