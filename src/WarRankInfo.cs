using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds Inspector references for one rank row. No logic runs here, so other code fills these
/// fields.
/// </summary>
public class WarRankInfo : MonoBehaviour
{
    public Text rankT;
    public Image rankTouxiang;
    public Image rankKuang;

    public Text rankName;
    /// <summary>
    /// 用4个图片表示
    /// </summary>
    public Text levelName;
 
    public Image levelImage;

    public Text starsNum;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
