/*
 * Shared base for the analytics sinks: it gives no-op virtual handlers for every lifecycle, login,
 * role and payment event, plus helpers that subclasses combine into a payload. The os and isdk
 * properties pick their values from Application.platform on each read. channelcode builds a
 * channel tag from the platform SDK. StatisticsData packs these with per-event fields into an
 * object that LitJson turns into JSON. Subclasses override only the events they report, and
 * anything not overridden stays silent.
 */
using UnityEngine;
using LitJson;
public class BaseStatistics : IStatistics
{
	/// <summary>
	/// Numeric codes sent as StatisticsData.eventid after an int cast. The values are not
	/// contiguous and not in declaration order (OpenAnnounce sits below LoginPlatform), so match
	/// them by name, not by position.
	/// </summary>
	protected enum EventID
	{
		Launch = 11001,
		FirstSceneCG = 11003,
		UpdateCheck = 11004,
		UpdateSource = 11005,
		UnzipSource = 11006,
		LoadSource = 11007,
		LoginPlatform = 11009,
		OpenAnnounce = 11008,
		SelectServer = 11012,
		LoginServer = 11013,
		RoleCreate = 11014,
		RoleSelect = 11015,
		EnterGameClick = 11016,
		SceneEnterFirst = 11017,
		UseGiftCode = 11018,
	}

	protected const string GAME_NAME = "jsws";

	protected virtual string os
	{
		get
		{
			switch (Application.platform)
			{
				case RuntimePlatform.Android: return "android";
				case RuntimePlatform.IPhonePlayer: return "ios";
				default: return "other";
			}
		}
	}

	/// <summary>
	/// Re-evaluated on every read, so one channelcode access queries the platform SDK singleton up
	/// to three times. Any platform other than Android and iOS falls back to the Windows
	/// implementation.
	/// </summary>
	protected ISdkAPI isdk
	{
		get
		{
			switch (Application.platform)
			{
				case RuntimePlatform.Android: return AndroidSdkAPI.instance;
				case RuntimePlatform.IPhonePlayer: return IosSdkAPI.instance;
				default: return WindowsSdkAPI.instance;
			}
		}
	}

	/// <summary>
	/// Joins the enum and the id with '#' when the id is non-empty, so enum "3" and id "ab" give
	/// "3#ab". A null or empty id yields just the enum.
	/// </summary>
	protected string channelcode
	{
		get
		{
			if (!string.IsNullOrEmpty(isdk.getChannelId()))
			{
				return isdk.getChannelEnum() + "#" + isdk.getChannelId();
			}
			else
			{
				return isdk.getChannelEnum();
			}
		}
	}

	protected class StatisticsData
	{
		public string gamename;
		public string os;
		public string dbname;
		public string channelcode;
		public string accountid;
		public string equdid;
		public string roleid;
		public int eventid;
		public string msg;
		public string stat_time;

		public StatisticsData(string gamename, string os, string dbname, string channelcode, string accountid, string equdid, string roleid, int eventid, string msg, string stat_time)
		{
			this.gamename = gamename;
			this.os = os;
			this.dbname = dbname;
			this.channelcode = channelcode;
			this.accountid = accountid;
			this.equdid = equdid;
			this.roleid = roleid;
			this.eventid = eventid;
			this.msg = msg;
			this.stat_time = stat_time;
		}

		/// <summary>
		/// JsonMapper serializes the public fields by name, so renaming a field changes the JSON
		/// key the receiver sees.
		/// </summary>
		public string ToJson()
		{
			return JsonMapper.ToJson(this);
		}
	}

	public virtual void FirstLaunch()
	{
	}

	public virtual void Launch()
	{
	}

	public virtual void SetQuest(string questId, string status, string questType, int level)
	{
	}

	public virtual void FirstLoad(string acount, string serverid)
	{
	}

	public virtual void UpdateCheck()
	{
	}

	public virtual void UpdateSource()
	{
	}

	public virtual void UnzipSource()
	{
	}

	public virtual void LoadSource()
	{
	}

	public virtual void LoadConfig()
	{
	}

	public virtual void LoginPlatform()
	{
	}

	public virtual void SDKLoginSuccess()
	{
	}

	public virtual void OpenAnnounce()
	{
	}

	public virtual void CloseAnnounce()
	{
	}

	public virtual void OnServerFace()
	{
	}

	public virtual void SelectServer()
	{
	}

	public virtual void LoginServer()
	{
	}

	public virtual void OnRoleFace()
	{
	}

	public virtual void RoleCreate(string accountid)
	{
	}

	public virtual void RoleCreateSuccess(string accountid)
	{
	}

	public virtual void RoleSelect(string accountid, string roleid)
	{
	}

	public virtual void EnterGameClick(string accountid, string roleid, string serverid = null, int level = 0)
	{
	}

	public virtual void SceneEnterFirst(string accountid, string roleid)
	{
	}

	public virtual void UseGiftCode(string giftCode, string accountid, string roleid)
	{
	}

	public virtual void FirstSceneCG(string accountid, string roleid)
	{
	}

	// iap传入支付信息
	public virtual void PayStart(string accountid, SdkPayInfo payinfo)
	{
	}

	// iap传入支付信息
	public virtual void PaySuccess(string accountid, SdkPayInfo payinfo)
	{
	}
}
