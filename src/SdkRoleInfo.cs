using LitJson;

/// <summary>
/// 角色信息. ToString gives the JSON of the fields, the form the platform SDK is handed.
/// </summary>
public class SdkRoleInfo
{
    public string uid;
    public string serverId;
    public string zoneId;
    public string roleId;
    public string roleName;
    public string roleLevel;

    public override string ToString()
    {
        return JsonMapper.ToJson(this);
    }
}
