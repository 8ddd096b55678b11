/// <summary>
/// Result codes for SDK callbacks: init, login, logout, exit, payment, gift code and share
/// outcomes.
/// </summary>
public enum SdkCallBackErrorCode
{
    InitSuccess,
    InitFail,
    LoginSuccess,
    LoginCancel,
    LoginFail,
    LogoutFinish,
    ExitNoChannelExiter,
    ExitSuccess,
    PaySuccess,
    PayCancel,
    PayFail,
    PayProgress,
    PayOthers,
    ExchangeGiftCodeFinish,
	WeiXinShareSucess,
	WeiXinShareFail,
}
