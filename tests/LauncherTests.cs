/*
 * Runs the launcher end to end through Host and a local FileServer. Each test resets the install
 * for a platform, serves a version manifest and its files, starts the launcher, and pumps frames
 * until the window shows its final tip or the error box. The checks look at what lands under res,
 * the recorded version.manifest, the order of requested paths and CApplication.version. The
 * remaining tests call InitRes, VersionHelper, CApplication.Init and the ClauncherWindow progress
 * and message-box API directly.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine;
using Xunit;

public class LauncherTests
{
	/// <summary>
	/// Builds the manifest text the tests serve: the version, then one "name size" entry per line,
	/// each line ending in a newline. For example, Manifest("1.0.1", "notes.txt 1") gives
	/// "1.0.1\nnotes.txt 1\n".
	/// </summary>
	static string Manifest(string version, params string[] nameSize)
	{
		return version + "\n" + string.Join("\n", nameSize) + "\n";
	}

	static void Serve(FileServer server, string name, string text)
	{
		server.files[name] = Encoding.UTF8.GetBytes(text);
	}

	static bool Finished()
	{
		// Used as the Frames condition; a run counts as complete once Tips shows this fixed text.
		return ClauncherWindow.Instance.Tips.text == "資源已是最新";
	}

	[Fact]
	public void Android_unpacks_the_package_resources_and_fetches_nothing_when_not_newer()
	{
		string root = Host.Reset(RuntimePlatform.Android);
		Application.dataPath = Path.Combine(root, "app.apk");
		// Entries under assets/res are expected under res with that prefix dropped, while
		// assets/bin/Data must not be unpacked. The image entry backs the check on the Bg texture.
		File.WriteAllBytes(Application.dataPath, Host.Zip("assets/res/resource/a.txt", "A", "assets/res/b.txt", "B", "assets/bin/Data", "code",
			"assets/image/zwwxloading.png", new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }));
		using (FileServer server = new FileServer())
		{
			// The served version equals the 1.0.0 set by Reset, so only the manifest is requested
			// and never.txt is not, as the requested list checked below shows.
			Serve(server, "version.manifest", Manifest("1.0.0", "never.txt 1"));
			CApplication.RES_SERVER_HOST = server.url;

			GameObject launcher = Host.StartLauncher();
			Host.Frames(launcher, Finished);

			Assert.Equal("A", File.ReadAllText(Path.Combine(root, "res/resource/a.txt")));
			Assert.Equal("B", File.ReadAllText(Path.Combine(root, "res/b.txt")));
			Assert.False(File.Exists(Path.Combine(root, "res/Data")));
			Assert.Equal("1.0.0", File.ReadAllText(Path.Combine(root, "version.manifest")));
			Assert.Equal(new[] { "version.manifest" }, server.requested);
			Assert.NotNull(ClauncherWindow.Instance.Bg.mainTexture);
		}
	}

	[Fact]
	public void Newer_manifest_fetches_and_extracts_the_files_and_records_the_version()
	{
		string root = Host.Reset(RuntimePlatform.WindowsPlayer);
		using (FileServer server = new FileServer())
		{
			byte[] zip = Host.Zip("config/c.txt", "C");
			server.files["pack.zip"] = zip;
			Serve(server, "notes.txt", "N");
			// The listed size of pack.zip is its real byte length. The zip is expected to be
			// extracted into res and then removed, while notes.txt is saved as it is.
			Serve(server, "version.manifest", Manifest("1.0.1", "pack.zip " + zip.Length, "notes.txt 1"));
			CApplication.RES_SERVER_HOST = server.url;

			GameObject launcher = Host.StartLauncher();
			Host.Frames(launcher, Finished);

			Assert.Equal("C", File.ReadAllText(Path.Combine(root, "res/config/c.txt")));
			Assert.Equal("N", File.ReadAllText(Path.Combine(root, "res/notes.txt")));
			Assert.False(File.Exists(Path.Combine(root, "res/pack.zip")));
			Assert.Equal("1.0.1", File.ReadAllText(Path.Combine(root, "version.manifest")));
			Assert.Equal("1.0.1", CApplication.version);
		}
	}

	[Fact]
	public void A_failed_fetch_shows_the_box_and_OK_starts_again_from_the_manifest()
	{
		string root = Host.Reset(RuntimePlatform.WindowsPlayer);
		using (FileServer server = new FileServer())
		{
			Serve(server, "version.manifest", Manifest("1.0.1", "missing.txt 5"));
			CApplication.RES_SERVER_HOST = server.url;

			GameObject launcher = Host.StartLauncher();
			ClauncherWindow w = ClauncherWindow.Instance;
			Host.Frames(launcher, () => w.ErroWindow.activeSelf);
			Assert.Contains("更新資源失敗", w.msg.text);
			// A failed fetch must not record the new version, so the retry starts again by
			// fetching the manifest.
			Assert.False(File.Exists(Path.Combine(root, "version.manifest")));

			Serve(server, "missing.txt", "found");
			w.first_btn.SendMessage("OnClick");
			Assert.False(w.ErroWindow.activeSelf);
			Host.Frames(launcher, Finished);
			// Each attempt requests the manifest and then the file, so two attempts give these
			// four entries in this order.
			Assert.Equal(new[] { "version.manifest", "missing.txt", "version.manifest", "missing.txt" }, server.requested);
			Assert.Equal("1.0.1", CApplication.version);
		}
	}

	[Fact]
	public void A_package_that_cannot_be_unpacked_shows_the_box_and_OK_quits()
	{
		string root = Host.Reset(RuntimePlatform.Android);
		Application.dataPath = Path.Combine(root, "no-such.apk");
		bool quit = false;
		// Pressing OK on the unpack error box is expected to raise Application.quitting. The
		// handler is removed in finally so later tests do not trip it.
		System.Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		try
		{
			GameObject launcher = Host.StartLauncher();
			ClauncherWindow w = ClauncherWindow.Instance;
			Host.Frames(launcher, () => w.ErroWindow.activeSelf);
			Assert.Contains("解壓資源出錯", w.msg.text);
			w.first_btn.SendMessage("OnClick");
			Assert.True(quit);
		}
		finally
		{
			Application.quitting -= onQuit;
		}
	}

	[Fact]
	public void InitRes_keeps_a_newer_cached_version_and_clears_res_for_an_older_one()
	{
		string root = Host.Reset(RuntimePlatform.WindowsPlayer);
		string manifest = Path.Combine(root, "version.manifest");
		Directory.CreateDirectory(Path.Combine(root, "res"));
		// A cached 1.2.0 is newer than the 1.0.0 set by Reset, so Enter adopts it and keeps res.
		// With the app then at 1.3.0, the cache is older, and both res and the manifest are
		// expected to be removed.
		File.WriteAllText(manifest, "1.2.0\r\n");
		new InitRes().Enter();
		Assert.Equal("1.2.0", CApplication.version);
		Assert.True(Directory.Exists(Path.Combine(root, "res")));

		CApplication.version = "1.3.0";
		new InitRes().Enter();
		Assert.False(Directory.Exists(Path.Combine(root, "res")));
		Assert.False(File.Exists(manifest));
	}

	[Fact]
	public void Version_numbers_order_part_by_part()
	{
		// Each part is worth three decimal digits: 1.2.3 gives 1*1000000 + 2*1000 + 3 = 1002003.
		// So 1.10.0 (1010000) ranks above 1.9.9 (1009009), and a part that is not a number counts
		// as 0.
		Assert.Equal(1002003, VersionHelper.StrToInt("1.2.3"));
		Assert.True(VersionHelper.StrToInt("1.10.0") > VersionHelper.StrToInt("1.9.9"));
		Assert.True(VersionHelper.StrToInt("2.0") > VersionHelper.StrToInt("1.999.999"));
		Assert.Equal(VersionHelper.StrToInt("1.0.3"), VersionHelper.StrToInt("1.x.3"));
	}

	[Fact]
	public void CApplication_reads_the_version_and_resource_host_from_the_bundled_resources()
	{
		Host.Reset(RuntimePlatform.WindowsPlayer);
		CApplication.Init();
		Assert.Equal("1.0.0", CApplication.version);
		Assert.Equal("http://localhost:8000", CApplication.RES_SERVER_HOST);
	}
}

public class LauncherWindowTests
{
	static ClauncherWindow Window()
	{
		Host.Reset(RuntimePlatform.WindowsPlayer);
		LauncherPrefab.Build();
		ClauncherWindow.CreateLauncherUI();
		return ClauncherWindow.Instance;
	}

	[Fact]
	public void Progress_shows_on_the_bar_label_and_tips()
	{
		ClauncherWindow w = Window();
		// The arguments are the percent of the current step, the step count and the 1-based
		// current step. (3 - 1 + 100/100) / 10 gives 30 %, and (3 - 1 + 50/100) / 10 gives the 25
		// % checked below.
		ClauncherWindow.ProcessingProgress(100, 10, 3, "tip", "text");
		w.gameObject.SendMessage("Update");
		Assert.Equal(0.3f, w.ProgressBar.value, 3);
		Assert.Equal("text (30 %)", w.progress_label.text);
		Assert.Equal("tip", w.Tips.text);

		// The out-of-range values 120 and -1 are expected to leave global_progress at 30.
		ClauncherWindow.SetProgress(120);
		ClauncherWindow.SetProgress(-1);
		Assert.Equal(30f, ClauncherWindow.global_progress, 3);

		// Two steps done and half of the third: 25 %.
		ClauncherWindow.ProcessingProgress(50, 10, 3, "tip", "text");
		Assert.Equal(25f, ClauncherWindow.global_progress, 3);
	}

	/// <summary>
	/// With Buttons.Cancel, first_btn runs onCancel, so the handler a button runs depends on the
	/// kind of box and not only on which button was pressed.
	/// </summary>
	[Theory]
	[InlineData(ClauncherWindow.Buttons.OK, "first_btn", "ok")]
	[InlineData(ClauncherWindow.Buttons.Cancel, "second_btn", "cancel")]
	[InlineData(ClauncherWindow.Buttons.Cancel, "first_btn", "cancel")]
	[InlineData(ClauncherWindow.Buttons.OKCancel, "first_btn", "ok")]
	[InlineData(ClauncherWindow.Buttons.OKCancel, "second_btn", "cancel")]
	public void MessageBox_runs_the_handler_of_the_pressed_button_and_closes(ClauncherWindow.Buttons buttons, string button, string expected)
	{
		ClauncherWindow w = Window();
		string ran = string.Empty;
		ClauncherWindow.Result r = ClauncherWindow.MessageBox(buttons, "title", "msg");
		r.onOK += () => ran += "ok";
		r.onCancel += () => ran += "cancel";
		Assert.True(w.ErroWindow.activeSelf);
		(button == "first_btn" ? w.first_btn : w.second_btn).SendMessage("OnClick");
		Assert.Equal(expected, ran);
		Assert.False(w.ErroWindow.activeSelf);
	}

	[Fact]
	public void Without_a_window_MessageBox_returns_null_and_a_level_load_hides_it()
	{
		ClauncherWindow w = Window();
		// OnLevelWasLoaded hides the window. Once the window object is destroyed, MessageBox
		// returns null instead of a Result.
		w.gameObject.SendMessage("OnLevelWasLoaded");
		Assert.False(w.gameObject.activeSelf);

		Object.Destroy(w.gameObject);
		Assert.Null(ClauncherWindow.MessageBox(ClauncherWindow.Buttons.OK, "", ""));
	}
}
