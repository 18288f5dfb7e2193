/// <summary>
/// 无尽模式的特效，值是 EffectControl.effectList 里特效预制的下标。
/// 0 到 4 已经被比赛特效、跳跃平台中心（3）和合成开箱（4）用掉。
/// </summary>
public static class EnumEffect
{
    //R道具无敌状态撞碎障碍物
    public const int PowerDestroy = 5;
}
