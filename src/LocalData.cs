/// <summary>
/// 玩家段位在本地的记录。段位、星星和积分存在 UserData.MyLevelInfo 里，它就是 LevelConfig 的第一行，
/// 随 LevelConfig 一起存进 GameData，下次进游戏 UserData 从那里读回。
/// </summary>
public class LocalData
{
    static LocalData s_Instance = null;

    public static LocalData instance
    {
        get
        {
            if (s_Instance == null)
                s_Instance = new LocalData();

            return s_Instance;
        }
    }

    /// <summary>
    /// 记下段位下标、星星数量和积分（登录返回的或者对战结算后的）并保存
    /// </summary>
    public void ChangeLocalData(int level, int stars, int score)
    {
        UserData._instance.MyLevelInfo.LevelIndex = level;
        UserData._instance.MyLevelInfo.StartNum = stars;
        UserData._instance.MyLevelInfo.Score = score;
        ConfigList._instance.LevelConfig.SaveData();
    }
}
