public interface ISdkAPI
{
    string getAppKey();

    string getChannelId();

    string getChannelEnum();

    string getChannelName();

    string getToken();

    string getAdId();

    /// <summary>
    /// Names the object that receives the callbacks declared in ISdkCallBack.
    /// </summary>
    void setSdkCallBackReceiver(string receiver_name_);

    /// <summary>
    /// Takes server address, port and credentials before login is called.
    /// </summary>
    void setupLogin(string server_ip, int port, string account, string pasw);

    void login(string custom_params_);

    void logout(string custom_params_);

    void openUserCenter(string custom_params_);

    void exitGame(string custom_params_);

    void pay(SdkPayInfo pay_info_);

    void releaseSdkResource(string custom_params_);

    void switchAccount(string custom_params_);

    void exchangeGiftCode(string uid, string roleId, string zoneId, string serverId, string cdkey);
    /// <summary>
    /// Takes the role, the mission id and name, and custom parameters.
    /// </summary>
    void refreshQuestionnaire(SdkRoleInfo role_info_, string missionId, string missionName, string customParams);

    /// <summary>
    /// Width and height are given as percentages of the screen.
    /// </summary>
    void openXgQuestionnaire(int widthPercent, int heightPercent, string customParams);

    void accountCreate(SdkRoleInfo role_info_);

    void playerLogin(SdkRoleInfo role_info_);

    void playerLogout(SdkRoleInfo role_info_);

    void playerCreated(SdkRoleInfo role_info_);

    void playerLevelup(SdkRoleInfo role_info_);

    void missionBegin(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_);

    void missionSuccess(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_);

    void missionFail(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_);

    void missionExit(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_);

    void payFinish(SdkPayInfo pay_info_);

    /// <summary>
    /// Price is passed as an integer amount with the product id.
    /// </summary>
    void payStart(string product_id, int rmb);

    /// <summary>
    /// count is passed alongside the array and is expected to match its length.
    /// </summary>
    void SetProductIdentifiers(string[] identifers, int count);

    void openAppstoreComment(string appid);

	int getTokenCount();

	/// <summary>
	/// Index is expected to lie between zero and getTokenCount() minus one.
	/// </summary>
	string getTokenByIndex(int index);
}
