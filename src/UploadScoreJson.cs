/// <summary>
/// 上传分数请求（rpc 104），由 Net.UploadScore 和 Net.UploadTime 填好，用 LitJson 发出。
/// </summary>
public class UploadScoreJson
{
    //调用方法
    public int rpc;
    //设备唯一ID
    public string deviceID;
    //关卡id
    public int level;
    //获得的星星个数
    public int startsNum;
    //获得的分数
    public int score;
    //游戏模式
    public int type;
}
