/// <summary>
/// 道具（蛋、泥巴、气泡、弹弓）是谁放出来的
/// </summary>
public enum _propType
{
    //赛道上原有的
    def,
    //玩家放的
    My,
    //AI球放的
    AI,
}
