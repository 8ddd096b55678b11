using UnityEngine;

/// <summary>
/// Platform SDK contract. AndroidSdkAPI forwards each member to a Java proxy by name. WindowsSdkAPI
/// returns fixed values or fakes callbacks.
/// </summary>
public interface ISdkAPI {

    //获取SDK平台配置的KEY
    string getAppKey();

    //获取SDK下载包渠道Id
	string getChannelId();

    //获取SDK平台渠道ID
	string getChannelEnum();
    
    //取SDK平台名称
	string getChannelName();

	string getAdId();

	string getToken();
    
    //设置SDK回调函数接收器
    /// <summary>
    /// Names the object that receives the callbacks declared in ISdkCallBack.
    /// </summary>
    void setSdkCallBackReceiver(string receiver_name_);
    
    //登录平台账户
    void login(string custom_params_);
    
    //注销平台账号
    void logout(string custom_params_);
    
    //打开平台用户中心
    void openUserCenter(string custom_params_);
    
    //退出游戏
    void exitGame(string custom_params_);
    
    //发起支付
    void pay(SdkPayInfo pay_info_);

    //强制释放SDK资源
    void releaseSdkResource(string custom_params_);

    //切换账户
    void switchAccount(string custom_params_);

	/// <summary>
	/// Takes server address, port and credentials before login is called.
	/// Only the desktop implementation uses this: it keeps the account and returns it from
	/// getChannelName. On Android it does nothing.
	/// </summary>
	void setupLogin(string server_ip, int port, string account, string pasw);

	/// <summary>
	/// Sends the player's ids with the code. On desktop nothing is sent.
	/// </summary>
	void exchangeGiftCode(string uid, string roleId, string zoneId, string serverId, string cdkey);

	/// <summary>
	/// Takes the role, the mission id and name, and custom parameters.
	/// </summary>
	void refreshQuestionnaire(SdkRoleInfo role_info_, string missionId, string missionName, string customParams);

	/// <summary>
	/// Width and height are given as percentages of the screen.
	/// The size values are passed on as plain ints without any check.
	/// </summary>
	void openXgQuestionnaire(int widthPercent, int heightPercent, string customParams);

    //账户创建时调用
    void accountCreate(SdkRoleInfo role_info_);
    
    //玩家登陆成功时调用
    void playerLogin(SdkRoleInfo role_info_);
    
    //玩家注销账号或切换账号时调用
    void playerLogout(SdkRoleInfo role_info_);
    
    //玩家角色创建成功时调用
    void playerCreated(SdkRoleInfo role_info_);
    
    //玩家角色升级成功时调用
    void playerLevelup(SdkRoleInfo role_info_);
    
    //任务开始
    void missionBegin(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_);
    
    //任务成功
    void missionSuccess(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_);
    
    //任务失败
    void missionFail(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_);
    
    //任务异常退出
    void missionExit(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_);
    
    //支付账单完成时调用
    void payFinish(SdkPayInfo pay_info_);

    //设置ios商品列表（参数是输入参数,参数名、个数）
    /// <summary>
    /// count is passed alongside the array and is expected to match its length.
    /// </summary>
    void SetProductIdentifiers(string[] identifers, int count);

    //支付开始 (参数是输入参数,商品列表中，商品名字， 价格)
    /// <summary>
    /// Price is passed as an integer amount with the product id.
    /// </summary>
    void payStart(string product_id, int rmb);

    //打开App审核界面 (参数：应用id)
    void openAppstoreComment(string appid);

    //获取tokens的个数
	int getTokenCount();

	//根据索引获取Token
	/// <summary>
	/// Index is expected to lie between zero and getTokenCount() minus one.
	/// </summary>
	string getTokenByIndex(int index);
};
