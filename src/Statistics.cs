/*
 * Static facade that fans each game event out to three lazily created sinks, always in the order
 * ilog, talkingData, reyun. Some calls also reach AppsFlyer, Crasheye or the Android SDK's
 * custom-event hook. Each sink is built on first use and then reused for the life of the process.
 * Because the calls run in sequence, an exception from one sink stops the later ones for that
 * event. A few update-progress and custom-event methods bypass the three sinks entirely.
 */
using UnityEngine;
using System;
using CrasheyeLib;

public class Statistics
{
	/// <summary>
	/// Cached sink. It stays null until the ilog getter completes, so a failed creation is retried
	/// on the next access.
	/// </summary>
	private static IStatistics ilog_ = null;
	/// <summary>
	/// ilog统计系统.
	/// </summary>
	private static IStatistics ilog
	{
		get
		{
			if (ilog_ == null)
			{
				ISdkAPI sdk = null;

				switch (Application.platform)
				{
					case RuntimePlatform.Android:
						sdk = AndroidSdkAPI.instance;
						break;
					case RuntimePlatform.IPhonePlayer:
						sdk = IosSdkAPI.instance;
						break;
					default:
						sdk = WindowsSdkAPI.instance;
						break;
				}

				// Convert.ToInt32 throws FormatException on a non-numeric channel string. That
				// leaves ilog_ null, so every later event fails the same way.
				int channelId = Convert.ToInt32(sdk.getChannelEnum());

				// The Windows player only traces; every other platform posts to the HTTP sink.
				if (Application.platform == RuntimePlatform.WindowsPlayer)
				{
					// Only RuntimePlatform.WindowsPlayer lands here. The Windows editor is a
					// different enum value, so editor runs get the HTTP sink.
					ilog_ = new GARTARAStatistics();
				}
				else
				{
					ilog_ = new EVLETIAStatistics();
				}
			}
			return ilog_;
		}
	}

	private static IStatistics talkingData_ = null;
	/// <summary>
	/// TalkingData统计系统
	/// </summary>
	private static IStatistics talkingData
	{
		get
		{
			if (talkingData_ == null)
			{
				talkingData_ = new TalkingDataStatistics();
			}
			return talkingData_;
		}
	}

	private static IStatistics reyun_ = null;
	/// <summary>
	/// 热云统计系统
	/// </summary>
	private static IStatistics reyun
	{
		get
		{
			if (reyun_ == null)
			{
				reyun_ = new ReyunStatistics();
			}
			return reyun_;
		}
	}

	// 任务统计
	public static void SetQuest(string questid, string status, string questtype, int level)
	{
		// Among the sinks built here, only the trace sink overrides SetQuest, so off the Windows
		// player quest events reach none of them.
		ilog.SetQuest(questid, status, questtype, level);
		talkingData.SetQuest(questid, status, questtype, level);
		reyun.SetQuest(questid, status, questtype, level);
	}

	/// <summary>
	/// 第一次启动
	/// </summary>
	public static void LoadFirst(string account, string serverid)
	{
		ilog.FirstLoad(account, serverid);
		talkingData.FirstLoad(account, serverid);
		reyun.FirstLoad(account, serverid);
	}

	/// <summary>
	/// Launch this instance.
	/// 每启动一次
	/// </summary>
	public static void Launch()
	{
		// The key defaults to 0 when absent, so FirstLaunch fires on the first run and on any run
		// after PlayerPrefs is cleared. It is sent before the regular Launch events.
		if (PlayerPrefs.GetInt("FirstLaunch", 0) == 0)
		{
			ilog.FirstLaunch();
			talkingData.FirstLaunch();
			reyun.FirstLaunch();
			// SetInt alone changes the value in memory. Unity writes PlayerPrefs to storage on a
			// normal quit or an explicit Save, so a run that ends abnormally before then reports
			// FirstLaunch again.
			PlayerPrefs.SetInt("FirstLaunch", 1);
		}
		ilog.Launch();
		talkingData.Launch();
		reyun.Launch();
		// Crash-log registration and the AppsFlyer launch happen after the three sinks, on every
		// launch.
		Crasheye.RegisterLogCallback();
		AppsFlyer.Launch();
	}

	/// <summary>
	/// 进入检测更新界面
	/// </summary>
	public static void UpdateCheck()
	{
		ilog.UpdateCheck();
		talkingData.UpdateCheck();
		reyun.UpdateCheck();
	}

	/// <summary>
	/// 开始进入更新更新界面
	/// </summary>
	public static void UpdateSource()
	{
		ilog.UpdateSource();
		talkingData.UpdateSource();
		reyun.UpdateSource();
		AppsFlyer.UpdateSource();
		// The Android SDK singleton is called directly, whatever the current platform.
		AndroidSdkAPI.instance.customeStaticsEvent("UpdateSource_Start");
	}

	/// <summary>
	/// 更新到50%
	/// </summary>
	public static void UpdateSourceHalf()
	{
		// This progress marker goes only to the Android custom-event hook, not to the three sinks.
		AndroidSdkAPI.instance.customeStaticsEvent("UpdateSource_Half");
	}

	/// <summary>
	/// 更新完成
	/// </summary>
	public static void UpdateSourceComplete()
	{
		// Completion reaches AppsFlyer and the Android hook, while UpdateSourceError reaches
		// AppsFlyer only.
		AppsFlyer.UpdateSourceComplete();
		AndroidSdkAPI.instance.customeStaticsEvent("UpdateSource_End");
	}

	/// <summary>
	/// 更新失败
	/// </summary>
	/// <param name="error"></param>
	public static void UpdateSourceError(string error = "")
	{
		AppsFlyer.UpdateSourceError(error);
	}

	/// <summary>
	/// 自定义事件统计
	/// </summary>
	/// <param name="eventname"></param>
	public static void CustomEvent(string eventname = "")
	{
		AppsFlyer.CustomEvent(eventname);
	}

	/// <summary>
	/// 进入一系列解压界面
	/// </summary>
	public static void UnzipSource()
	{
		ilog.UnzipSource();
		talkingData.UnzipSource();
		reyun.UnzipSource();
	}

	/// <summary>
	/// loadsource
	/// </summary>
	public static void LoadSource()
	{
		ilog.LoadSource();
		talkingData.LoadSource();
		reyun.LoadSource();
	}

	/// <summary>
	/// 每次解解压/加载sconfig
	/// </summary>
	public static void LoadConfig()
	{
		ilog.LoadConfig();
		talkingData.LoadConfig();
		reyun.LoadConfig();
	}

	/// <summary>
	/// SDK平台登录
	/// </summary>
	public static void LoginPlatform()
	{
		ilog.LoginPlatform();
		talkingData.LoginPlatform();
		reyun.LoginPlatform();

	}

	public static void SDKLoginSuccess()
	{
		ilog.SDKLoginSuccess();
		talkingData.SDKLoginSuccess();
		reyun.SDKLoginSuccess();
	}

	/// <summary>
	/// 打开公告
	/// </summary>
	public static void OpenAnnounce()
	{
		ilog.OpenAnnounce();
		talkingData.OpenAnnounce();
		reyun.OpenAnnounce();
	}

	/// <summary>
	/// 关闭公告
	/// </summary>
	public static void CloseAnnounce()
	{
		ilog.CloseAnnounce();
		talkingData.CloseAnnounce();
		reyun.CloseAnnounce();
	}

	/// <summary>
	/// 登录游戏
	/// </summary>
	public static void LoginServer()
	{
		ilog.LoginServer();
		talkingData.LoginServer();
		reyun.LoginServer();

	}

	/// <summary>
	/// RoleFace
	/// </summary>
	public static void OnRoleFace()
	{
		ilog.OnRoleFace();
		talkingData.OnRoleFace();
		reyun.OnRoleFace();
	}

	/// <summary>
	/// 创建角色
	/// </summary>
	public static void RoleCreate(string accountid)
	{
		ilog.RoleCreate(accountid);
		talkingData.RoleCreate(accountid);
		reyun.RoleCreate(accountid);
	}

	public static void RoleCreateSuccess(string accountid)
	{
		ilog.RoleCreateSuccess(accountid);
		talkingData.RoleCreateSuccess(accountid);
		reyun.RoleCreateSuccess(accountid);
	}

	/// <summary>
	/// 选择角色
	/// </summary>
	public static void RoleSelect(string accountid, string roleid)
	{
		ilog.RoleSelect(accountid, roleid);
		talkingData.RoleSelect(accountid, roleid);
		reyun.RoleSelect(accountid, roleid);
	}

	/// <summary>
	/// 点击进入游戏
	/// </summary>
	public static void EnterGameClick(string accountid, string roleid, string serverid, int level)
	{
		// Callers must pass serverid and level explicitly, because this method declares no
		// defaults, unlike the sink overrides.
		ilog.EnterGameClick(accountid, roleid, serverid, level);
		talkingData.EnterGameClick(accountid, roleid, serverid, level);
		reyun.EnterGameClick(accountid, roleid, serverid, level);
	}

	/// <summary>
	/// 第一次进入场景
	/// </summary>
	public static void SceneEnterFirst(string accountid, string roleid)
	{
		ilog.SceneEnterFirst(accountid, roleid);
		talkingData.SceneEnterFirst(accountid, roleid);
		reyun.SceneEnterFirst(accountid, roleid);
	}

	/// <summary>
	///  选择服务器完毕
	/// </summary>
	public static void OnServerFace()
	{
		ilog.OnServerFace();
		talkingData.OnServerFace();
		reyun.OnServerFace();
	}

	/// <summary>
	/// 选择服务器
	/// </summary>
	public static void SelectServer()
	{
		ilog.SelectServer();
		talkingData.SelectServer();
		reyun.SelectServer();
	}

	/// <summary>
	/// 使用礼包
	/// </summary>
	/// <param name="giftCode"></param>
	/// <param name="accountid"></param>
	/// <param name="roleid"></param>
	public static void UseGiftCode(string giftCode, string accountid, string roleid)
	{
		ilog.UseGiftCode(giftCode, accountid, roleid);
		talkingData.UseGiftCode(giftCode, accountid, roleid);
		reyun.UseGiftCode(giftCode, accountid, roleid);
	}

	/// <summary>
	/// 进入场景序章CG
	/// </summary>
	/// <param name="accountid"></param>
	/// <param name="roleid"></param>
	public static void FirstSceneCG(string accountid, string roleid)
	{
		ilog.FirstSceneCG(accountid, roleid);
		talkingData.FirstSceneCG(accountid, roleid);
		reyun.FirstSceneCG(accountid, roleid);
	}

	// 支付开始统计
	public static void PayStart(string accountid, SdkPayInfo payinfo)
	{
		// Of the non-trace sinks, only ReyunStatistics overrides PayStart.
		ilog.PayStart(accountid, payinfo);
		talkingData.PayStart(accountid, payinfo);
		reyun.PayStart(accountid, payinfo);
	}

	// 支付成功调用统计
	public static void PaySuccess(string accountid, SdkPayInfo payinfo)
	{
		ilog.PaySuccess(accountid, payinfo);
		talkingData.PaySuccess(accountid, payinfo);
		reyun.PaySuccess(accountid, payinfo);

		// AF统计总额
		AppsFlyer.Instance.PaySuccess(accountid, payinfo);
	}
}
