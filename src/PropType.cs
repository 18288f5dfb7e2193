/// <summary>
/// 竞技模式里拿到的道具。RunDlg.propSprites 按这个顺序放道具图标（下标 = 值），NO 占第 0 位。
/// </summary>
public enum PropType
{
    //没有道具
    NO,
    //泥巴
    Niba,
    //墨水
    Moshui,
    //气泡
    Qipao,
    //护罩
    Huzhao,
    //弹弓
    Dangong,
}
