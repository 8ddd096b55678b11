using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// The Unity code keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays Unity's part for the tests: a fresh install for a platform, the frame loop, the console.
/// </summary>
static class Host
{
	public static string Reset(RuntimePlatform platform, bool isEditor = false)
	{
		Application.platform = platform;
		Application.isEditor = isEditor;
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		CDirectory.Init();
		CApplication.version = "1.0.0";
		// Statistics picks its sinks once per process; each test gets the sinks of its platform.
		typeof(Statistics).GetField("ilog_", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		return Application.persistentDataPath;
	}

	/// <summary>
	/// What Debug.Log printed while the action ran.
	/// </summary>
	public static string Capture(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter sw = new StringWriter();
		Console.SetOut(sw);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(old);
		}
		return sw.ToString();
	}

	public static GameObject StartLauncher()
	{
		LauncherPrefab.Build();
		GameObject launcher = new GameObject("Launcher");
		launcher.AddComponent<Launcher>();
		launcher.SendMessage("Start");
		return launcher;
	}

	/// <summary>
	/// Sends Update to the launcher and its window each frame until the condition holds.
	/// </summary>
	public static void Frames(GameObject launcher, Func<bool> until)
	{
		DateTime deadline = DateTime.Now.AddSeconds(20);
		while (!until())
		{
			Assert.True(DateTime.Now < deadline, "timed out");
			launcher.SendMessage("Update");
			ClauncherWindow.Instance.gameObject.SendMessage("Update");
			Thread.Sleep(10);
		}
	}

	/// <summary>
	/// A zip of entry names and their contents, text or bytes.
	/// </summary>
	public static byte[] Zip(params object[] namesAndContents)
	{
		using (MemoryStream ms = new MemoryStream())
		{
			using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create))
			{
				for (int i = 0; i < namesAndContents.Length; i += 2)
				{
					object content = namesAndContents[i + 1];
					byte[] bytes = content as byte[] ?? System.Text.Encoding.UTF8.GetBytes((string)content);
					using (Stream s = zip.CreateEntry((string)namesAndContents[i]).Open())
					{
						s.Write(bytes, 0, bytes.Length);
					}
				}
			}
			return ms.ToArray();
		}
	}

	public static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}
}

/// <summary>
/// A local HTTP server on 127.0.0.1 serving the given files; anything else is 404.
/// </summary>
sealed class FileServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	public readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
	public readonly List<string> requested = new List<string>();
	public readonly string url;
	/// <summary>
	/// While set, a body is sent in two halves with a wait for it between them.
	/// </summary>
	public ManualResetEventSlim gate;

	public FileServer()
	{
		url = "http://127.0.0.1:" + Host.FreePort();
		listener.Prefixes.Add(url + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext c;
			try { c = listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
			string name = c.Request.Url.AbsolutePath.TrimStart('/');
			byte[] body;
			lock (requested) requested.Add(name);
			if (files.TryGetValue(name, out body))
			{
				c.Response.ContentLength64 = body.Length;
				int half = gate == null ? 0 : body.Length / 2;
				c.Response.OutputStream.Write(body, 0, half);
				c.Response.OutputStream.Flush();
				if (gate != null) gate.Wait();
				c.Response.OutputStream.Write(body, half, body.Length - half);
			}
			else
			{
				c.Response.StatusCode = 404;
			}
			c.Response.Close();
		}
	}

	public void Dispose()
	{
		listener.Close();
	}
}
