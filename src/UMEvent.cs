/// <summary>
/// 友盟统计事件的编号，以 (int) 传给 SDKTool.UMStatistics。
/// 接着闯关模式复活界面的 152、153 往下排，不和其他地方直接写的编号重复。
/// </summary>
public enum UMEvent
{
    //疯狂左右滑球复活界面展示次数
    UnlimitedShowRelivePage = 154,
    //疯狂左右滑球复活
    Unlimitedrevive = 155,
    //疯狂左右滑球复活界面复活次数
    Unlimitedrevivedisplay = 156,
    //高空弹球复活界面展示次数
    HighAltitudeShowRelivePage = 157,
    //高空弹球复活
    Highaltituderevive = 158,
    //高空弹球复活界面复活次数
    Highaltituderevivedisplay = 159,
    //撞击保龄球复活界面展示次数
    BowlingShowRelivePage = 160,
    //撞击保龄球复活
    Bowlingrevive = 161,
    //撞击保龄球复活界面复活次数
    Bowlingreviveshow = 162,
    //滑球记单词复活界面展示次数
    Wordshowrelivepagenumber = 163,
    //滑球记单词复活
    WordRevive = 164,
    //滑球记单词复活界面复活次数
    WordReviveShowNumber = 165,
    //所有玩法游戏中无爱心复活次数
    AllmodetodoNoheartReviveTimes = 166,
}
