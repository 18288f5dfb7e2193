/*
 * Drives a horizontal level picker built on a ScrollRect. Each page has a normalized scroll
 * position in listPageValue, and Update eases the view toward m_targetPos whenever the user is not
 * dragging. A drag end, the arrow buttons or ToTarPage choose a page. The chosen level is saved as
 * currentPointID, and the labels show its name, start-button text and best time from GameData. The
 * tutorial level 0 hides the best time and shows NoRankBtn.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class ScrollRectPointControl : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    [Header("当前选择关卡的最佳纪录")]
    public Text currentPointTimes;
    [Header("选择教学或不同关卡时开始按钮显示")]
    public Text btnShowT;
    [Header("显示当前选择关卡")]
    public Text currentPointT;
    [Header("如果当前选择的是教学关卡则无法查看排行")]
    public GameObject NoRankBtn;
    private string pointName;
    private int pointID;

    //归位速度     
    private float smooting;
    /// <summary>
    /// Lerp rates: normalSpeed is used for easing, and highSpeed is used by ToTarPage for one
    /// frame.
    /// </summary>
    private float normalSpeed = 5f;
    private float highSpeed = 100;

    //页数       
    private int pageCount = 1;
    public GameObject listItem;
    private ScrollRect sRect;
    private float pageIndex;
    private bool isDrag = false;
    /// <summary>
    /// Starts with 0 for the first page; ListPageValueInit appends the rest.
    /// </summary>
    private List<float> listPageValue = new List<float>() { 0 };
    //目标位置     
    public float m_targetPos = 0;
    // 选中指标点    
    public int nowindex = 0;
    private float beginDragPos;
    private float endDragPos;
    /// <summary>
    /// 灵敏度
    /// </summary>
    public float sensitivity = 0.05f;

    private void Awake()
    {
        sRect = GetComponent<ScrollRect>();
        ListPageValueInit();
        //原始速度     
        smooting = normalSpeed;
    }

    void OnEnable()
    {
        int id = GameData._instance.GetInt("currentPointID", 0);
        if (id == 0)
        {
            NoRankBtn.SetActive(true);
        }
        else
        {
            NoRankBtn.SetActive(false);
        }
        ShowNowPoint();
    }

    /// <summary>
    /// indexnum/ index=目标/index_2/content的长度；content坐标 （目标/index_2-目标）左移动
    /// </summary>
    void ListPageValueInit()
    {
        // Uses integer arithmetic before the float store. With 12 children and pageCount 1,
        // pageIndex is (12 - 2) / 1 - 1 = 9, so pages sit at 0, 1/9, 2/9 and so on up to 1.
        pageIndex = (listItem.transform.childCount - 2) / pageCount - 1;
        if (listItem != null && listItem.transform.childCount != 0)
        {
            for (int i = 1; i <= pageIndex; i++)
            {
                listPageValue.Add(i / pageIndex);
            }
        }
    }

    /// <summary>
    /// 点击切换关卡
    /// </summary>     
    /// <param name="tarIndex">目标指标点</param>     
    /// <returns></returns>
    public IEnumerator ToTarPage(int tarIndex)
    {
        // Moves to the normalized position of that page.
        m_targetPos = listPageValue[tarIndex];
        // At 60 fps, Time.deltaTime * 100 is about 1.7, which Mathf.Lerp clamps to 1. The view
        // therefore snaps to the target on the next Update before the normal rate returns.
        smooting = highSpeed;
        yield return null;
        smooting = normalSpeed;
    }

    void Update()
    {
        //如果没有拖拽就滑动到目标值     
        if (!isDrag)
        {
            // At rate 5 and 60 fps, each frame closes about 8% of the remaining gap, so the view
            // eases in rather than jumping.
            sRect.horizontalNormalizedPosition = Mathf.Lerp(sRect.horizontalNormalizedPosition, m_targetPos, Time.deltaTime * smooting);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDrag = true;
        beginDragPos = sRect.horizontalNormalizedPosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
        endDragPos = sRect.horizontalNormalizedPosition;
        // Pushes the release point further in the drag direction. Dragging from 0.20 to 0.25
        // becomes 0.30, whose nearest page among ninths is 3/9 rather than 2/9.
        endDragPos = endDragPos > beginDragPos ? endDragPos + sensitivity : endDragPos - sensitivity;//重量级代码！
        //找出最近的值     
        int index = 0;
        float offset = Mathf.Abs(listPageValue[index] - endDragPos);
        for (int i = 1; i < listPageValue.Count; i++)
        {
            float temp = Mathf.Abs(endDragPos - listPageValue[i]);
            // Strict less-than keeps the lower page when two pages are equally near.
            if (temp < offset)
            {
                index = i;
                offset = temp;
            }
        }

        // A page beyond the highest unlocked level is rejected before m_targetPos changes, so
        // Update eases the view back to the previous page.
        if (index > GameData._instance.GetInt("MaxPointID",0))
        {
            return;
        }

        //赋值给m_targeValue     
        m_targetPos = listPageValue[index];

        nowindex = index;
        if (nowindex == 0)
        {
            btnShowT.text = "教学关卡";
            currentPointT.text = "教学关";
        }
        else
        {
            btnShowT.text = "地狱模式";
            currentPointT.text = "第" + nowindex.ToString() + "关";
        }
        GameData._instance.SetInt("currentPointID", nowindex);
        pointName = "point_" + nowindex.ToString();
        // A stored time of 10000 or more, which is also the default for a level never saved,
        // counts as not cleared.
        if (GameData._instance.GetFloat(pointName, 10000) >= 10000)
        {
            currentPointTimes.text = "未通关";
        }
        else
        {
            currentPointTimes.text = "最佳纪录：" + GameData._instance.GetFloat(pointName, 10000).ToString() + "秒";
        }

        if (nowindex == 0)
        {
            currentPointTimes.gameObject.SetActive(false);
        }
        else
        {
            currentPointTimes.gameObject.SetActive(true);
        }
        AudioManager._instance.PlayAudioEffect("qiehuanguanqia", false);
        int _details = GameData._instance.GetInt("currentPointID", 0);
        int _maxdetails = GameData._instance.GetInt("MaxPointID", 0);
        if (_details == 0)
        {
            NoRankBtn.SetActive(true);
        }
        else
        {
            NoRankBtn.SetActive(false);
        }
    }

    public void BtnLeftGo()
    {
        // pageIndex is a float, so Clamp returns a float that is cast back to int; the result
        // never drops below page 0.
        nowindex = (int)Mathf.Clamp(nowindex - 1, 0, pageIndex);
        // The level shown becomes the chosen one, and OnEnable shows its labels, as on a swipe.
        GameData._instance.SetInt("currentPointID", nowindex);
        OnEnable();
        // Set after OnEnable, whose ShowNowPoint call puts m_targetPos at level * 0.05; this line
        // replaces that value with the page's entry in listPageValue.
        m_targetPos = listPageValue[System.Convert.ToInt32(nowindex)];
    }

    public void BtnRightGo()
    {
        // Stops at the highest unlocked level, as a swipe does.
        nowindex = (int)Mathf.Clamp(nowindex + 1, 0, System.Math.Min(pageIndex, GameData._instance.GetInt("MaxPointID", 0)));
        GameData._instance.SetInt("currentPointID", nowindex);
        OnEnable();
        m_targetPos = listPageValue[System.Convert.ToInt32(nowindex)];
    }

    public void ShowNowPoint()
    {
        int _details = GameData._instance.GetInt("currentPointID", 0);
        if (_details == 0)
        {
            btnShowT.text = "教学关卡";
            currentPointT.text = "教学关";
        }
        else
        {
            btnShowT.text = "地狱模式";
            currentPointT.text = "第" + _details.ToString() + "关";
        }
        int _maxdetails = GameData._instance.GetInt("MaxPointID", 0);
        // The target is the level times 0.05, so level 4 gives 0.2; the arrow buttons overwrite it
        // afterwards with the listPageValue entry.
        m_targetPos = _details * 0.05f;
        nowindex = _details;
        pointName = "point_" + _details.ToString();
        if (GameData._instance.GetFloat(pointName, 10000) >= 10000)
        {
            currentPointTimes.text = "未通关";
        }
        else
        {
            currentPointTimes.text = "最佳纪录：" + GameData._instance.GetFloat(pointName, 10000).ToString() + "秒";
        }
        if (nowindex == 0)
        {
            currentPointTimes.gameObject.SetActive(false);
        }
        else
        {
            currentPointTimes.gameObject.SetActive(true);
        }
    }
}
