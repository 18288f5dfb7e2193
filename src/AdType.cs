/// <summary>
/// 广告类型，以名字（ToString）传给 SDK
/// </summary>
public enum AdType
{
    //激励视频
    Video,
    //插屏
    Interstitial,
}
