/*
 * Reports startup, update, login, role and gift-code events by building a StatisticsData record
 * and posting its JSON to a fixed HTTP endpoint through HttpSenderPost. Each reporting method
 * follows the same three steps: fill the record, serialize it, call Send. The device id comes from
 * CApplication.GetIMEI, the channel and os come from the base class, and the timestamp comes from
 * local time. dbname is always empty. LoadConfig and CloseAnnounce have empty bodies, and events
 * not overridden here inherit the base no-ops.
 */
using UnityEngine;
using LitJson;
using System;
public class EVLETIAStatistics : BaseStatistics
{
	/// <summary>
	/// Every posting method in this class sends to this single address.
	/// </summary>
	private const string LOG_URL = "http://stats.example:10021/custom_event";

	public EVLETIAStatistics()
	{
	}

	public override void Launch()
	{
		// Account, role and message are empty strings here. The timestamp is local time on a
		// 24-hour clock with no time-zone offset, so the receiver must assume the device's zone.
		StatisticsData statistics = new StatisticsData(GAME_NAME, os, string.Empty, channelcode, string.Empty, CApplication.GetIMEI(), string.Empty, (int)EventID.Launch, string.Empty, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		// A new sender is created for each event, and Send is called once; nothing here checks its
		// result or retries.
		HttpSenderPost sender = new HttpSenderPost(LOG_URL, statistics.ToJson());
		sender.Send();
	}

	public override void UpdateCheck()
	{
		// Same record as Launch with only the event id changed. The source, platform-login,
		// announce, server-login and server-select events below differ in this same single field.
		StatisticsData statistics = new StatisticsData(GAME_NAME, os, string.Empty, channelcode, string.Empty, CApplication.GetIMEI(), string.Empty, (int)EventID.UpdateCheck, string.Empty, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		HttpSenderPost sender = new HttpSenderPost(LOG_URL, statistics.ToJson());
		sender.Send();
	}

	public override void UpdateSource()
	{
		StatisticsData statistics = new StatisticsData(GAME_NAME, os, string.Empty, channelcode, string.Empty, CApplication.GetIMEI(), string.Empty, (int)EventID.UpdateSource, string.Empty, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		HttpSenderPost sender = new HttpSenderPost(LOG_URL, statistics.ToJson());
		sender.Send();
	}

	public override void UnzipSource()
	{
		StatisticsData statistics = new StatisticsData(GAME_NAME, os, string.Empty, channelcode, string.Empty, CApplication.GetIMEI(), string.Empty, (int)EventID.UnzipSource, string.Empty, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		HttpSenderPost sender = new HttpSenderPost(LOG_URL, statistics.ToJson());
		sender.Send();
	}

	public override void LoadSource()
	{
		StatisticsData statistics = new StatisticsData(GAME_NAME, os, string.Empty, channelcode, string.Empty, CApplication.GetIMEI(), string.Empty, (int)EventID.LoadSource, string.Empty, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		HttpSenderPost sender = new HttpSenderPost(LOG_URL, statistics.ToJson());
		sender.Send();
	}

	/// <summary>
	/// Empty body, so config loads produce no request even though the facade calls this.
	/// </summary>
	public override void LoadConfig()
	{
	}

	public override void LoginPlatform()
	{
		StatisticsData statistics = new StatisticsData(GAME_NAME, os, string.Empty, channelcode, string.Empty, CApplication.GetIMEI(), string.Empty, (int)EventID.LoginPlatform, string.Empty, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		HttpSenderPost sender = new HttpSenderPost(LOG_URL, statistics.ToJson());
		sender.Send();
	}

	public override void OpenAnnounce()
	{
		StatisticsData statistics = new StatisticsData(GAME_NAME, os, string.Empty, channelcode, string.Empty, CApplication.GetIMEI(), string.Empty, (int)EventID.OpenAnnounce, string.Empty, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		HttpSenderPost sender = new HttpSenderPost(LOG_URL, statistics.ToJson());
		sender.Send();
	}

	public override void CloseAnnounce()
	{
	}

	public override void LoginServer()
	{
		StatisticsData statistics = new StatisticsData(GAME_NAME, os, string.Empty, channelcode, string.Empty, CApplication.GetIMEI(), string.Empty, (int)EventID.LoginServer, string.Empty, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		HttpSenderPost sender = new HttpSenderPost(LOG_URL, statistics.ToJson());
		sender.Send();
	}

	public override void RoleCreate(string accountid)
	{
		// Carries the account id but leaves the role id empty.
		StatisticsData statistics = new StatisticsData(GAME_NAME, os, string.Empty, channelcode, accountid, CApplication.GetIMEI(), string.Empty, (int)EventID.RoleCreate, string.Empty, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		HttpSenderPost sender = new HttpSenderPost(LOG_URL, statistics.ToJson());
		sender.Send();
	}

	public override void RoleSelect(string accountid, string roleid)
	{
		// Sends both the account id and the role id that are passed in.
		StatisticsData statistics = new StatisticsData(GAME_NAME, os, string.Empty, channelcode, accountid, CApplication.GetIMEI(), roleid, (int)EventID.RoleSelect, string.Empty, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		HttpSenderPost sender = new HttpSenderPost(LOG_URL, statistics.ToJson());
		sender.Send();
	}

	public override void EnterGameClick(string accountid, string roleid, string serverid = null, int level = 0)
	{
		// serverid and level are accepted to match the overridden signature, but neither is
		// written into the record.
		StatisticsData statistics = new StatisticsData(GAME_NAME, os, string.Empty, channelcode, accountid, CApplication.GetIMEI(), roleid, (int)EventID.EnterGameClick, string.Empty, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		HttpSenderPost sender = new HttpSenderPost(LOG_URL, statistics.ToJson());
		sender.Send();
	}

	public override void SceneEnterFirst(string accountid, string roleid)
	{
		StatisticsData statistics = new StatisticsData(GAME_NAME, os, string.Empty, channelcode, accountid, CApplication.GetIMEI(), roleid, (int)EventID.SceneEnterFirst, string.Empty, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		HttpSenderPost sender = new HttpSenderPost(LOG_URL, statistics.ToJson());
		sender.Send();
	}

	public override void SelectServer()
	{
		StatisticsData statistics = new StatisticsData(GAME_NAME, os, string.Empty, channelcode, string.Empty, CApplication.GetIMEI(), string.Empty, (int)EventID.SelectServer, string.Empty, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		HttpSenderPost sender = new HttpSenderPost(LOG_URL, statistics.ToJson());
		sender.Send();
	}

	public override void UseGiftCode(string giftCode, string accountid, string roleid)
	{
		// The only event in this class that fills msg; it places the gift code there.
		StatisticsData statistics = new StatisticsData(GAME_NAME, os, string.Empty, channelcode, accountid, CApplication.GetIMEI(), roleid, (int)EventID.UseGiftCode, giftCode, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		HttpSenderPost sender = new HttpSenderPost(LOG_URL, statistics.ToJson());
		sender.Send();
	}

	public override void FirstSceneCG(string accountid, string roleid)
	{
		StatisticsData statistics = new StatisticsData(GAME_NAME, os, string.Empty, channelcode, accountid, CApplication.GetIMEI(), roleid, (int)EventID.FirstSceneCG, string.Empty, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		HttpSenderPost sender = new HttpSenderPost(LOG_URL, statistics.ToJson());
		sender.Send();
	}
}
