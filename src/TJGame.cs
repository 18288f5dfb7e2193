using System;

/// <summary>
/// 一个推荐的游戏。Net.TJGameInfoBack 从服务器的回复里填好，放在 Net.tJGame 里给 RecommendInfo 显示。
/// </summary>
[Serializable]
public class TJGame
{
    //小图标的地址
    public string smallimages;
    //游戏的地址
    public string gemeURL;
    //展示的时间（秒）
    public int showTime;
}
