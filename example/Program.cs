using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs the launcher as Unity's player would: sets up the application values, builds the scene
/// objects and the window prefab, adds Launcher, sends Start once and then Update each frame.
/// Prints the window whenever it changes. Typed lines: "ok" and "cancel" click the message box's
/// buttons, "quit" ends.
/// Arguments: [--platform NAME] [--data PATH] [--persistent DIR]
/// </summary>
static class Program
{
	static int Main(string[] args)
	{
		Application.platform = RuntimePlatform.WindowsPlayer;
		Application.isEditor = false;
		Application.persistentDataPath = Path.GetFullPath("persistent");
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
			case "--platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]); break;
			case "--data": Application.dataPath = Path.GetFullPath(args[i + 1]); break;
			case "--persistent": Application.persistentDataPath = Path.GetFullPath(args[i + 1]); break;
			default: Console.Error.WriteLine("unknown argument " + args[i]); return 2;
			}
		}

		bool quit = false;
		Application.quitting += () => quit = true;
		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread input = new Thread(() => { string line; while ((line = Console.ReadLine()) != null) lines.Add(line.Trim()); });
		input.IsBackground = true;
		input.Start();

		LauncherPrefab.Build();
		GameObject launcher = new GameObject("Launcher");
		launcher.AddComponent<Launcher>();
		launcher.SendMessage("Start");

		string shown = null;
		while (!quit)
		{
			string line;
			while (lines.TryTake(out line))
			{
				ClauncherWindow w = ClauncherWindow.Instance;
				if (line == "quit") quit = true;
				else if (line == "ok" && w) w.first_btn.SendMessage("OnClick");
				else if (line == "cancel" && w) w.second_btn.SendMessage("OnClick");
			}

			launcher.SendMessage("Update");
			if (ClauncherWindow.Instance)
			{
				ClauncherWindow.Instance.gameObject.SendMessage("Update");
				string now = Describe(ClauncherWindow.Instance);
				if (now != shown)
				{
					Console.WriteLine(now);
					shown = now;
				}
			}
			Thread.Sleep(33);
		}
		return 0;
	}

	static string Describe(ClauncherWindow w)
	{
		string text = string.Format("[window] {0} | tips: {1} | {2}", w.progress_label.text, w.Tips.text, w.WarmPrompt.text);
		if (w.ErroWindow.activeSelf)
		{
			text += string.Format("\n[message box] {0} {1} [{2}{3}]", w.title.text, w.msg.text,
				w.first_btn.activeSelf ? "ok" : "", w.second_btn.activeSelf ? " cancel" : "");
		}
		return text;
	}
}
