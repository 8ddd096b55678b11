/*
 * Forwards registration, login and payment events to the ReYun singleton, mapping SdkPayInfo
 * fields onto its argument lists. All other events fall through to the base no-ops.
 */
using UnityEngine;
using LitJson;
using System;

public class ReyunStatistics : BaseStatistics
{

	public ReyunStatistics()
	{

	}

	// 注册
	public override void FirstLoad(string account, string serverid)
	{
		// The account goes in as both the first and the last argument, with a fixed "unknown"
		// second.
		ReYun.Instance.setRegisterWithAccountID(account, "unknown", serverid, account);
	}

	// 登陆
	public override void EnterGameClick(string accountid, string roleid, string serverid = "", int level = 0)
	{
		ReYun.Instance.setLoginWithAccountID(accountid, level, serverid, roleid);
	}

	// 支付开始
	public override void PayStart(string accountid, SdkPayInfo payinfo)
	{
		ReYun.Instance.setPaymentStart(payinfo.gameTradeNo,
			payinfo.pay_type,
			payinfo.currencyName,
			payinfo.payAmount,
			-1f,
			payinfo.productName,
			payinfo.productQuantity);
	}

	// 支付成功
	public override void PaySuccess(string accountid, SdkPayInfo payinfo)
	{
		// Same arguments as PayStart, plus the role level converted with Convert.ToInt32.
		ReYun.Instance.setPayment(payinfo.gameTradeNo,
			payinfo.pay_type,
			payinfo.currencyName,
			payinfo.payAmount,
			-1f,
			payinfo.productName,
			payinfo.productQuantity,
			Convert.ToInt32(payinfo.roleLevel));
	}
}
