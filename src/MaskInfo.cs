using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Holds the UI references for one task entry; it has no behaviour of its own.
/// </summary>
public class MaskInfo : MonoBehaviour
{
    [Header("任务信息ID")]
    public int maskIndex = 0;
    [Header("任务信息贴图")]
    public Image maskTarget;
    [Header("任务信息")]
    public Text maskInfo;
    [Header("任务进度")]
    public Image maskSlider;
    [Header("任务进度比例显示")]
    public Text maskPercent;
    [Header("奖励数量")]
    public Text rewardNum;
    [Header("领取按钮")]
    public Button GetBtn;
    [Header("前往按钮")]
    public Button GoBtn;
    [Header("已领显示")]
    public GameObject Got;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
