/// <summary>
/// Receives SDK results through one string-argument callback each for init, exit, login, logout,
/// payment and gift codes.
/// </summary>
public interface ISdkCallBack
{

    void initSDKCallBack(string ret);

    void exitGameCallBack(string ret);

    void loginCallBack(string ret);

    void logoutCallBack(string ret);

    void payCallBack(string ret);

    void exchangeGiftCodeCallBack(string ret);
}
