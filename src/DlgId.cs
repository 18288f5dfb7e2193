/// <summary>
/// 界面的编号。mainDlg 和 MainDlg 都是主界面，resultDlg 和 ResultDlg2 都是结算界面，所以各取同一个值。
/// </summary>
public enum DlgId
{
    //主界面
    MainDlg = 0,
    mainDlg = MainDlg,
    //竞技模式准备界面
    readyDlg,
    //竞技模式匹配界面
    matchDlg,
    //竞技模式比赛中界面
    runDlg,
    //复活界面
    reliveDlg,
    //结算界面
    ResultDlg2,
    resultDlg = ResultDlg2,
    //闯关模式比赛中界面
    checkpointRunDlg,
    //选关界面
    ChoosePointDlg,
    //无尽、跳跃、单词、同色球模式比赛中界面
    RunIngDlg2,
    //合成界面
    MergeDlg,
}
