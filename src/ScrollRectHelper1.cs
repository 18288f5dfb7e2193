/*
 * Runs the same paged-carousel logic as ScrollRectHelper for a second horizontal ScrollRect: Awake
 * builds evenly spaced normalized page positions, Update eases toward m_targetPos when not
 * dragging, and a drag release snaps to the nearest page. Each OnEnable resets to page 0 through
 * ShowNowPlayer. Only page 0 can show the unlock and watch buttons, gated by the current ball's
 * GameData flag; other pages hide all six TypeDlg buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ScrollRectHelper1 : MonoBehaviour, IBeginDragHandler, IEndDragHandler {
    public static ScrollRectHelper1 _instance;
    float smooting;//惯性速度
    float normalSpeed = 5.0f;//正常速度
    float highSpeed = 100.0f;

    int pageCount = 1; //每页的小格子数

    public GameObject listItem; //需要选择的物体的父物体
    ScrollRect sRect;
    private float pageIndex;
    bool isDrag = false;
    List<float> listPageValue = new List<float> { 0 };
    public float m_targetPos = 0.0f;
    public int nowindex=0;

    float beginDragPos;
    float endDragPos;
    /// <summary>
    /// Pushes the release point by 0.5 in the swipe direction. With pages 0.25 apart, a swipe from
    /// 0.25 to 0.3 counts as 0.8 and snaps to 0.75, two pages on.
    /// </summary>
    public float sensitivity = 0.5f;
    [Header("对应的页面的点")]
    public List<GameObject> PageList;
    private void Awake()
    {
        _instance = this;
        sRect = GetComponent<ScrollRect>();

        ListPageValueInit();//创建list 页面
        smooting = normalSpeed;
    }

    private void OnEnable()
    {
        ShowNowPlayer();
    }

    private void ListPageValueInit()
    {
        // pageIndex ends as the last page index, and i / pageIndex spreads the pages over 0..1;
        // four children give 0, 1/3, 2/3 and 1.
        pageIndex = (float)listItem.transform.childCount / (float)pageCount - 1;  //计算页数
        if (listItem != null && listItem.transform.childCount != 0)
        {
            for (int i = 1; i <= pageIndex; i++)
            {
                listPageValue.Add(i / pageIndex);
            }
        }
    }

    /// <summary>
    /// Jumps to the page at tarIndex: highSpeed pushes the Lerp factor past 1 at ordinary frame
    /// rates, so the position lands on target, and normal easing returns a frame later.
    /// </summary>
    public IEnumerator ToTarPage(int tarIndex)
    {
        m_targetPos = listPageValue[tarIndex];
        smooting = highSpeed;
        yield return null;
        smooting = normalSpeed;
    }
    private void Update()
    {
        // Easing pauses only during a drag that began while the rotary table was idle.
        if (!isDrag)
        {
            sRect.horizontalNormalizedPosition =
                Mathf.Lerp(sRect.horizontalNormalizedPosition, m_targetPos, Time.deltaTime * smooting);
        }
    }
   
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (RotaryTable.Instance.operation)
            return;
        isDrag = true;
        beginDragPos = sRect.horizontalNormalizedPosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // As at the start of a drag, a release while the rotary table is busy is ignored; the
        // finger is let go first, so the carousel eases back to its page.
        isDrag = false;
        if (RotaryTable.Instance.operation)
            return;
        endDragPos = sRect.horizontalNormalizedPosition;
        endDragPos = endDragPos > beginDragPos ? endDragPos + sensitivity : endDragPos - sensitivity;
        // Picks the page position closest to the pushed release point, keeping the lower index on
        // ties, and copies it into TypeDlg.pageIndex.
        int tag = 0;
        float minDist = Mathf.Abs(listPageValue[tag] - endDragPos);
        for (int i = 1; i < listPageValue.Count; i++)
        {
            float temp = Mathf.Abs(endDragPos - listPageValue[i]);
            if (temp < minDist)
            {
                tag = i;
                minDist = temp;
            }
        }
        m_targetPos = listPageValue[tag];
        nowindex = tag;
        TypeDlg._instance.pageIndex = nowindex;
        RefreshPage();
    }

    public void BtnLeftGo()
    {
        // The arrows step nowindex within 0..last page and move only the target, leaving markers
        // and buttons unchanged.
        nowindex = (int)Mathf.Clamp(nowindex - 1, 0, pageIndex);
        m_targetPos = listPageValue[Convert.ToInt32(nowindex)];
    }
    /// <summary>
    /// 下一个界面
    /// </summary>
    public void BtnRightGo()
    {
        nowindex = (int)Mathf.Clamp(nowindex + 1, 0, pageIndex);
        m_targetPos = listPageValue[Convert.ToInt32(nowindex)];
    }

    
    public void RefreshPage()
    {
        for (int i = 0; i < PageList.Count; i++)
        {
            if (i == nowindex)
            {
                PageList[i].SetActive(true);
            }
            else
            {
                PageList[i].SetActive(false);
            }
        }

        // Page 0 shows the unlock and watch buttons unless GameData marks the current ball
        // unlocked; the other four buttons are hidden on every page.
        if (nowindex == 0)//小球
        {
            if (GameData._instance.GetBool("Player" + UserData._instance.currentBallID.ToString(),false))//当前球解锁了
            {
                TypeDlg._instance.PayJiesuoBtn.gameObject.SetActive(false);
                TypeDlg._instance.PayWatchBtn.gameObject.SetActive(false);
            }
            else
            {
                TypeDlg._instance.PayJiesuoBtn.gameObject.SetActive(true);
                TypeDlg._instance.PayWatchBtn.gameObject.SetActive(true);
            }
            TypeDlg._instance.PayFeidieBtn.gameObject.SetActive(false);
            TypeDlg._instance.PayHuzhaoBtn.gameObject.SetActive(false);
            TypeDlg._instance.WatchFeidieBtn.gameObject.SetActive(false);
            TypeDlg._instance.WatchHuzhaoBtn.gameObject.SetActive(false);
        }
        else
        {
            //飞碟和护罩只能购买
            TypeDlg._instance.PayJiesuoBtn.gameObject.SetActive(false);
            TypeDlg._instance.PayWatchBtn.gameObject.SetActive(false);
            TypeDlg._instance.PayFeidieBtn.gameObject.SetActive(false);
            TypeDlg._instance.PayHuzhaoBtn.gameObject.SetActive(false);
            TypeDlg._instance.WatchFeidieBtn.gameObject.SetActive(false);
            TypeDlg._instance.WatchHuzhaoBtn.gameObject.SetActive(false);
        }
    }

   
    /// <summary>
    /// 显示当前使用球的界面
    /// </summary>
    public void ShowNowPlayer()
    {
         // Always returns to page 0. RefreshPage then overrides the buttons set here and hides the
         // unlock and watch buttons again if the current ball is already unlocked.
         m_targetPos = 0f;
         TypeDlg._instance.pageIndex = 0;
            
        nowindex = TypeDlg._instance.pageIndex;

        TypeDlg._instance.PayJiesuoBtn.gameObject.SetActive(true);
        TypeDlg._instance.PayWatchBtn.gameObject.SetActive(true);
        TypeDlg._instance.PayFeidieBtn.gameObject.SetActive(false);
        TypeDlg._instance.PayHuzhaoBtn.gameObject.SetActive(false);
        TypeDlg._instance.WatchFeidieBtn.gameObject.SetActive(false);
        TypeDlg._instance.WatchHuzhaoBtn.gameObject.SetActive(false);
        RefreshPage();

    }
}
