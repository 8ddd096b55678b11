/*
 * Trace-only sink: each override writes a fixed message naming the event to LOG.Trace and sends
 * nothing over the network. The facade uses it on the Windows player in place of the HTTP sink.
 * FirstLaunch, SDKLoginSuccess, OnServerFace, OnRoleFace and RoleCreateSuccess are not overridden,
 * so they stay silent through the base no-ops.
 */
using UnityEngine;
using LitJson;

public class GARTARAStatistics : BaseStatistics
{
	public GARTARAStatistics()
	{
	}

	public override void Launch()
	{
		LOG.Trace("GARTARAStatistics Launch");
	}

	public override void UpdateCheck()
	{
		LOG.Trace("GARTARAStatistics UpdateCheck");
	}

	public override void UpdateSource()
	{
		LOG.Trace("GARTARAStatistics UpdateSource");
	}

	public override void UnzipSource()
	{
		LOG.Trace("GARTARAStatistics UnzipSource");
	}

	public override void LoadSource()
	{
		LOG.Trace("GARTARAStatistics LoadSource");
	}

	public override void LoadConfig()
	{
		LOG.Trace("GARTARAStatistics LoadConfig");
	}

	public override void LoginPlatform()
	{
		LOG.Trace("GARTARAStatistics LoginPlatform");
	}

	public override void OpenAnnounce()
	{
		LOG.Trace("GARTARAStatistics OpenAnnounce");
	}

	public override void CloseAnnounce()
	{
		LOG.Trace("GARTARAStatistics CloseAnnounce");
	}

	public override void LoginServer()
	{
		LOG.Trace("GARTARAStatistics LoginServer");
	}

	public override void RoleCreate(string accountid)
	{
		LOG.Trace("GARTARAStatistics RoleCreate");
	}

	public override void RoleSelect(string accountid, string roleid)
	{
		LOG.Trace("GARTARAStatistics RoleSelect");
	}

	public override void EnterGameClick(string accountid, string roleid, string serverid = null, int level = 0)
	{
		LOG.Trace("GARTARAStatistics EnterGameClick");
	}

	public override void SceneEnterFirst(string accountid, string roleid)
	{
		LOG.Trace("GARTARAStatistics SceneEnterFirst");
	}

	public override void SelectServer()
	{
		LOG.Trace("GARTARAStatistics SelectServer");
	}

	public override void UseGiftCode(string giftCode, string accountid, string roleid)
	{
		// Appends the raw gift code to the trace; a null code concatenates as empty text.
		LOG.Trace("GARTARAStatistics UseGiftCode:" + giftCode);
	}

	public override void FirstSceneCG(string accountid, string roleid)
	{
		LOG.Trace("GARTARAStatistics FirstSceneCG");
	}

	/// <summary>
	/// Runs for the facade's LoadFirst, since Statistics maps that call to FirstLoad.
	/// </summary>
	public override void FirstLoad(string acount, string serverid)
	{
		LOG.Trace("GARTARAStatistics FirstLoad");
	}

	public override void SetQuest(string questId, string status, string questType, int level)
	{
		// Only the quest id is logged; status, type and level are dropped.
		LOG.Trace("GARTARAStatistics SetQuest: " + questId);
	}

	public override void PaySuccess(string accountid, SdkPayInfo payinfo)
	{
		// Logs the account id only. payinfo is not read, so a null payinfo does not fail here.
		LOG.Trace("GARTARAStatistics PaySuccess: " + accountid);
	}

	public override void PayStart(string accountid, SdkPayInfo payinfo)
	{
		LOG.Trace("GARTARAStatistics PayStart: " + accountid);
	}
}
