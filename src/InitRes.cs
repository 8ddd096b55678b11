/*
 * Launch state that decides whether bundled resources must be extracted into the cache. A cached
 * version.manifest that is not older than the app version is kept, and its version is adopted.
 * Otherwise the cached "res" folder is cleared and, on iPhone or Android, a zip extraction is
 * started and polled every half second. The manifest is written once extraction completes, and the
 * state then moves to CheckUpdate.
 */
using UnityEngine;
using System;
using System.IO;

//加载/解压数据文件
class InitRes : LaunchState
{
	const string VERSION_FILE = "version.manifest";
	CZipExtractImpl zip;
	float fresh_time = 0;

	public override void Enter()
	{
		//1 加载版本信息
		string verion_file = CDirectory.MakeCachePath(VERSION_FILE);
		if (File.Exists (verion_file)) {
			string version = File.ReadAllText(verion_file);
			version = version.Replace("\r", string.Empty).Replace("\n", string.Empty).Trim();
			// An older cache is wiped and its manifest deleted to force extraction; an equal or
			// newer one, such as after a content update, becomes the current version.
			if (VersionHelper.StrToInt(version) < VersionHelper.StrToInt(CApplication.version)) {
				CDirectory.ClearCachePath("res");
				File.Delete(verion_file);
			} else {
				CApplication.version = version;
			}
		}

		// A kept manifest leaves zip null, so CheckTransition goes straight to CheckUpdate.
		if (File.Exists (verion_file))
			return;
		
		CDirectory.ClearCachePath("res");
		switch (Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
			{
				zip = CZipExtractImpl.Create();
				break;
			}
		case RuntimePlatform.WindowsEditor:
		case RuntimePlatform.OSXEditor:
		default:
			break;
		}
		
		if (zip != null)
		{
			Statistics.UnzipSource();
			zip.Start();
		}
	}

	public override void Exit()
	{

	}

	public override void Update()
	{

	}

	public override LaunchState CheckTransition()
	{
		if (zip == null)
		{
			return new CheckUpdate();
		}

		// Extraction status is checked at most every 0.5 seconds of real time.
		if (fresh_time < Time.realtimeSinceStartup)
		{
			fresh_time = Time.realtimeSinceStartup + 0.5f;
			int now_step = 0;
			CZipExtractImpl.Status status = zip.CheckStatus(ref now_step);
			if (status == CZipExtractImpl.Status.Error)
			{
				ClauncherWindow.Result Result = ClauncherWindow.MessageBox(ClauncherWindow.Buttons.OK, string.Empty, "解壓資源出錯，請檢查空間是否不足!");
				Result.onOK += () =>
				{
					Application.Quit();
				};
				
				// The state stays paused on error; the dialog's OK quits the app.
				SetPause(true);
			}
			else
			{
				// Finished files count as full steps: now_step 3 of FileCount 10 shows 30%.
				ProcessingProgress(100, zip.FileCount, now_step, "正在解壓資源...", "解壓文件進度");
				if (status == CZipExtractImpl.Status.Complete)
				{
					if (zip != null) {
						string verion_file = CDirectory.MakeCachePath(VERSION_FILE); //写入本地版本信息
						// Written only after completion, so an interrupted extraction runs again
						// on the next launch.
						File.WriteAllText(verion_file, CApplication.version, System.Text.Encoding.UTF8);
					}
					return new CheckUpdate();
				}
			}
		}

		return null;
	}
}
