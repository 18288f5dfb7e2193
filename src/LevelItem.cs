using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI slots for one level entry: its state image, its name and its stars.
/// </summary>
public class LevelItem : MonoBehaviour
{
    /// <summary>
    /// 关卡状态显示的图片
    /// </summary>
    public Image _levelImage;
    /// <summary>
    /// 关卡名字
    /// </summary>
    public Text _levelName;
    /// <summary>
    /// 星星列表
    /// </summary>
    public List<GameObject> _levelStarList;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
