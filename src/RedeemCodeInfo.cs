/// <summary>
/// 兑换码请求（rpc 1001），由 Net.RCInfo 填好，用 LitJson 发到兑换码地址。
/// </summary>
public class RedeemCodeInfo
{
    //调用方法
    public int rpc;
    //设备唯一ID
    public string deviceId;
    //兑换码
    public string code;
}
