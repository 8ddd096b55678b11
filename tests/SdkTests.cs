/*
 * Checks the statistics and platform SDK layers. Statistics.Launch is observed by routing
 * HttpClient through a one-shot TCP proxy, so its POST can be read back and parsed as JSON. The
 * plugin calls are judged by the log lines Host.Capture collects. PlatformSdkTests cover the
 * Windows SDK calling back a GameObject, the parsing of callback strings, the Android SDK proxy
 * calls, and plugin bridges making no Java call in the editor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using LitJson;
using UnityEngine;
using Xunit;

public class StatisticsTests
{
	/// <summary>
	/// Acts as the HTTP proxy for one request: returns what arrived, answering 200.
	/// </summary>
	static string ProxyOneRequest(TcpListener proxy)
	{
		// Reads until the headers end and then until Content-Length more bytes have arrived. For
		// example, headers ending at index 180 with Content-Length: 250 give length = 180 + 4 +
		// 250 = 434. Finally it answers with an empty 200.
		var accept = proxy.AcceptTcpClientAsync();
		Assert.True(accept.Wait(15000), "no request arrived");
		using (TcpClient client = accept.Result)
		{
			NetworkStream s = client.GetStream();
			StringBuilder text = new StringBuilder();
			int length = -1;
			byte[] buffer = new byte[8192];
			// length stays -1 until the blank line after the headers is seen, so reading goes on
			// until then.
			while (length < 0 || text.Length < length)
			{
				text.Append(Encoding.UTF8.GetString(buffer, 0, s.Read(buffer, 0, buffer.Length)));
				int end = text.ToString().IndexOf("\r\n\r\n");
				if (end >= 0 && length < 0)
				{
					string header = text.ToString().Substring(0, end).ToLowerInvariant();
					int at = header.IndexOf("content-length:") + "content-length:".Length;
					length = end + 4 + int.Parse(header.Substring(at).Split('\r')[0]);
				}
			}
			byte[] ok = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
			s.Write(ok, 0, ok.Length);
			return text.ToString();
		}
	}

	[Fact]
	public void On_Android_Launch_posts_the_record_marks_the_first_launch_and_reaches_the_SDKs()
	{
		Host.Reset(RuntimePlatform.Android);
		TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
		proxy.Start();
		IWebProxy old = HttpClient.DefaultProxy;
		// With DefaultProxy pointing at the local listener, the request goes to the proxy in
		// absolute form, which is why the request line carries the full URL. The old proxy is
		// restored in finally.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
		try
		{
			// Launch runs inside Capture; the posted request is then accepted, with up to 15
			// seconds allowed for it to arrive.
			string log = Host.Capture(Statistics.Launch);
			string request = ProxyOneRequest(proxy);

			Assert.StartsWith("POST http://stats.example:10021/custom_event HTTP/1.1", request);
			Assert.Contains("Content-Type: application/json; charset=utf-8", request);
			JsonData record = JsonMapper.ToObject(request.Substring(request.IndexOf("\r\n\r\n") + 4));
			Assert.Equal("jsws", (string)record["gamename"]);
			Assert.Equal("android", (string)record["os"]);
			Assert.Equal(11001, (int)record["eventid"]);
			Assert.Equal("unknown", (string)record["equdid"]);
			foreach (string key in new[] { "dbname", "channelcode", "accountid", "roleid", "msg", "stat_time" })
				Assert.True(record.Keys.Contains(key), key);

			// The first launch records FirstLaunch as 1.
			Assert.Equal(1, PlayerPrefs.GetInt("FirstLaunch", 0));
			Assert.Contains("[Crasheye] RegisterLogCallback()", log);
			Assert.Contains("[JNI] com.gartara.plugins.appsflyer.AppsFlyerFactory.Launch()", log);
		}
		finally
		{
			HttpClient.DefaultProxy = old;
			proxy.Stop();
		}
	}

	[Fact]
	public void PaySuccess_reaches_TalkingData_Reyun_and_AppsFlyer()
	{
		Host.Reset(RuntimePlatform.WindowsPlayer);
		// The plugins read different fields: two calls get payAmount 6 and one gets totalAmount
		// 12. The calls also carry the trade number, product and currency.
		SdkPayInfo pay = new SdkPayInfo { gameTradeNo = "T1", productId = "p1", productName = "gems", currencyName = "CNY", pay_type = "card", payAmount = 6, productQuantity = 2, totalAmount = 12, roleLevel = "30" };
		string log = Host.Capture(() => Statistics.PaySuccess("acc", pay));

		Assert.Contains("GARTARAStatistics PaySuccess: acc", log);
		Assert.Contains("[JNI] com.gartara.plugins.talkingdata.TalkingDataFactory.onPay(acc, T1, 6)", log);
		Assert.Contains("[Reyun] setPayment(T1, card, CNY, 6, -1, gems, 2, 30)", log);
		Assert.Contains("[JNI] com.gartara.plugins.appsflyer.AppsFlyerFactory.setPaySuccess(12, p1, gems, CNY)", log);
	}
}

public class PlatformSdkTests
{
	/// <summary>
	/// Records each callback as "name:code", where the code is read through SdkCallBackRetMsg and
	/// cast to SdkCallBackErrorCode. The list keeps call order for comparison.
	/// </summary>
	class Receiver : MonoBehaviour, ISdkCallBack
	{
		public List<string> got = new List<string>();

		void Got(string callback, string ret)
		{
			got.Add(callback + ":" + (SdkCallBackErrorCode)new SdkCallBackRetMsg(ret).errorCode);
		}

		public void initSDKCallBack(string ret) { Got("init", ret); }
		public void exitGameCallBack(string ret) { Got("exit", ret); }
		public void loginCallBack(string ret) { Got("login", ret); }
		public void logoutCallBack(string ret) { Got("logout", ret); }
		public void payCallBack(string ret) { Got("pay", ret); }
		public void exchangeGiftCodeCallBack(string ret) { Got("gift", ret); }
	}

	[Fact]
	public void WindowsSdkAPI_calls_back_the_SDKCallBack_object_and_keeps_the_login_account()
	{
		Host.Reset(RuntimePlatform.WindowsPlayer);
		// WindowsSdkAPI is expected to call back an object with this name. logout, exitGame and
		// pay each call back at once, setupLogin adds no callback, and the login account becomes
		// the channel name.
		GameObject go = new GameObject("SDKCallBack");
		Receiver r = go.AddComponent<Receiver>();
		ISdkAPI sdk = WindowsSdkAPI.instance;
		sdk.logout(null);
		sdk.exitGame(null);
		sdk.pay(new SdkPayInfo());
		sdk.setupLogin("127.0.0.1", 0, "player1", "pw");
		UnityEngine.Object.Destroy(go);

		Assert.Equal(new[] { "logout:LogoutFinish", "exit:ExitNoChannelExiter", "pay:PaySuccess" }, r.got);
		Assert.Equal("player1", sdk.getChannelName());
	}

	[Fact]
	public void SdkCallBackRetMsg_reads_the_code_and_messages_and_throws_on_a_part_without_a_value()
	{
		// The string is made of key=value parts joined by &. errorCode is parsed as an int, and
		// the other values land in msg in order. A part without = throws IndexOutOfRangeException.
		SdkCallBackRetMsg m = new SdkCallBackRetMsg("errorCode=2&msg=hi&uid=7");
		Assert.Equal(2, m.errorCode);
		Assert.Equal(new[] { "hi", "7" }, m.msg);
		Assert.Throws<IndexOutOfRangeException>(() => new SdkCallBackRetMsg("errorCode=2&broken"));
	}

	[Fact]
	public void AndroidSdkAPI_hands_the_Java_proxy_its_calls()
	{
		Host.Reset(RuntimePlatform.Android);
		SdkPayInfo pay = new SdkPayInfo { gameTradeNo = "T1", payAmount = 6 };
		string log = Host.Capture(() =>
		{
			AndroidSdkAPI.instance.pay(pay);
			AndroidSdkAPI.instance.login(null);
			AndroidSdkAPI.instance.exitGame(null);
		});

		// pay.ToString() yields JSON, and that exact text is what reaches the Java pay call.
		Assert.Equal("T1", (string)JsonMapper.ToObject(pay.ToString())["gameTradeNo"]);
		Assert.Contains("[JNI] com.gartara.sdk.SDKProxy.pay(" + pay + ")", log);
		Assert.Contains("[JNI] com.gartara.sdk.SDKProxy.login()", log);
		Assert.Contains("[JNI] com.gartara.sdk.SDKProxy.exit()", log);
	}

	[Fact]
	public void Plugin_bridges_reach_the_factory_off_the_editor_and_make_no_Java_call_in_it()
	{
		Action bridges = () =>
		{
			WeiXinSDK.InitWeiXinShare("wx1");
			TakePhotoHelper.Instance.TakePhoto(1);
			BuglyUnity.Instance.InitBuglySDK();
		};
		Host.Reset(RuntimePlatform.Android);
		string log = Host.Capture(bridges);
		Assert.Contains("[JNI] com.gartara.plugins.weixin.WeiXinFactory.initWXShare(wx1)", log);
		Assert.Contains("[JNI] com.gartara.plugins.customhead.CustomHeadFactory.takePhoto(1, 100, 100, avatar.jpg)", log);
		Assert.Contains("[Bugly] ConfigDefault(, , gartara, 0)", log);

		// The second Reset sets isEditor to true. SDKFactory log lines are stripped before the
		// check, and no other Factory call may appear.
		Host.Reset(RuntimePlatform.Android, true);
		log = Host.Capture(bridges);
		Assert.DoesNotContain("Factory.", log.Replace("SDK:[com.gartara.sdk.SDKFactory.", ""));
	}
}
