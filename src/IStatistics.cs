/// <summary>
/// Contract for reporting player progress events: first launch, update checks, downloading,
/// unpacking and loading resources and config, platform and SDK login, announcements, server and
/// role screens, role creation and selection, entering the game, first scene and cutscene, gift
/// codes, and payment start and success. Most events take no data, while later ones carry account,
/// role, server, quest or payment details.
/// </summary>
public interface IStatistics
{
    void FirstLaunch();
    void SetQuest(string questId,string status,string questType,int level);
    void FirstLoad(string acount,string serverid);
    void Launch();
    void UpdateCheck();
    void UpdateSource();
    void UnzipSource();
    void LoadSource();
    void LoadConfig();
    void LoginPlatform();
    void SDKLoginSuccess();
    void OpenAnnounce();
    void CloseAnnounce();
    void OnServerFace();
    void SelectServer();
    void LoginServer();
    void OnRoleFace();
    void RoleCreate(string accountid);
    void RoleCreateSuccess(string accountid);
    void RoleSelect(string accountid, string roleid);
    void EnterGameClick(string accountid, string roleid, string serverid, int level);
    void SceneEnterFirst(string accountid, string roleid);
    void UseGiftCode(string giftCode, string accountid ,string roleid );
    void FirstSceneCG(string accountid, string roleid);
    void PayStart(string accountid,SdkPayInfo payinfo);
    void PaySuccess(string accountid, SdkPayInfo payinfo);

}
