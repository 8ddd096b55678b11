using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

//检查/下载更新资源
/// <summary>
/// Fetches "version.manifest" from the resource server: its first line is the server's version,
/// each further line "name size" is one file to fetch. When the server's version is newer, the
/// files are fetched one after another into the cache's "res" folder (a .zip is extracted), and the
/// new version is written to the cache's manifest, the one InitRes reads. When done, the state
/// stays current with the progress at 100.
/// </summary>
class CheckUpdate : LaunchState
{
	const string VERSION_FILE = "version.manifest";
	CUrlFile manifest;
	List<CUrlFile> files = new List<CUrlFile>();
	int now_file = 0;
	int total_size = 0;
	int done_size = 0;
	bool half = false;
	bool updating = false;
	bool done = false;
	string server_version;

	public override void Enter()
	{
		Statistics.UpdateCheck();
		FetchManifest();
	}

	void FetchManifest()
	{
		files.Clear();
		now_file = total_size = done_size = 0;
		half = updating = false;
		manifest = new CUrlFile(VERSION_FILE, CApplication.RES_SERVER_HOST, CDirectory.MakeCachePath("update"));
		manifest.Download();
		ProcessingProgress(100, 1, 0, "正在檢查更新...", "檢查更新");
	}

	public override void Exit()
	{

	}

	public override void Update()
	{
		if (done)
		{
			return;
		}

		if (manifest != null)
		{
			if (manifest.IsDone)
			{
				CUrlFile f = manifest;
				manifest = null;
				if (f.HasError || !f.Save())
				{
					Failed(VERSION_FILE);
					return;
				}
				ReadManifest(Path.Combine(f.local_path, VERSION_FILE));
			}
			return;
		}

		if (now_file < files.Count)
		{
			CUrlFile f = files[now_file];
			if (!f.IsDone)
			{
				ProcessingProgress(100, total_size, done_size + f.Length, "正在更新資源...", "更新文件進度");
				return;
			}
			if (f.HasError || !f.Save())
			{
				Failed(f.name);
				return;
			}
			done_size += f.content_length;
			if (!half && done_size * 2 >= total_size)
			{
				half = true;
				Statistics.UpdateSourceHalf();
			}
			now_file++;
			if (now_file < files.Count)
			{
				files[now_file].Download();
				return;
			}
		}

		if (updating)
		{
			//写入本地版本信息
			File.WriteAllText(CDirectory.MakeCachePath(VERSION_FILE), server_version, System.Text.Encoding.UTF8);
			CApplication.version = server_version;
			Statistics.UpdateSourceComplete();
		}

		Finish();
	}

	void ReadManifest(string path)
	{
		string[] lines = File.ReadAllLines(path);
		server_version = lines.Length > 0 ? lines[0].Trim() : string.Empty;
		if (VersionHelper.StrToInt(server_version) <= VersionHelper.StrToInt(CApplication.version))
		{
			return;
		}

		for (int i = 1; i < lines.Length; i++)
		{
			string[] items = lines[i].Split(new char[]{ ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (items.Length == 0)
			{
				continue;
			}
			int size = items.Length > 1 ? Convert.ToInt32(items[1]) : 0;
			files.Add(new CUrlFile(items[0], CApplication.RES_SERVER_HOST, CDirectory.MakeCachePath("res"), size));
			total_size += size;
		}
		// The sizes weigh the progress; without them it stays at 0 until the last file is saved.
		total_size = Math.Max(total_size, 1);

		updating = true;
		Statistics.UpdateSource();
		if (files.Count > 0)
		{
			files[0].Download();
		}
	}

	void Failed(string what)
	{
		Statistics.UpdateSourceError(what);
		ClauncherWindow.Result Result = ClauncherWindow.MessageBox(ClauncherWindow.Buttons.OK, string.Empty, "更新資源失敗，請檢查網絡後重試!");
		Result.onOK += () =>
		{
			SetPause(false);
			FetchManifest();
		};

		SetPause(true);
	}

	void Finish()
	{
		done = true;
		ProcessingProgress(100, 1, 1, "資源已是最新", "檢查更新");
	}

	public override LaunchState CheckTransition()
	{
		return null;
	}
}
