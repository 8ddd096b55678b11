/*
 * Desktop ISdkAPI implementation that returns fixed values and keeps the account from setupLogin.
 * For logout, exitGame and pay it builds an errorCode=…&msg=… string and delivers it with
 * SendMessage to a GameObject named SDKCallBack. SdkCallBackRetMsg parses strings of that shape
 * back into a code and a list of messages.
 */
using UnityEngine;

public class SdkCallBackRetMsg{
	public int errorCode;
	public System.Collections.Generic.List<string> msg;

	/// <summary>
	/// Splits on &amp; and then on =. The errorCode value becomes the int; any other pair's value
	/// is appended to msg in order and its key is dropped. Example: "errorCode=8&amp;msg=" gives
	/// errorCode 8 and a msg list holding one empty string.
	/// </summary>
	public SdkCallBackRetMsg(string ret){
		msg = new System.Collections.Generic.List<string>();
		
		string[] vals = ret.Split(new char[]{ '&' });
		for(int i=0; i < vals.Length; i++){
			string[] items = vals[i].Split(new char[]{ '=' });
			if(items[0] == "errorCode"){
				errorCode = System.Convert.ToInt32(items[1]);
			} else {
				msg.Add(items[1]);
			}
		}
	}
};
public class WindowsSdkAPI : ISdkAPI{
    /// <summary>
    /// Empty until setupLogin stores an account.
    /// </summary>
    private string account = string.Empty;

    private static WindowsSdkAPI _instance = null;
    public static WindowsSdkAPI instance {
        get {
            if(_instance == null) {
                _instance = new WindowsSdkAPI();
            }
            return _instance;
        }
    }

	public string getAppKey(){
        return string.Empty;
	}

    public string getChannelId(){
		return "gartara";
	}

    public string getChannelEnum(){
		return "1";
	}

    public string getChannelName(){
        return account;
	}

    public string getAdId(){
        return "1";
	}
	
	public string getToken(){
		return string.Empty;
	}

    public void setSdkCallBackReceiver(string receiver_name_) {
    }

    public void login(string custom_params_){
        
	}

    public void logout(string custom_params_){
		// Formatting null for msg yields an empty value, so the string ends in "msg=".
		string res = string.Format("errorCode={0}&msg={1}", (int)SdkCallBackErrorCode.LogoutFinish, null);
        // GameObject.Find looks the receiver up by name on every call; the first SendMessage
        // argument selects the method that receives the result string.
        GameObject.Find ("SDKCallBack").SendMessage ("logoutCallBack", res);
	}

    public void openUserCenter(string custom_params_){

	}

    public void exitGame(string custom_params_){
		string res = string.Format("errorCode={0}&msg={1}", (int)SdkCallBackErrorCode.ExitNoChannelExiter, null);
        GameObject.Find ("SDKCallBack").SendMessage ("exitGameCallBack", res);
	}

	public void payStart(string product_id, int amount){

	}

    public void pay(SdkPayInfo pay_info_){
		// Reports code 8 as a literal rather than through an SdkCallBackErrorCode member.
		string res = string.Format("errorCode={0}&msg={1}", 8, null);
        GameObject.Find ("SDKCallBack").SendMessage ("payCallBack", res);
	}

    public void releaseSdkResource(string custom_params_) {

	}
    
    public void switchAccount(string custom_params_) {

	}

	public void setupLogin(string server_ip, int port, string account, string pasw){
        this.account = account;
	}

	public void exchangeGiftCode(string uid, string roleId, string zoneId, string serverId, string cdkey){

	}

    public void accountCreate(SdkRoleInfo role_info_) {

    }

    public void playerLogin(SdkRoleInfo role_info_) {
    }

    public void playerLogout(SdkRoleInfo role_info_) {
    }

    public void playerCreated(SdkRoleInfo role_info_) {
    }

    public void playerLevelup(SdkRoleInfo role_info_) {
    }

    public void missionBegin(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_) {
    }

    public void missionSuccess(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_) {
    }

    public void missionFail(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_) {
    }

    public void missionExit(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_) {
    }

    public void payFinish(SdkPayInfo pay_info_) {
    }

	public void refreshQuestionnaire(SdkRoleInfo role_info_, string missionId, string missionName, string customParams){
	}

	public void openXgQuestionnaire(int widthPercent, int heightPercent, string customParams){

	}

    public void SetProductIdentifiers(string[] identifers, int count) {
    }

    public void openAppstoreComment(string appid){
    }

	public int getTokenCount() {
		// Because zero tokens are reported, getTokenByIndex has no valid index and returns an
		// empty string for any input.
		return 0;
	}
	
	public string getTokenByIndex(int index) {
		return string.Empty;
	}
};
