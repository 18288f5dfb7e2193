/// <summary>
/// 弹窗的编号
/// </summary>
public enum TipsId
{
    //奖励弹窗（金币、钻石、爱心、道具、皮肤）
    OpenBoxTip,
    //金币不足
    CoinTip,
    //竞技模式积分说明
    ScoreTip,
    //竞技模式规则说明
    RuleTip,
    //设置弹窗（头像、昵称）
    SetTip,
    //退出游戏确认
    ExitTip,
}
