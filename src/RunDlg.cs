/*
 * Drives the versus-mode HUD. The player's countdown object decides whether a match is new: if it
 * is inactive when the panel is enabled, or while isStart is set, StartRun resets the HUD and
 * activates it. Update also shows the remaining distance to the last road marker. At the end,
 * LastInfo picks the rank sprite from speeds, and Refresh swaps the result animation for the match
 * result panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 对战模式的游戏界面：道具、彩蛋、电池、名次、到终点的距离和结束倒计时。打开时如果没有倒计时在走，
/// 就是新的一局：界面回到开局的样子，开始倒计时。比赛结束先在这里定下最终名次，再打开对战结算界面。
/// </summary>
public class RunDlg : MonoBehaviour
{
    public static RunDlg _instance;

    [Header("开局提示")]
    public GameObject Tips;
    [Header("暂停按钮")]
    public GameObject PauseBtn;
    [Header("死亡后显示与终点的距离")]
    public Text toEndDistance;
    [Header("飞碟剩余时间")]
    public Text daojishiText;
    [Header("电池能量条")]
    public Image dianchiSlider;
    [Header("电池数量显示")]
    public Text dianchiNumT;

    [Header("得到的道具")]
    public GameObject PropObj;
    [Header("道具图标")]
    public Image propImage;
    [Header("道具贴图，按 PropType 的顺序")]
    public List<Sprite> propSprites;
    [Header("使用墨水的动画")]
    public Animation useMoshui;
    [Header("使用气泡的动画")]
    public Animation useQipao;
    [Header("前面没有人的提示")]
    public GameObject NopersonBefore;
    [Header("后面没有人的提示")]
    public GameObject NopersonAfter;
    [Header("没有击中的提示")]
    public GameObject Missattack;

    [Header("彩蛋数量")]
    public Image EggsNum;
    [Header("数字贴图")]
    public List<Sprite> NumSprites;
    [Header("没有彩蛋时的遮罩")]
    public GameObject maskImage;

    [Header("名次")]
    public Image rankImage;
    [Header("名次贴图：第一、第二、第三")]
    public List<Sprite> rankSprites;
    [Header("到达终点后显示用时")]
    public GameObject useTime;
    [Header("结束倒计时")]
    public Text LastTime;
    [Header("比赛结束的动画")]
    public Animation resultUI;
    [Header("对战结算界面")]
    public MatchResultDlg matchResultDlg;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 死亡复活时倒计时先打开再显示这个界面，这时不是新的一局
    /// </summary>
    void OnEnable()
    {
        if (!Player._instance.daojishi.activeSelf)
        {
            StartRun();
        }
    }

    /// <summary>
    /// 新的一局：界面回到开局的样子，开始倒计时
    /// </summary>
    void StartRun()
    {
        Tips.SetActive(true);
        PauseBtn.SetActive(false);
        toEndDistance.gameObject.SetActive(false);
        daojishiText.gameObject.SetActive(false);
        PropObj.SetActive(false);
        useMoshui.gameObject.SetActive(false);
        useQipao.gameObject.SetActive(false);
        NopersonBefore.SetActive(false);
        NopersonAfter.SetActive(false);
        Missattack.SetActive(false);
        // The egg counter shows the first digit sprite with the mask on.
        EggsNum.sprite = NumSprites[0];
        maskImage.SetActive(true);
        useTime.SetActive(false);
        LastTime.gameObject.SetActive(false);
        resultUI.gameObject.SetActive(false);
        matchResultDlg.gameObject.SetActive(false);
        // The battery count is zeroed before CheckDianchiNum, so the bar reads empty, 0/15.
        Player._instance.player.dianchiNum = 0;
        CheckDianchiNum();

        UIControl._instance.isStart = true;
        // Activating the countdown right after isStart is set keeps the Update check from calling
        // StartRun again while the countdown runs.
        Player._instance.daojishi.SetActive(true);
    }

    void Update()
    {
        // 对战结算界面上的再战（MatchResultDlg）：这个界面一直显示着，只置了 isStart，在这里开始新的一局
        if (UIControl._instance.isStart && !Player._instance.daojishi.activeSelf)
        {
            StartRun();
        }
        // 终点线是赛道上最后一个终点
        if (toEndDistance.gameObject.activeSelf)
        {
            List<GameObject> endList = RoadControl._instance.roadEndPosfList;
            // The distance is the z gap to the last marker, truncated to whole metres: a marker at
            // 425 and the player at 100.7 give 324. The marker list must be non-empty while the
            // text is shown.
            int distance = (int)(endList[endList.Count - 1].transform.position.z - Player._instance.transform.position.z);
            toEndDistance.text = "距离终点" + distance + "米";
        }
    }

    /// <summary>
    /// 显示收集的电池数，15个电池放出飞碟
    /// </summary>
    public void CheckDianchiNum()
    {
        int dianchiNum = Player._instance.player.dianchiNum;
        // Dividing by 15f keeps the result a float: 6 batteries fill 0.4 of the bar and read 6/15.
        dianchiSlider.fillAmount = dianchiNum / 15f;
        dianchiNumT.text = dianchiNum + "/15";
    }

    /// <summary>
    /// 比赛结束：按玩家和两个AI的速度定下最终名次（没到终点的玩家也在这里得到名次）
    /// </summary>
    public void LastInfo()
    {
        float mySpeed = Player._instance.MySpeed;
        // Reads AIPlayers 0 and 1, so at least two AIs must exist.
        float AI1Speed = UIControl._instance.AIPlayers[0].AISpeed;
        float AI2Speed = UIControl._instance.AIPlayers[1].AISpeed;
        // Ties go to the player. Matching or beating both AIs is first, and beating or matching
        // one is second: speed 10 against 12 and 9 gives second.
        if (mySpeed >= AI1Speed && mySpeed >= AI2Speed)
        {
            rankImage.sprite = rankSprites[0];
        }
        else if (mySpeed >= AI1Speed || mySpeed >= AI2Speed)
        {
            rankImage.sprite = rankSprites[1];
        }
        else
        {
            rankImage.sprite = rankSprites[2];
        }
    }

    /// <summary>
    /// 结束动画播完，打开对战结算界面
    /// </summary>
    public void Refresh()
    {
        resultUI.gameObject.SetActive(false);
        matchResultDlg.gameObject.SetActive(true);
    }
}
