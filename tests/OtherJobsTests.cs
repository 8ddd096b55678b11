/*
 * Checks the voice, web view, Xcode patching and bone mapping helpers one by one. Each test resets
 * the install through Host where paths matter and judges the outcome by files, captured log text
 * or the returned objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ElneRel;
using UnityEditor.XCodeEditor;
using UnityEngine;
using Xunit;

public class VoiceTests
{
	[Fact]
	public void Voice_messages_are_recorded_sent_fetched_and_played()
	{
		string root = Host.Reset(RuntimePlatform.WindowsPlayer);
		GCloudVoiceSDK.Init();
		GCloudVoiceSDK.RegisterListener();
		Assert.True(Directory.Exists(Path.Combine(root, "voice")));
		List<string> sent = new List<string>();
		GCloudVoiceSDK.sendFileCompleteCallback = id => sent.Add(id);

		GCloudVoiceSDK.SetOpenID("player1");
		GCloudVoiceSDK.Poll();
		Assert.True(GCloudVoiceSDK.ApplyMessageKeySucc);

		// Each round records and sends, and Poll delivers the completion callback, so two rounds
		// yield two distinct message ids.
		for (int i = 0; i < 2; i++)
		{
			GCloudVoiceSDK.StartTalk();
			Assert.True(GCloudVoiceSDK.IsTalking);
			GCloudVoiceSDK.SendTalk();
			GCloudVoiceSDK.Poll();
		}
		Assert.Equal(2, sent.Count);
		Assert.NotEqual(sent[0], sent[1]);

		GCloudVoiceSDK.Play(sent[0]);
		// Playback lasts a single Poll: the file is playing after the first poll and stopped after
		// the second.
		GCloudVoiceSDK.Poll();
		Assert.True(GCloudVoiceSDK.IsFilePlaying);
		GCloudVoiceSDK.Poll();
		Assert.False(GCloudVoiceSDK.IsFilePlaying);

		// A cancelled recording replaces the local file, so the cached message is fetched again.
		string recordFile = Path.Combine(root, "voice", "voice.amr");
		string last = File.ReadAllText(recordFile);
		GCloudVoiceSDK.StartTalk();
		GCloudVoiceSDK.CancelTalk();
		GCloudVoiceSDK.Play(sent[0]);
		GCloudVoiceSDK.Poll();
		Assert.Equal(last, File.ReadAllText(recordFile));

		// An unknown id is expected to leave nothing playing after two polls.
		GCloudVoiceSDK.Play("unknown");
		GCloudVoiceSDK.Poll();
		GCloudVoiceSDK.Poll();
		Assert.False(GCloudVoiceSDK.IsFilePlaying);

		// While paused, the send is held back: the count stays at 2 until the resume, and the next
		// Poll then delivers it.
		GCloudVoiceSDK.OnApplicationPause(true);
		GCloudVoiceSDK.StartTalk();
		GCloudVoiceSDK.SendTalk();
		GCloudVoiceSDK.Poll();
		Assert.Equal(2, sent.Count);
		GCloudVoiceSDK.OnApplicationPause(false);
		GCloudVoiceSDK.Poll();
		Assert.Equal(3, sent.Count);
	}
}

public class WebViewTests
{
	[Fact]
	public void OpenUrl_loads_the_page_in_a_view_and_Close_tears_it_down()
	{
		string root = Host.Reset(RuntimePlatform.WindowsPlayer);
		string page = Path.Combine(root, "page.html");
		File.WriteAllText(page, "<html></html>");
		UniWebView view = null;
		// Capture collects the log so the load-failure message can be checked. The insets go in as
		// top, left, bottom, right, which the next check reads back.
		string log = Host.Capture(() => view = UniWebViewSDK.OpenUrl(new Uri(page).AbsoluteUri, new UniWebViewEdgeInsets(70, 10, 60, 20)));
		Assert.DoesNotContain("UniWebView加载失败", log);
		Assert.True(view.loadOnStart);
		Assert.Equal(new[] { 70, 10, 60, 20 }, new[] { view.insets.top, view.insets.left, view.insets.bottom, view.insets.right });

		UniWebViewSDK.Close(view);
		// Close destroys the view's GameObject, which then compares as false, and clears the
		// OnLoadComplete handler. Passing null to Close is accepted as well.
		Assert.False(view.gameObject);
		Assert.Null(typeof(UniWebView).GetField("OnLoadComplete", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view));
		UniWebViewSDK.Close(null);

		// A file URL to a page that does not exist is expected to log the load failure.
		log = Host.Capture(() => UniWebViewSDK.OpenUrl(new Uri(Path.Combine(root, "none.html")).AbsoluteUri, view.insets));
		Assert.Contains("UniWebView加载失败", log);
	}
}

public class XcodePatchTests
{
	[Fact]
	public void XClass_writes_below_the_marker_line_and_replaces_every_occurrence()
	{
		string file = Path.Combine(Host.Reset(RuntimePlatform.OSXEditor, true), "AppController.mm");
		File.WriteAllText(file, "a\nMARK x\nb b");
		using (XClass x = new XClass(file))
		{
			// WriteBelow inserts the text and a blank line after the whole line holding the
			// marker, and Replace changes every match. A marker or search text that is absent
			// leaves the file unchanged.
			x.WriteBelow("MARK", "T");
			Assert.Equal("a\nMARK x\nT\n\nb b", File.ReadAllText(file));
			x.Replace("b", "c");
			Assert.Equal("a\nMARK x\nT\n\nc c", File.ReadAllText(file));
			x.WriteBelow("NONE", "T");
			x.Replace("NONE", "T");
			Assert.Equal("a\nMARK x\nT\n\nc c", File.ReadAllText(file));
		}
	}
}

public class AssetConfigTests
{
	[Fact]
	public void MeshToBoneMapping_lists_the_bone_names_in_order_or_is_null_without_a_skinned_mesh()
	{
		GameObject body = new GameObject("body");
		body.AddComponent<SkinnedMeshRenderer>().bones = new[] { new GameObject("Bip01").transform, new GameObject("Bip01 Pelvis").transform };
		Assert.Equal(new[] { "Bip01", "Bip01 Pelvis" }, MeshToBoneMapping.Create(body).BonePath);
		// A GameObject without a SkinnedMeshRenderer yields null.
		Assert.Null(MeshToBoneMapping.Create(new GameObject("plain")));
	}
}
