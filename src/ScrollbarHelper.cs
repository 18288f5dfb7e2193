/*
 * Lets the player pick a level for the rankings dialog with a scrollbar. The handle's local x,
 * read from barPos, falls into one of 20 bands of 33 units between -330 and 330, giving level IDs
 * 1 to 20 capped at maxPointID; Drag updates the label during a drag and OnEndDrag commits the
 * choice. On release the ID goes back to rankingsDlg, a ranking load is requested, the ID is saved
 * in GameData, and the scrollbar snaps to (ID - 1) * 0.05. OnEnable reads the current and maximum
 * IDs from rankingsDlg each time the panel opens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ScrollbarHelper : MonoBehaviour, IBeginDragHandler, IEndDragHandler {

    [Header("排行榜")]
    public RankingsDlg rankingsDlg;
    [Header("拖拽位置")]
    public Transform barPos;

    public Scrollbar scrollbar;

    [Header("拖拽中的关卡显示")]
    public Text pointShow;

    /// <summary>
    /// Level shown and committed by this bar; taken from rankingsDlg on enable and not above
    /// maxPointID after a drag.
    /// </summary>
    int currentPointID = 0;
    int maxPointID = 0;
    bool isDrag = false;
    // Use this for initialization
    void Start () {
		
	}

    private void OnEnable()
    {
        // Both IDs come from the dialog, so it has to set them before this panel is enabled. Level
        // 1 puts the bar at 0 and level 20 at 0.95.
        currentPointID = rankingsDlg.currentPointID;
        maxPointID = rankingsDlg.maxPointID;
        pointShow.text = "第" + currentPointID + "关";
        scrollbar.value = (currentPointID - 1) * 0.05f;

    }

    // Update is called once per frame
    void Update () {
        
    }
    /// <summary>
    /// Public, but it acts only between OnBeginDrag and OnEndDrag; outside a drag a call changes
    /// nothing.
    /// </summary>
    public void Drag()
    {
        if (isDrag)
        {
            float barx = barPos.localPosition.x;
            // Each band is 33 units wide with a closed lower end, so x = 0 is level 11 and x = 100
            // is level 14; only the last band includes 330. An x outside -330..330 matches no band
            // and keeps the previous ID.
            if (barx >= -330 && barx < -297)
            {
                currentPointID = 1;
            }
            else if (barx >= -297 && barx < -264)
            {
                currentPointID = 2;
            }
            else if (barx >= -264 && barx < -231)
            {
                currentPointID = 3;
            }
            else if (barx >= -231 && barx < -198)
            {
                currentPointID = 4;
            }
            else if (barx >= -198 && barx < -165)
            {
                currentPointID = 5;
            }
            else if (barx >= -165 && barx < -132)
            {
                currentPointID = 6;
            }
            else if (barx >= -132 && barx < -99)
            {
                currentPointID = 7;
            }
            else if (barx >= -99 && barx < -66)
            {
                currentPointID = 8;
            }
            else if (barx >= -66 && barx < -33)
            {
                currentPointID = 9;
            }
            else if (barx >= -33 && barx < 00)
            {
                currentPointID = 10;
            }
            else if (barx >= 00 && barx < 33)
            {
                currentPointID = 11;
            }
            else if (barx >= 33 && barx < 66)
            {
                currentPointID = 12;
            }
            else if (barx >= 66 && barx < 99)
            {
                currentPointID = 13;
            }
            else if (barx >= 99 && barx < 132)
            {
                currentPointID = 14;
            }
            else if (barx >= 132 && barx < 165)
            {
                currentPointID = 15;
            }
            else if (barx >= 165 && barx < 198)
            {
                currentPointID = 16;
            }
            else if (barx >= 198 && barx < 231)
            {
                currentPointID = 17;
            }
            else if (barx >= 231 && barx < 264)
            {
                currentPointID = 18;
            }
            else if (barx >= 264 && barx < 297)
            {
                currentPointID = 19;
            }
            else if (barx >= 297 && barx <= 330)
            {
                currentPointID = 20;
            }

            // Caps at maxPointID: with maxPointID 8, dragging to the level 14 band shows level 8.
            if(currentPointID >= maxPointID)
            {
                currentPointID = maxPointID;
            }
            pointShow.text = "第" + currentPointID + "关";
        }       
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        Debug.LogError("拖拽开始...");
        isDrag = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Debug.LogError("拖拽结束...");
        isDrag = false;
        // Same band mapping as Drag, so the committed level agrees with the label Drag shows for
        // that handle position.
        float barx = barPos.localPosition.x;
        if (barx >= -330 && barx < -297)
        {
            currentPointID = 1;
        }
        else if (barx >= -297 && barx < -264)
        {
            currentPointID = 2;
        }
        else if (barx >= -264 && barx < -231)
        {
            currentPointID = 3;
        }
        else if (barx >= -231 && barx < -198)
        {
            currentPointID = 4;
        }
        else if (barx >= -198 && barx < -165)
        {
            currentPointID = 5;
        }
        else if (barx >= -165 && barx < -132)
        {
            currentPointID = 6;
        }
        else if (barx >= -132 && barx < -99)
        {
            currentPointID = 7;
        }
        else if (barx >= -99 && barx < -66)
        {
            currentPointID = 8;
        }
        else if (barx >= -66 && barx < -33)
        {
            currentPointID = 9;
        }
        else if (barx >= -33 && barx < 00)
        {
            currentPointID = 10;
        }
        else if (barx >= 00 && barx < 33)
        {
            currentPointID = 11;
        }
        else if (barx >= 33 && barx < 66)
        {
            currentPointID = 12;
        }
        else if (barx >= 66 && barx < 99)
        {
            currentPointID = 13;
        }
        else if (barx >= 99 && barx < 132)
        {
            currentPointID = 14;
        }
        else if (barx >= 132 && barx < 165)
        {
            currentPointID = 15;
        }
        else if (barx >= 165 && barx < 198)
        {
            currentPointID = 16;
        }
        else if (barx >= 198 && barx < 231)
        {
            currentPointID = 17;
        }
        else if (barx >= 231 && barx < 264)
        {
            currentPointID = 18;
        }
        else if (barx >= 264 && barx < 297)
        {
            currentPointID = 19;
        }
        else if (barx >= 297 && barx <= 330)
        {
            currentPointID = 20;
        }
        if (currentPointID >= maxPointID)
        {
            currentPointID = maxPointID;
        }
        pointShow.text = "第" + currentPointID + "关";
        rankingsDlg.currentPointID = currentPointID;
        // rankingsDlg.currentPointID is set first, so the dialog's state matches the level whose
        // ranking is loaded.
        rankingsDlg.GetloadRank(0, 20, currentPointID);
        if (currentPointID <= maxPointID)
        {
            // Saved under "currentPointID" in GameData so the chosen level is stored.
            GameData._instance.SetInt("currentPointID",currentPointID);
        }
        // Snaps the bar to the level's slot, for example 0.65 for level 14, which can differ from
        // where the handle was dropped.
        scrollbar.value = (currentPointID - 1) * 0.05f;
    }
}
