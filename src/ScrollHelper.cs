/*
 * Turns a horizontal ScrollRect into a paged carousel of ball skins that serves both the main and
 * the merge dialog. Each time the object is enabled, Out waits, takes the skin list of whichever
 * dialog is open, builds the normalized stop positions in listPageValue and moves to the current
 * ball. Update eases the scroll toward m_targetPos whenever no drag is in progress; releasing a
 * drag, the arrow buttons and ToTarPage only change that target. OnEndDrag also refreshes each
 * skin's scale, the labels and the selection controls, treating pages at or below
 * AppData.MaxBallLv as unlocked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
public class ScrollHelper : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// Lerp rate multiplier used by Update; normally normalSpeed, raised to highSpeed for one frame
    /// by ToTarPage.
    /// </summary>
    float smooting;
    float normalSpeed = 5f;
    float highSpeed = 100f;
    int pageCount = 1;
    public GameObject listItem;
    ScrollRect sRect;
    /// <summary>
    /// Highest page index, kept as a float so that i / pageIndex in ListPageValueInit divides as
    /// floats.
    /// </summary>
    float pageIndex;
    bool isDrag = false;
    /// <summary>
    /// Normalized horizontal positions, one per page, starting with 0 for the first page.
    /// </summary>
    List<float> listPageValue = new List<float> { 0 };
    public float m_targetPos = 0;
    public int nowindex = 0;
    float beginDragPos;
    float endDragPos;
    /// <summary>
    /// Amount added to the release position in the drag direction before snapping, so a short swipe
    /// can still reach the neighbouring page.
    /// </summary>
    public float sensitivity = 0.03f;
    public MainDlg mainDlg;
    /// <summary>
    /// Skin entries where entry i belongs to page i - 1; the loops skip the first and last entries.
    /// </summary>
    public List<GameObject> skinInfoList;

    void Awake()
    {
    }

    IEnumerator Out()
    {
        // sRect is only assigned after this wait, so until then Update leaves the scroll position
        // alone.
        yield return new WaitForSeconds(0.2f);
        if (UIControl._instance.GetDlgId() == DlgId.MainDlg)
        {
            skinInfoList = MainDlg._instance.skinInfoList;
        }
        if (UIControl._instance.GetDlgId() == DlgId.MergeDlg)
        {
            skinInfoList = MergeDlg._instance.skinInfoList;
        }
        sRect = GetComponent<ScrollRect>();
        // ShowNowPlayer indexes listPageValue, so the stops must be built first.
        ListPageValueInit();
        smooting = normalSpeed;
        ShowNowPlayer();
    }

    void OnEnable()
    {
        StartCoroutine(Out());
    }

    void ListPageValueInit()
    {
        // With 5 children and pageCount 1, pageIndex is 4 and the loop adds 0.25, 0.5, 0.75 and 1
        // after the initial 0.
        pageIndex = listItem.transform.childCount / pageCount - 1;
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
        m_targetPos = listPageValue[tarIndex];
        // Mathf.Lerp clamps its factor to 1, so a 0.016 s frame gives 1.6 and the view lands on
        // the target in that one frame; the next frame restores normal easing.
        smooting = highSpeed;
        yield return null;
        smooting = normalSpeed;
    }

    void Update()
    {
        if (!isDrag && sRect != null)
        {
            // Each frame covers deltaTime * smooting of the remaining distance, e.g. 0.02 * 5
            // moves 10 percent of the way.
            sRect.horizontalNormalizedPosition = Mathf.Lerp(sRect.horizontalNormalizedPosition, m_targetPos, Time.deltaTime * smooting);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Stops Update's easing so it does not fight the finger during the drag.
        isDrag = true;
        // Stored so the release position can tell which way the drag went.
        beginDragPos = sRect.horizontalNormalizedPosition;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
        endDragPos = sRect.horizontalNormalizedPosition;
        // With stops 0.25 and 0.5, a drag from 0.25 released at 0.35 becomes 0.38, which is 0.12
        // from 0.5 and 0.13 from 0.25, so the view advances instead of falling back.
        endDragPos = (endDragPos > beginDragPos) ?
                    endDragPos + sensitivity : endDragPos - sensitivity;
        int targetIndex = 0;
        float offset = Mathf.Abs(listPageValue[targetIndex] - endDragPos);
        // Picks the nearest stop; the strict comparison keeps the lower page on a tie.
        for (int i = 1; i < listPageValue.Count; i++)
        {
            float temp = Mathf.Abs(endDragPos - listPageValue[i]);
            if (temp < offset)
            {
                targetIndex = i;
                offset = temp;
            }
        }
        m_targetPos = listPageValue[targetIndex];
        nowindex = targetIndex;

        

        // Enlarges the skin of the new page and shrinks every other entry; pages beyond MaxBallLv
        // are shown as locked.
        for (int i = 1; i < skinInfoList.Count - 1; i++)
        {
            // nowindex is 0-based and ball levels are 1-based, so page 0 is unlocked once
            // MaxBallLv is 1.
            if (nowindex + 1 <= AppData.Instance.MaxBallLv)
            {
                if (i - 1 == nowindex)
                {
                    var skin = skinInfoList[i].GetComponent<SkinInfo>();
                    // Random.Range with int bounds excludes 6, so one of the six clips plays.
                    switch (Random.Range(0, 6))
                    {
                        case 0:
                            AudioManager._instance.PlayAudioEffect("s1");
                            break;
                        case 1:
                            AudioManager._instance.PlayAudioEffect("s2");
                            break;
                        case 2:
                            AudioManager._instance.PlayAudioEffect("s3");
                            break;
                        case 3:
                            AudioManager._instance.PlayAudioEffect("s4");
                            break;
                        case 4:
                            AudioManager._instance.PlayAudioEffect("s5");
                            break;
                        case 5:
                            AudioManager._instance.PlayAudioEffect("s6");
                            break;
                    }
                    skin.info.DOScale(1.6f, 0.2f);
                    // In the main dialog, landing on an unlocked page selects that ball at once
                    // and refreshes the shown model.
                    if (UIControl._instance.GetDlgId() == DlgId.MainDlg)
                    {
                        skin.choose.SetActive(true);
                        AppData.Instance.curTank = nowindex + 1;
                        MainDlg._instance.skinName.text = UserData._instance.ballInfoNames[AppData.Instance.curTank - 1];
                        ShowBallInfo._instance.CheckInfo();
                    }
                    else if (UIControl._instance.GetDlgId() == DlgId.MergeDlg)
                    {
                        MergeDlg._instance._ballName.text = UserData._instance.ballInfoNames[nowindex];
                        MergeDlg._instance._ballWord.text = UserData._instance.balllInfoWords[nowindex];


                        // In the merge dialog, the current ball shows its marker, while any other
                        // unlocked ball only offers the choose button.
                        if (nowindex + 1 == AppData.Instance.curTank)
                        {
                            skin.choose.SetActive(true);
                            MergeDlg._instance.ChooseBtn.gameObject.SetActive(false);
                            MergeDlg._instance.YixuanObj.SetActive(true);
                        }
                        else
                        {
                            skin.choose.SetActive(false);
                            MergeDlg._instance.YixuanObj.SetActive(false);
                            MergeDlg._instance.ChooseBtn.gameObject.SetActive(true);
                            // Clearing first leaves a single handler, the one for the page now in
                            // view.
                            MergeDlg._instance.ChooseBtn.onClick.RemoveAllListeners();
                            MergeDlg._instance.ChooseBtn.onClick.AddListener(() => {
                                // The handler reads nowindex when clicked, not when added, and
                                // clears every marker before setting this skin's.
                                AppData.Instance.curTank = nowindex + 1;
                                for (int j = 1; j < skinInfoList.Count - 1; j++)
                                {
                                    skinInfoList[j].GetComponent<SkinInfo>().choose.SetActive(false);
                                }
                                skin.choose.SetActive(true);

                                ShowBallInfo._instance.CheckInfo();

                                MergeDlg._instance.ChooseBtn.gameObject.SetActive(false);
                                MergeDlg._instance.YixuanObj.SetActive(true);
                            });
                        }
                    }

                }
                else
                {
                        var skin2 = skinInfoList[i].GetComponent<SkinInfo>();
                    skin2.info.DOScale(1f, 0.2f);
                    // Only the main dialog clears the marker on other pages, because there the
                    // marker follows the centred page.
                    if (UIControl._instance.GetDlgId()==DlgId.MainDlg)
                    {
                        skin2.choose.SetActive(false);
                    }
                }
            }
            else
            {
                // A locked page is still enlarged with a random clip, but its name and text become
                // placeholders and both selection controls are hidden.
                if (i - 1 == nowindex)
                {
                    switch (Random.Range(0, 6))
                    {
                        case 0:
                            AudioManager._instance.PlayAudioEffect("s1");
                            break;
                        case 1:
                            AudioManager._instance.PlayAudioEffect("s2");
                            break;
                        case 2:
                            AudioManager._instance.PlayAudioEffect("s3");
                            break;
                        case 3:
                            AudioManager._instance.PlayAudioEffect("s4");
                            break;
                        case 4:
                            AudioManager._instance.PlayAudioEffect("s5");
                            break;
                        case 5:
                            AudioManager._instance.PlayAudioEffect("s6");
                            break;
                    }
                    var skin = skinInfoList[i].GetComponent<SkinInfo>();
                    skin.info.DOScale(1.6f, 0.2f);
                    if (UIControl._instance.GetDlgId() == DlgId.MainDlg)
                    {
                        MainDlg._instance.skinName.text = "???";
                    }
                    if (UIControl._instance.GetDlgId() == DlgId.MergeDlg)
                    {
                        MergeDlg._instance._ballName.text = "???";
                        MergeDlg._instance._ballWord.text = "提升等级后解锁" ;
                        MergeDlg._instance.YixuanObj.SetActive(false);
                        MergeDlg._instance.ChooseBtn.gameObject.SetActive(false);
                    }
                }
                else
                {
                        var skin2 = skinInfoList[i].GetComponent<SkinInfo>();
                    skin2.info.DOScale(1f, 0.2f);
                }
            }
        }
    }

    public void BtnLeftGo()
    {
        // Clamped to 0..pageIndex, so pressing left on page 0 stays on page 0.
        nowindex = (int)Mathf.Clamp(nowindex - 1, 0, pageIndex);
        m_targetPos = listPageValue[nowindex];
    }

    public void BtnRightGo()
    {
        nowindex = (int)Mathf.Clamp(nowindex + 1, 0, pageIndex);
        m_targetPos = listPageValue[nowindex];
    }

    public void ShowNowPlayer()
    {
        // curTank is 1-based, so ball 3 maps to page 2.
        nowindex = AppData.Instance.curTank - 1;
        m_targetPos = listPageValue[nowindex];
        // The merge dialog opens on the current ball, so it is shown as already chosen.
        if (UIControl._instance.GetDlgId() == DlgId.MergeDlg)
        {
            MergeDlg._instance.ChooseBtn.gameObject.SetActive(false);
            MergeDlg._instance.YixuanObj.SetActive(true);
            MergeDlg._instance._ballName.text = UserData._instance.ballInfoNames[nowindex];
            MergeDlg._instance._ballWord.text = UserData._instance.balllInfoWords[nowindex];
        }
    }
}
