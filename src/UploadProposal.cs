/// <summary>
/// 意见反馈请求（rpc 108），由 SetDlg 填好，用 LitJson 发出。
/// </summary>
public class UploadProposal
{
    //调用方法
    public int rpc;
    //设备唯一ID
    public string deviceID;
    //昵称
    public string nickName;
    //反馈内容
    public string content;
}
