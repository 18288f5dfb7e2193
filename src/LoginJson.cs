/// <summary>
/// 登录请求（rpc 100），由 Net.Login 填好，用 LitJson 以 {"data": {...}} 发出；字段名就是发给服务器的键名。
/// </summary>
public class LoginJson
{
    //调用方法
    public int rpc;
    //设备唯一ID
    public string deviceID;
    //头像id
    public int avatarID;
    //昵称
    public string nickName;
    //游戏模式
    public int type;
}
