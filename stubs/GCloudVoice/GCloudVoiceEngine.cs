// Stand-in for the GCloud voice engine (a native SDK and its voice-message service), written from
// what GCloudVoiceSDK calls. A small working replacement: recording writes a file (the
// microphone's stand-in), upload stores a copy under a new file id in a local store folder,
// download copies a stored file back. Every completion is queued and delivered by Poll(), with a
// failure code where its condition fails.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace gcloud_voice
{
	public enum GCloudVoiceMode
	{
		RealTime,
		Messages,
	}

	public abstract class IGCloudVoice
	{
		public enum GCloudVoiceCompleteCode
		{
			GV_ON_MESSAGE_KEY_APPLIED_SUCC,
			GV_ON_MESSAGE_KEY_APPLIED_FAIL,
			GV_ON_UPLOAD_RECORD_DONE,
			GV_ON_UPLOAD_RECORD_FAIL,
			GV_ON_DOWNLOAD_RECORD_DONE,
			GV_ON_DOWNLOAD_RECORD_FAIL,
			GV_ON_PLAYFILE_DONE,
			GV_ON_PLAYFILE_FAIL,
		}

		public delegate void ApplyMessageKeyCompleteHandler(GCloudVoiceCompleteCode code);
		public delegate void UploadReccordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);
		public delegate void DownloadRecordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);
		public delegate void PlayRecordFilCompleteHandler(GCloudVoiceCompleteCode code, string filepath);

		public event ApplyMessageKeyCompleteHandler OnApplyMessageKeyComplete;
		public event UploadReccordFileCompleteHandler OnUploadReccordFileComplete;
		public event DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete;
		public event PlayRecordFilCompleteHandler OnPlayRecordFilComplete;

		protected void ApplyMessageKeyComplete(GCloudVoiceCompleteCode code)
		{
			if (OnApplyMessageKeyComplete != null) OnApplyMessageKeyComplete(code);
		}

		protected void UploadComplete(GCloudVoiceCompleteCode code, string filepath, string fileid)
		{
			if (OnUploadReccordFileComplete != null) OnUploadReccordFileComplete(code, filepath, fileid);
		}

		protected void DownloadComplete(GCloudVoiceCompleteCode code, string filepath, string fileid)
		{
			if (OnDownloadRecordFileComplete != null) OnDownloadRecordFileComplete(code, filepath, fileid);
		}

		protected void PlayComplete(GCloudVoiceCompleteCode code, string filepath)
		{
			if (OnPlayRecordFilComplete != null) OnPlayRecordFilComplete(code, filepath);
		}

		public abstract void SetAppInfo(string appID, string appKey, string openID);
		public abstract void Init();
		public abstract void EnableLog(bool enable);
		public abstract void SetMode(GCloudVoiceMode mode);
		public abstract void SetMaxMessageLength(int msTime);
		public abstract void ApplyMessageKey(int msTimeout);
		public abstract void StartRecording(string filePath);
		public abstract void StopRecording();
		public abstract void UploadRecordedFile(string filePath, int msTimeout);
		public abstract void DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout);
		public abstract void PlayRecordedFile(string downloadFilePath);
		public abstract void StopPlayFile();
		public abstract int GetMicLevel();
		public abstract void Pause();
		public abstract void Resume();
		public abstract void Poll();
	}

	public class GCloudVoiceEngine : IGCloudVoice
	{
		readonly List<Action> completions = new List<Action>();
		bool hasAppInfo;
		bool initialized;
		bool paused;

		string StoreDir
		{
			get { return Path.Combine(Application.persistentDataPath, "gcloud_voice_store"); }
		}

		/// <summary>
		/// The SDK uses appKey to authorize the app; here it is ignored, and ApplyMessageKey later
		/// succeeds only if both appID and openID were non-empty.
		/// </summary>
		public override void SetAppInfo(string appID, string appKey, string openID)
		{
			hasAppInfo = !string.IsNullOrEmpty(appID) && !string.IsNullOrEmpty(openID);
		}

		public override void Init()
		{
			initialized = true;
		}

		public override void EnableLog(bool enable)
		{
		}

		public override void SetMode(GCloudVoiceMode mode)
		{
		}

		/// <summary>
		/// The SDK caps a recorded message at this length; here the value is ignored, and
		/// StartRecording writes a file of the same size however long the recording lasts.
		/// </summary>
		public override void SetMaxMessageLength(int msTime)
		{
		}

		/// <summary>
		/// The SDK asks its server for the key within msTimeout; here no request is made and the
		/// timeout is ignored, so success needs only SetAppInfo's two ids and an earlier Init.
		/// </summary>
		public override void ApplyMessageKey(int msTimeout)
		{
			bool ok = hasAppInfo && initialized;
			completions.Add(() => ApplyMessageKeyComplete(ok ? GCloudVoiceCompleteCode.GV_ON_MESSAGE_KEY_APPLIED_SUCC : GCloudVoiceCompleteCode.GV_ON_MESSAGE_KEY_APPLIED_FAIL));
		}

		/// <summary>
		/// The microphone's stand-in: an AMR file header and the time of the recording.
		/// </summary>
		public override void StartRecording(string filePath)
		{
			File.WriteAllText(filePath, "#!AMR\n" + DateTime.Now.ToString("o"));
		}

		public override void StopRecording()
		{
		}

		/// <summary>
		/// The SDK uploads over the network within msTimeout; here the copy happens at once and the
		/// timeout is ignored, and only the completion waits for the next Poll.
		/// </summary>
		public override void UploadRecordedFile(string filePath, int msTimeout)
		{
			string fileid = Guid.NewGuid().ToString("N");
			bool ok = File.Exists(filePath);
			if (ok)
			{
				Directory.CreateDirectory(StoreDir);
				File.Copy(filePath, Path.Combine(StoreDir, fileid));
			}
			completions.Add(() => UploadComplete(ok ? GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE : GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_FAIL, filePath, ok ? fileid : string.Empty));
		}

		public override void DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout)
		{
			string stored = Path.Combine(StoreDir, fileID);
			bool ok = File.Exists(stored);
			if (ok)
			{
				File.Copy(stored, downloadFilePath, true);
			}
			completions.Add(() => DownloadComplete(ok ? GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE : GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_FAIL, downloadFilePath, fileID));
		}

		/// <summary>
		/// The SDK plays the audio and reports when playback ends; here no sound is played, and the
		/// completion on the next Poll only says whether the file exists.
		/// </summary>
		public override void PlayRecordedFile(string downloadFilePath)
		{
			bool ok = File.Exists(downloadFilePath);
			completions.Add(() => PlayComplete(ok ? GCloudVoiceCompleteCode.GV_ON_PLAYFILE_DONE : GCloudVoiceCompleteCode.GV_ON_PLAYFILE_FAIL, downloadFilePath));
		}

		public override void StopPlayFile()
		{
		}

		/// <summary>
		/// Fixed at 0 here, unlike the SDK, which reports the microphone's current level, so a
		/// level meter never moves.
		/// </summary>
		public override int GetMicLevel()
		{
			return 0;
		}

		public override void Pause()
		{
			paused = true;
		}

		public override void Resume()
		{
			paused = false;
		}

		/// <summary>
		/// Delivers what has completed so far; a paused engine delivers nothing. What a handler starts
		/// completes on a later Poll.
		/// </summary>
		public override void Poll()
		{
			if (paused)
			{
				return;
			}
			Action[] done = completions.ToArray();
			completions.Clear();
			foreach (Action complete in done)
			{
				complete();
			}
		}
	}
}
