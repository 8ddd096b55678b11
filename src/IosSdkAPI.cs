/*
 * Forwards each ISdkAPI call to a native function linked into the iOS app binary, one extern per
 * method with matching arguments. The getters return whatever string or int the native side gives
 * back, with no caching, so each call crosses into native code again. Callers reach one shared
 * object through instance, which builds it on first use. The object holds no fields of its own, so
 * which instance a caller uses makes no difference to a call.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Each member calls its native iOS function, passing what AndroidSdkAPI passes to Java: role and
/// pay info go as the JSON from ToString.
/// </summary>
public class IosSdkAPI : ISdkAPI {

    /// <summary>
    /// Stays null until the instance getter first runs, then holds the object every later access
    /// returns.
    /// </summary>
    private static IosSdkAPI _instance = null;
    public static IosSdkAPI instance {
        get {
            // Only the first access constructs; each later access skips this branch and returns
            // the same object.
            if(_instance == null) {
                _instance = new IosSdkAPI();
            }
            return _instance;
        }
    }

    /// <summary>
    /// "__Internal" makes the runtime look the function up in the app's own executable, where iOS
    /// builds statically link plugin code, instead of loading a separate library by name.
    /// </summary>
    [DllImport("__Internal")]
    private static extern string IOSSdkGetAppKey();

    public string getAppKey() {
        // The default marshaller takes ownership of a returned char pointer and frees it after
        // copying it into a managed string. Each native getter in this class that returns a string
        // must therefore hand back a freshly allocated copy, not a pointer into storage it keeps.
        return IOSSdkGetAppKey();
    }

    [DllImport("__Internal")]
    private static extern string IOSSdkGetChannelId();

    public string getChannelId() {
        // Like getAppKey, this returns the native string as it is; an empty or null result passes
        // straight through to the caller.
        return IOSSdkGetChannelId();
    }

    [DllImport("__Internal")]
    private static extern string IOSSdkGetChannelEnum();

    public string getChannelEnum() {
        return IOSSdkGetChannelEnum();
    }

    [DllImport("__Internal")]
    private static extern string IOSSdkGetChannelName();

    public string getChannelName() {
        return IOSSdkGetChannelName();
    }

    [DllImport("__Internal")]
    private static extern string IOSSdkGetAdId();

    public string getAdId() {
        return IOSSdkGetAdId();
    }

    [DllImport("__Internal")]
    private static extern string IOSSdkGetToken();

    public string getToken() {
        // Reads a single token; getTokenCount and getTokenByIndex further down read tokens by
        // position instead.
        return IOSSdkGetToken();
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkSetSdkCallBackReceiver(string receiver_name_);

    public void setSdkCallBackReceiver(string receiver_name_) {
        // A string argument is marshalled into a temporary native copy that is released when the
        // call returns, so the native side must copy the receiver name if it keeps it beyond this
        // call.
        IOSSdkSetSdkCallBackReceiver(receiver_name_);
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkLogin(string custom_params_);

    public void login(string custom_params_) {
        // A null custom_params_ reaches native code as a null pointer; the same holds for every
        // string argument in this class.
        IOSSdkLogin(custom_params_);
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkLogout(string custom_params_);

    public void logout(string custom_params_) {
        IOSSdkLogout(custom_params_);
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkOpenUserCenter(string custom_params_);

    public void openUserCenter(string custom_params_) {
        IOSSdkOpenUserCenter(custom_params_);
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkExitGame(string custom_params_);

    public void exitGame(string custom_params_) {
        IOSSdkExitGame(custom_params_);
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkPay(string pay_info_);

    public void pay(SdkPayInfo pay_info_) {
        // A null pay_info_ throws NullReferenceException here, before the native function is
        // called; the SdkRoleInfo methods below behave the same way on a null role.
        IOSSdkPay(pay_info_.ToString());
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkReleaseSdkResource(string custom_params_);

    public void releaseSdkResource(string custom_params_) {
        IOSSdkReleaseSdkResource(custom_params_);
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkSwitchAccount(string custom_params_);

    public void switchAccount(string custom_params_) {
        IOSSdkSwitchAccount(custom_params_);
    }

    /// <summary>
    /// No-op on iOS.
    /// </summary>
    public void setupLogin(string server_ip, int port, string account, string pasw) {
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkExchangeGiftCode(string uid, string roleId, string zoneId, string serverId, string cdkey);

    public void exchangeGiftCode(string uid, string roleId, string zoneId, string serverId, string cdkey) {
        // All five values are plain strings passed in this order, so no JSON is built for this
        // call.
        IOSSdkExchangeGiftCode(uid, roleId, zoneId, serverId, cdkey);
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkRefreshQuestionnaire(string role_info_, string missionId, string missionName, string customParams);

    public void refreshQuestionnaire(SdkRoleInfo role_info_, string missionId, string missionName, string customParams) {
        // Only the role is serialized; the mission and custom strings are passed exactly as given.
        IOSSdkRefreshQuestionnaire(role_info_.ToString(), missionId, missionName, customParams);
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkOpenXgQuestionnaire(int widthPercent, int heightPercent, string customParams);

    public void openXgQuestionnaire(int widthPercent, int heightPercent, string customParams) {
        // Both ints are passed by value and not checked here, so any range limit is up to the
        // native side.
        IOSSdkOpenXgQuestionnaire(widthPercent, heightPercent, customParams);
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkAccountCreate(string role_info_);

    public void accountCreate(SdkRoleInfo role_info_) {
        // The role's JSON is rebuilt on every call, so it reflects the field values at the moment
        // of the call.
        IOSSdkAccountCreate(role_info_.ToString());
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkPlayerLogin(string role_info_);

    public void playerLogin(SdkRoleInfo role_info_) {
        IOSSdkPlayerLogin(role_info_.ToString());
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkPlayerLogout(string role_info_);

    public void playerLogout(SdkRoleInfo role_info_) {
        IOSSdkPlayerLogout(role_info_.ToString());
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkPlayerCreated(string role_info_);

    public void playerCreated(SdkRoleInfo role_info_) {
        IOSSdkPlayerCreated(role_info_.ToString());
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkPlayerLevelup(string role_info_);

    public void playerLevelup(SdkRoleInfo role_info_) {
        IOSSdkPlayerLevelup(role_info_.ToString());
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkMissionBegin(string role_info_, string mission_id_, string mission_name_, string custom_params_);

    public void missionBegin(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_) {
        // The four mission calls share one shape: the role as JSON followed by the mission id,
        // mission name and custom strings, each sent to its own native function.
        IOSSdkMissionBegin(role_info_.ToString(), mission_id_, mission_name_, custom_params_);
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkMissionSuccess(string role_info_, string mission_id_, string mission_name_, string custom_params_);

    public void missionSuccess(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_) {
        IOSSdkMissionSuccess(role_info_.ToString(), mission_id_, mission_name_, custom_params_);
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkMissionFail(string role_info_, string mission_id_, string mission_name_, string custom_params_);

    public void missionFail(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_) {
        IOSSdkMissionFail(role_info_.ToString(), mission_id_, mission_name_, custom_params_);
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkMissionExit(string role_info_, string mission_id_, string mission_name_, string custom_params_);

    public void missionExit(SdkRoleInfo role_info_, string mission_id_, string mission_name_, string custom_params_) {
        IOSSdkMissionExit(role_info_.ToString(), mission_id_, mission_name_, custom_params_);
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkPayFinish(string pay_info_);

    public void payFinish(SdkPayInfo pay_info_) {
        // Serialized the same way as in pay, so both native functions receive the same JSON
        // layout.
        IOSSdkPayFinish(pay_info_.ToString());
    }

    /// <summary>
    /// A string[] parameter is marshalled as an array of native char pointers that lives only for
    /// the call, and the native function gets no length from the array itself, which is why count
    /// travels beside it.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void IOSSdkSetProductIdentifiers(string[] identifers, int count);

    public void SetProductIdentifiers(string[] identifers, int count) {
        // count is forwarded unchanged and not compared with identifers.Length, so callers must
        // keep it within the array's length.
        IOSSdkSetProductIdentifiers(identifers, count);
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkPayStart(string product_id, int rmb);

    public void payStart(string product_id, int rmb) {
        // rmb is passed through as an int with no conversion.
        IOSSdkPayStart(product_id, rmb);
    }

    [DllImport("__Internal")]
    private static extern void IOSSdkOpenAppstoreComment(string appid);

    public void openAppstoreComment(string appid) {
        IOSSdkOpenAppstoreComment(appid);
    }

    [DllImport("__Internal")]
    private static extern int IOSSdkGetTokenCount();

    public int getTokenCount() {
        // getTokenCount and getTokenByIndex are separate native calls; nothing here ties an index
        // to a count read earlier, so the valid indices are whatever the native side accepts.
        return IOSSdkGetTokenCount();
    }

    [DllImport("__Internal")]
    private static extern string IOSSdkGetTokenByIndex(int index);

    public string getTokenByIndex(int index) {
        return IOSSdkGetTokenByIndex(index);
    }

};
