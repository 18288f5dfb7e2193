/// <summary>
/// 障碍物类型，顺序和 ObstacleControl.CreateObs 里 obsPrefabList 的下标顺序一致。
/// 三种颜色的蛋取它们的层号（Layer.greenBall 27、redBall 28、yellowBall 29），
/// 因为 AIPlayerTrigger 把 AI 球的层号直接转成 ObstacleType；后面的 jiasudai 30、niba 31 也和层号相同。
/// </summary>
public enum ObstacleType
{
    obstacle1,
    obstacle2,
    diamond,
    basketball,
    football,
    chuizi,
    gaoqiao_1,
    obstacle3,
    jiguangdeng,
    gaoqiao_2,
    coin,
    chuizi_2,
    prop,
    //绿蛋
    greenBall = 27,
    //红蛋
    redBall = 28,
    //黄蛋
    yellowBall = 29,
    //加速带
    jiasudai,
    //泥巴
    niba,
    //弹弓
    dangong,
    percent20,
    percent40,
    percent60,
    percent80,
    //电池
    dianchi,
    //气泡
    qipao,
}
