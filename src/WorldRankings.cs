/// <summary>
/// 获取世界排行请求（rpc 105），由 ResultDlg.GetloadRank 填好，用 LitJson 发出。
/// </summary>
public class WorldRankings
{
    //调用方法
    public int rpc;
    //起始位置
    public int rankStart;
    //获取的排行个数
    public int rankCount;
    //关卡参数
    public int type;
}
