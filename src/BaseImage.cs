using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 合成界面里显示一个球的图片：id 是球的等级，图片是 Resources 下的 "TankSprites/等级"。
/// </summary>
public class BaseImage : MonoBehaviour
{
    /// <summary>
    /// 球的等级，-1 是还没打开的占位
    /// </summary>
    [Header("球球等级")]
    public int id = 1;

    //当前图片显示的等级
    private int shownId;

    public virtual void OnEnable()
    {
        Refresh();
    }

    /// <summary>
    /// 等级从外面被改了就重新显示
    /// </summary>
    public virtual void Update()
    {
        if (shownId != id)
        {
            Refresh();
        }
    }

    /// <summary>
    /// 合成后升一级并刷新显示
    /// </summary>
    public void UpdateId()
    {
        id++;
        Refresh();
    }

    /// <summary>
    /// 按等级换上球的图片
    /// </summary>
    public virtual void Refresh()
    {
        shownId = id;
        GetComponent<Image>().sprite = Resources.Load<Sprite>("TankSprites/" + id);
    }
}
