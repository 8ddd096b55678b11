/*
 * Reports registration together with role creation, plus login and successful payment, through the
 * TalkingData wrapper. Other events keep the base no-ops.
 */
using UnityEngine;
using LitJson;
using System;

public class TalkingDataStatistics : BaseStatistics
{
	public TalkingDataStatistics()
	{
	}

	public override void RoleCreate(string accountid)
	{
		// OnRegister runs before OnCreateRole, and the role call receives the full StatisticsData
		// JSON rather than a role name.
		StatisticsData statistics = new StatisticsData(GAME_NAME, os, string.Empty, channelcode, accountid, CApplication.GetIMEI(), string.Empty, (int)EventID.RoleCreate, string.Empty, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		TalkingData.OnRegister(accountid);
		TalkingData.OnCreateRole(statistics.ToJson());
	}

	public override void EnterGameClick(string accountid, string roleid, string serverid = null, int level = 0)
	{
		TalkingData.OnLogin(accountid);
	}

	public override void PaySuccess(string accountid, SdkPayInfo payinfo)
	{
		TalkingData.OnPay(accountid, payinfo.gameTradeNo, payinfo.payAmount, payinfo.pay_type);
	}
}
