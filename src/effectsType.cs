/// <summary>
/// 比赛中的特效，值是 EffectControl.effectList 里特效预制的下标（EffectControl.CreateOne 的 index）。
/// AIPlayerTrigger 对同样的事件直接写了下标：跳板 0，吃金币和吃蛋 1。
/// </summary>
public static class effectsType
{
    //跳板起跳（加速板）
    public const int jiasuba = 0;
    //吃到金币、吃到同色蛋
    public const int coin = 1;
    //吃到电池
    public const int dianchi = 2;
}
