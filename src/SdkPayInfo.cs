using LitJson;

/// <summary>
/// 支付信息. ToString gives the JSON of the fields, the form the platform SDK is handed.
/// </summary>
public class SdkPayInfo
{
    public string gameTradeNo;
    public string productId;
    public string productName;
    public string currencyName;
    public string pay_type;
    public int payAmount;
    public int productQuantity;
    public int totalAmount;
    public string roleLevel;

    public override string ToString()
    {
        return JsonMapper.ToJson(this);
    }
}
