/// <summary>
/// 获取推荐游戏请求（rpc 1000），由 Net.TJGameInfo 填好，用 LitJson 发出。
/// </summary>
public class TJGamge
{
    //调用方法
    public int rpc;
    //App类型
    public string type;
}
