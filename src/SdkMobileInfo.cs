/// <summary>
/// Groups six private string fields: mobile, uid, server, zone, role id and role name.
/// </summary>
public struct SdkMobileInfo
{
    private string mobile;
    private string uid;
    private string serverId;
    private string zoneId;
    private string roleId;
    private string roleName;
}
