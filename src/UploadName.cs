/// <summary>
/// 更换昵称请求（rpc 107），Net、SetDlg 和 SetTip 都用它，用 LitJson 发出。
/// </summary>
public class UploadName
{
    //调用方法
    public int rpc;
    //设备唯一ID
    public string deviceID;
    //昵称
    public string nickName;
}
