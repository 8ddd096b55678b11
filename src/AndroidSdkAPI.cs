/*
 * Bridges the game's ISdkAPI calls to a Java SDK object on Android. Every call goes through one of
 * two SendAndroidMessage overloads, which fetch the proxy returned by the Java factory's static
 * getProxy and invoke a Java method of the given name with the given arguments; the generic
 * overload also returns the Java result. Most methods forward under their own name and pass role
 * or pay info as its ToString() text. The custom-params methods replace null or empty input with
 * an empty string. A few interface methods have empty bodies here and never reach Java.
 */
using System;
using UnityEngine;

public class AndroidSdkAPI : ISdkAPI {

    private static AndroidSdkAPI _instance = null;
    /// <summary>
    /// Created on first read and reused for every later read.
    /// </summary>
    public static AndroidSdkAPI instance {
        get {
            if(_instance == null) {
                _instance = new AndroidSdkAPI();
            }
            return _instance;
        }
    }

	/// <summary>
	/// Not cached: each read builds a new AndroidJavaClass and calls getProxy again, so each
	/// SendAndroidMessage call does the lookup twice, once for the null check and once for the call
	/// itself.
	/// </summary>
	private static AndroidJavaObject proxy{
		get
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.gartara.sdk.SDKFactory");
			return jc.CallStatic<AndroidJavaObject>("getProxy");
		}
	}
	
	/// <summary>
    /// 发送消息到Android
    /// </summary>
    /// <param name="method">方法名</param>
    /// <param name="parameters">参数</param>
    private void SendAndroidMessage(string method, params object[] parameters) {

        LOG.Debug("[AndroidSdkAPI] call method:" + method);
		// When the factory gives no proxy, the message is dropped without error after the debug
		// log.
		if(proxy != null) {
			proxy.Call(method, parameters);
		}
    }
	
	/// <summary>
	/// Typed variant for Java methods that return a value. With no proxy it returns default(T),
	/// which is null for the string getters and 0 for getTokenCount.
	/// </summary>
	private T SendAndroidMessage<T>(string method, params object[] parameters){
        LOG.Debug("[AndroidSdkAPI] call method:" + method);
        if (proxy != null)
        {
			return proxy.Call<T>(method, parameters);
        }
		return default(T);
	}

    public string getConfig(string key){
        return SendAndroidMessage<string>("getConfig", key);
    }

    public string getAppKey(){
        return SendAndroidMessage<string>("getAppKey");
    }

	public string getChannelId(){
		return SendAndroidMessage<string>("getChannelId");
	}

	public string getChannelEnum(){
		return SendAndroidMessage<string>("getChannelEnum");
	}
	
	public string getChannelName(){
		return SendAndroidMessage<string>("getChannelName");
	}

	public string getAdId(){
		return SendAndroidMessage<string>("getAdId");
	}

	public string getToken(){
        return SendAndroidMessage<string>("getToken");
	}

    public void setSdkCallBackReceiver(string receiver_name_) {
        SendAndroidMessage("setCallBackReceiver", receiver_name_);
    }

    public void login(string custom_params_){
        // Null becomes an empty string so the Java method always receives a string argument; the
        // same replacement repeats in the other custom-params methods below.
        if (string.IsNullOrEmpty(custom_params_))
            custom_params_ = String.Empty;
        SendAndroidMessage("login", custom_params_);
    }

    public void logout(string custom_params_){
        if (string.IsNullOrEmpty(custom_params_))
            custom_params_ = String.Empty;
        SendAndroidMessage("logout", custom_params_);
    }

    public void openUserCenter(string custom_params_){
        if (string.IsNullOrEmpty(custom_params_))
            custom_params_ = String.Empty;
        SendAndroidMessage("openUserCenter", custom_params_);
    }

    public void exitGame(string custom_params_){
        if (string.IsNullOrEmpty(custom_params_))
            custom_params_ = String.Empty;
        // The Java method is named exit, not exitGame.
        SendAndroidMessage("exit", custom_params_);
    }

    public void pay(SdkPayInfo pay_info_){
        // A null pay_info_ throws NullReferenceException here before anything is sent.
        SendAndroidMessage("pay", pay_info_.ToString());
    }

    public void releaseSdkResource(string custom_params_) {
        if(string.IsNullOrEmpty(custom_params_))
            custom_params_ = String.Empty;
        SendAndroidMessage("releaseSdkResource", custom_params_);
    }

    public void switchAccount(string custom_params_) {
        if (string.IsNullOrEmpty(custom_params_))
            custom_params_ = String.Empty;
        SendAndroidMessage("switchAccount", custom_params_);
    }

	public void setupLogin(string server_ip, int port, string account, string pasw){

	}

	public void exchangeGiftCode(string uid, string roleId, string zoneId, string serverId, string cdkey){
		// Five strings are passed in this order and matched positionally to the Java method's
		// parameters.
		SendAndroidMessage("exchangeGiftCode", uid, roleId, zoneId, serverId, cdkey);
	}

	public void refreshQuestionnaire(SdkRoleInfo role_info_, string missionId, string missionName, string customParams){
		SendAndroidMessage("refreshQuestionnaire", role_info_.ToString(), missionId, missionName, customParams);
	}

	public void openXgQuestionnaire(int widthPercent, int heightPercent, string customParams)
	{
		// The two ints are boxed into the params array and passed on with customParams unchanged.
		SendAndroidMessage("openXgQuestionnaire", widthPercent, heightPercent, customParams);
	}

    public void accountCreate(SdkRoleInfo role_info_){
        SendAndroidMessage("accountCreate", role_info_.ToString());
    }

    public void playerLogin(SdkRoleInfo role_info_){
        SendAndroidMessage("playerLogin", role_info_.ToString());
    }

    public void playerLogout(SdkRoleInfo role_info_){
        SendAndroidMessage("playerLogout", role_info_.ToString());
    }

    public void playerCreated(SdkRoleInfo role_info_){
        SendAndroidMessage("playerCreated", role_info_.ToString());
    }

    public void playerLevelup(SdkRoleInfo role_info_){
        SendAndroidMessage("playerLevelup", role_info_.ToString());
    }

    public void missionBegin(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_){
        SendAndroidMessage("missionBegin", role_info_.ToString(), mission_id_, mission_name_, custom_params_);
    }

    public void missionSuccess(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_) {
        SendAndroidMessage("missionSuccess", role_info_.ToString(), mission_id_, mission_name_, custom_params_);
    }

    public void missionFail(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_) {
        SendAndroidMessage("missionFail", role_info_.ToString(), mission_id_, mission_name_, custom_params_);
    }

    public void missionExit(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_) {
        SendAndroidMessage("missionExit", role_info_.ToString(), mission_id_, mission_name_, custom_params_);
    }

    public void payFinish(SdkPayInfo pay_info_){
        SendAndroidMessage("payFinish", pay_info_.ToString());
    }

    /// <summary>
    /// Empty on Android, as is payStart below; calls return without touching the proxy.
    /// </summary>
    public void SetProductIdentifiers(string[] identifers, int count){

    }

    public void payStart(string product_id, int rmb){

    }

    public void openAppstoreComment(string appid){
        SendAndroidMessage("openAppstoreComment", appid);
    }

	public int getTokenCount() {
		return SendAndroidMessage<int>("getTokenCount");
	}
	
	public string getTokenByIndex(int index) {
        // index is forwarded unchecked, so range handling is left to the Java side.
        return SendAndroidMessage<string>("getTokenByIndex", index);
	}

    public void customeStaticsEvent(string eventname){
        SendAndroidMessage("customeStaticsEvent", eventname);
    }

};
