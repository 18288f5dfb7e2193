/// <summary>
/// 游戏模式。闯关模式在各个文件里有六个名字（Checkpoint、CheckMode、PointMode、PropertyGame、
/// NormalGame、Classic），它们是同一个模式，所以取同一个值。
/// </summary>
public enum GameMode
{
    //闯关模式（球球向前冲）
    Checkpoint = 0,
    CheckMode = Checkpoint,
    PointMode = Checkpoint,
    PropertyGame = Checkpoint,
    NormalGame = Checkpoint,
    Classic = Checkpoint,
    //竞技模式（和AI球比赛）
    WarMode,
    //无尽模式（疯狂左右滑球）
    EndlessGame,
    //跳跃模式（高空弹球）
    JumpGame,
    //单词模式（滑球记单词）
    WordGame,
    //同色球模式（撞击保龄球）
    SameBallGame,
}
