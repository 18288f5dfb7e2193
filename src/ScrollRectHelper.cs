/*
 * Drives a horizontal ScrollRect as a paged carousel. Awake builds a list of normalized page
 * positions from the children of listItem, and Update eases the scroll position toward m_targetPos
 * whenever no drag is in progress. Drags, arrow buttons, ToTarPage and ShowNowPlayer only change
 * m_targetPos and nowindex, and Update does the movement. After a drag or ShowNowPlayer,
 * RefreshPage shows the marker for nowindex and sets the purchase buttons on TypeDlg from the
 * unlock flag of the current ball. Drag handling is skipped while RotaryTable reports an
 * operation, and AddPos gives RotaryTable the item transforms of the current page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ScrollRectHelper : MonoBehaviour, IBeginDragHandler, IEndDragHandler {
    public static ScrollRectHelper _instance;
    /// <summary>
    /// Multiplier of Time.deltaTime used as the Lerp factor in Update; normally normalSpeed, raised
    /// to highSpeed briefly by ToTarPage.
    /// </summary>
    float smooting;//惯性速度
    float normalSpeed = 5.0f;//正常速度
    float highSpeed = 100.0f;

    int pageCount = 1; //每页的小格子数

    public GameObject listItem; //需要选择的物体的父物体
    ScrollRect sRect;
    /// <summary>
    /// Holds the last page index (child count divided by pageCount, minus one), not a page count,
    /// and is the upper clamp for the arrow buttons.
    /// </summary>
    private float pageIndex;
    bool isDrag = false;
    /// <summary>
    /// Normalized horizontal position of each page; entry 0 is always 0 and the rest are appended
    /// in Awake.
    /// </summary>
    List<float> listPageValue = new List<float> { 0 };
    public float m_targetPos = 0.0f;
    public int nowindex=0;

    float beginDragPos;
    float endDragPos;

    [Header("对应的页面的点")]
    public List<GameObject> PageList;

    RoleConfig RoleConfig;
    private void Awake()
    {
        _instance = this;
        sRect = GetComponent<ScrollRect>();

        ListPageValueInit();//创建list 页面
        smooting = normalSpeed;
    }

    private void OnEnable()
    {
        this.RoleConfig = ConfigList._instance.RoleConfig;
        CheckInfo();
    }
    private void ListPageValueInit()
    {
        // With pageCount 1 and five children this gives 4, so the loop appends 0.25, 0.5, 0.75 and
        // 1 and spaces the pages evenly over 0..1. With one child the loop never runs and the list
        // stays {0}.
        pageIndex = (float)listItem.transform.childCount / (float)pageCount - 1;  //计算页数
        if (listItem != null && listItem.transform.childCount != 0)
        {
            for (int i = 1; i <= pageIndex; i++)
            {
                listPageValue.Add(i / pageIndex);
            }
        }
    }

    public IEnumerator ToTarPage(int tarIndex)
    {
        // Takes the page index and moves to that page's normalized position.
        m_targetPos = listPageValue[tarIndex];
        // At typical frame times deltaTime*100 is above 1, which Lerp clamps, so an Update that
        // sees highSpeed lands on the target instead of easing; normal speed returns when the
        // coroutine resumes a frame later.
        smooting = highSpeed;
        yield return null;
        smooting = normalSpeed;
    }
    private void Update()
    {
        // While dragging, the ScrollRect follows the finger. Otherwise each frame closes
        // deltaTime*smooting of the remaining gap, about 8% at 60 fps with speed 5.
        if (!isDrag)
        {
            sRect.horizontalNormalizedPosition =
                Mathf.Lerp(sRect.horizontalNormalizedPosition, m_targetPos, Time.deltaTime * smooting);
        }
    }

    public void CheckInfo()
    {
    }

    public void OnBeginDrag(PointerEventData eventData)
    {       
        // A drag started while the rotary table is busy leaves isDrag false, so Update keeps
        // pulling the view back to its page.
        if (RotaryTable.Instance.operation)
            return;
            isDrag = true;
        beginDragPos = sRect.horizontalNormalizedPosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The finger is let go first, so a release while the rotary table is busy eases back to
        // the page.
        isDrag = false;
        if (RotaryTable.Instance.operation)
            return;
        endDragPos = sRect.horizontalNormalizedPosition;
        // Pushes the release point by sensitivity in the swipe direction, so a short swipe still
        // reaches the next page. With 0.25 and pages 0.25 apart, a swipe from 0.25 to 0.3 counts as
        // 0.55 and snaps to 0.5.
        endDragPos = endDragPos > beginDragPos ? endDragPos + sensitivity : endDragPos - sensitivity;

        // Nearest-page search over listPageValue; the strict comparison keeps the lower index on
        // an exact tie.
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
        Debug.Log("nowindex..." + nowindex);
        // TypeDlg keeps its own copy of the page index, so it is updated before RefreshPage sets
        // the buttons.
        TypeDlg._instance.pageIndex = nowindex;
        RefreshPage();
    }

    public void BtnLeftGo()
    {
        // Clamped between 0 and the last page index; only the target moves here, and Update does
        // the scrolling.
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

   /// <summary>
   /// Inspector-adjustable push added to the release point in OnEndDrag.
   /// </summary>
   public float sensitivity = 0.25f;
    public void RefreshPage()
    {
        // Only the marker at nowindex stays active; an index past the end of PageList hides all of
        // them.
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
        // Pages 0 to 3 show the unlock and watch buttons only while the GameData flag "Player"
        // plus currentBallID is false; later pages hide all six buttons.
        if(nowindex<=3)//小球，伞，车子可以看视频解锁
        {
            if (GameData._instance.GetBool("Player"+ UserData._instance.currentBallID.ToString(),false))//当前球解锁了     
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

    public void DoitInTwo()
    {
        // Acts only on page 0: resets current and chosen ball IDs to reallyBallID and, for IDs
        // below 11, clicks the button at child index ID plus one under LeveList[0].
        if(nowindex==0)
        {
            UserData._instance.currentBallID = UserData._instance.reallyBallID;
            UserData._instance.chooseBallID = UserData._instance.reallyBallID;
            if(UserData._instance.reallyBallID<11)
            {
                var  ballBtn= TypeDlg._instance.LeveList[nowindex].GetChild(UserData._instance.reallyBallID + 1).GetComponent<TypeBallBtn>();
                ballBtn.BtnClick();
            }
        }
    }
    public void AddPos()
    {
        // Clear empties the previous list object before a new one replaces it; children without a
        // TypeBallBtn are skipped, so the list holds item transforms in child order.
        RotaryTable.Instance.GoodsTransform.Clear();
        RotaryTable.Instance.GoodsTransform = new List<Transform>();
        for (int i = 0; i < TypeDlg._instance.LeveList[nowindex].childCount; i++)
        {
            if (TypeDlg._instance.LeveList[nowindex].GetChild(i).GetComponent<TypeBallBtn>() == null)
            {
                continue;
            }
            RotaryTable.Instance.GoodsTransform.Add(TypeDlg._instance.LeveList[nowindex].GetChild(i).GetComponent<TypeBallBtn>().current.transform);
        }
    }

    /// <summary>
    /// 显示当前使用球的界面
    /// </summary>
    public void ShowNowPlayer()
    {
        // Maps the chosen ball ID to a page in blocks of 11, then 12: 0-10 page 0, 11-22 page 1,
        // 23-34 page 2, 35-46 page 3, higher page 4. ID 30 gives page 2 at 0.5; these positions
        // equal listPageValue when there are five pages.
        var currentPlayer = UserData._instance.chooseBallID;
        if (currentPlayer < 11)//第一套
        {          
            m_targetPos = 0f;
            TypeDlg._instance.pageIndex = 0;
        }
        else if (currentPlayer>=11 && currentPlayer < (11 + 12))//第二套
        {
            m_targetPos = 0.25f;
            TypeDlg._instance.pageIndex = 1;
        }
        else if (currentPlayer >= 23 && currentPlayer < (11 + 12 + 12))//第三套
        {
            m_targetPos = 0.5f;
            TypeDlg._instance.pageIndex = 2;
        }
        else if (currentPlayer >= 35 && currentPlayer < (11 + 12 + 12 + 12))//第四套
        {
            m_targetPos = 0.75f;
            TypeDlg._instance.pageIndex = 3;
        }
        else //第五套
        {
            m_targetPos = 1f;
            TypeDlg._instance.pageIndex = 4;            
        }

        nowindex = TypeDlg._instance.pageIndex;
        RefreshPage();
    }
}
