/// <summary>
/// 更换头像请求（rpc 106），由 Net.UploadTouxiang 填好，用 LitJson 发出。
/// </summary>
public class UploadTouxiang
{
    //调用方法
    public int rpc;
    //设备唯一ID
    public string deviceID;
    //头像id
    public int avatarID;
}
