/*
 * Drives one ball in the merge grid. It pays coins on a timer that speeds up with its level, and
 * when a drag ends it moves, swaps, merges, sells or equips the ball depending on the object under
 * the pointer. A drag lifts the ball onto the Canvas_UI root and leaves a faded, disabled copy in
 * its slot. OnEndDrag destroys that copy, places the ball and writes slot levels into
 * AppData.Instance.ballLv; unless the ball is dropped over nothing, it then refreshes MergeDlg and
 * saves. Merges finish inside DOTween and Animation callbacks, which add exp, set slot levels,
 * destroy the absorbed ball and re-enable PayBtn.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class DragOnPic :  BaseImage, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerExitHandler, IPointerClickHandler
{
    [Header("增加的金币数量显示")]
    /// <summary>
    /// 增加的金币数量显示
    /// </summary>
    public Text addCoinNumT;
    [Header("金币增加动画")]
    /// <summary>
    /// 金币增加动画
    /// </summary>
    public Animator addCoin;
    [Header("球球皮肤")]
    public Image ballImage;
    [Space]
    [Header("每一次增加金币数量")]
    /// <summary>
    /// 每一次增加金币数量
    /// </summary>
    public double addCoinNum = 0;
    /// <summary>
    /// 序号
    /// </summary>
    [SerializeField]
    private Text _id;
    /// <summary>
    /// Gives other code read-only access to the private level label, whose text Refresh writes.
    /// </summary>
    public Text _Id { get { return _id; } }
    /// <summary>
    /// 计时
    /// </summary>
    public float getTime = 0f;
    /// <summary>
    /// Park.index of the slot the drag started from, read in OnBeginDrag and used on release to
    /// clear or swap that slot's entry in ballLv.
    /// </summary>
    private int index = 0;//索引值
    /// <summary>
    /// Canvas_UI root that the ball is reparented to while dragged, so it can move over every slot.
    /// </summary>
    Transform tempParent;
    /// <summary>
    /// Ball holder the ball sat in when the drag began; it also holds the ghost copy until
    /// OnEndDrag destroys its children.
    /// </summary>
    Transform myParent = null;
    /// <summary>
    /// Read by OnPointerClick: when it is not −1 it becomes the id of the Tank spawned in place of
    /// this object.
    /// </summary>
    public int giftId = -1;//球球ID
    CanvasGroup cg;
    RectTransform rt;
    Vector3 newPosition;
    /// <summary>
    /// Faded copy left in the original slot for the length of a drag.
    /// </summary>
    DragOnPic go;
    /// <summary>
    /// Last ball tinted grey under the pointer in OnDrag, kept so the tint can be cleared when the
    /// pointer moves onto another ball.
    /// </summary>
    private GameObject targetObj = null;//被吸取ui
    /// <summary>
    /// This object's own Image; its alpha goes to 0 while dragging and back to 1 on release and in
    /// OnEnable.
    /// </summary>
    Image touYing;
    bool achieveValue = false;
    /// <summary>
    /// Animator on this object; Update fires its isAdd trigger on each payout.
    /// </summary>
    Animator animator;
    /// <summary>
    /// Reuses an existing CanvasGroup or adds one, because the drag code toggles blocksRaycasts on
    /// it; the other lookups are cached once rather than per event.
    /// </summary>
    void Awake()
    {
        if (gameObject.GetComponent<CanvasGroup>() == null)
        {
            cg = gameObject.AddComponent<CanvasGroup>();
        }
        else
        {
            cg = gameObject.GetComponent<CanvasGroup>();
        }
        rt = GetComponent<RectTransform>();
        tempParent = GameObject.Find("Canvas_UI").transform;
        touYing = GetComponent<Image>();
        animator = GetComponent<Animator>();
    }
    /// <summary>
    /// True while a merge's scale step or exp flight is running; merge callbacks skip their work
    /// while it is set, and the sequence's own callback clears it.
    /// </summary>
    bool isScale = false;
    public override void OnEnable()
    {
        // Restores full alpha, undoing the transparency that OnBeginDrag and OnDrag apply.
        touYing.color = new Color(1, 1, 1, 1);
    }
    public override void Update()
    {
        // Unscaled time keeps payouts running even when Time.timeScale is 0.
        getTime += Time.unscaledDeltaTime;
        // The payout interval in seconds shrinks as the level rises. At id 1 it is 50.4/9.6+1 =
        // 6.25 s, and at id 30 it is 50.4/38.6+1 ≈ 2.31 s. Double speed halves it, so id 1 then
        // pays every 3.125 s.
        float miao = 50.4f / (id + 8.6f) + 1;
        if (UserData._instance.isDoubleSpeed)
        {
            miao = miao / 2;
        }
        if (getTime > miao)
        {
            // Resetting to 0 instead of subtracting the interval drops any time past the interval,
            // so one frame never pays twice.
            getTime = 0;
            // Turning the coin popup off and on restarts its Animator from the default state on
            // every payout.
            addCoin.gameObject.SetActive(false);
            addCoin.gameObject.SetActive(true);
            double addScoins = 0;
            // With the five-coin flag on, each payout is five times addCoinNum; at level 1 that
            // turns 25 into 125.
            if (UserData._instance.isFiveCoin)//连抽
            {
                addScoins = addCoinNum * (5);
            }
            else
            {
                addScoins = addCoinNum;
            }
            UserData._instance.CoinNum += addScoins;
            animator.SetTrigger("isAdd");
        }
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        // Buying is off until the drop is settled. OnEndDrag turns it back on in most of its
        // branches, while merges do so only in their final callbacks.
        MergeDlg._instance.PayBtn.enabled = false;
        touYing.color = new Color(1, 1, 1, 0);
        // The ball sits in a Park's ballParent, so the grandparent's Park.index names the source
        // slot; it is read before the −1 check and before any reparenting.
        index = transform.parent.parent.GetComponent<Park>().index;
        GameObject go = eventData.pointerEnter;
        // A −1 object is not dragged at all; OnPointerClick replaces it with a Tank prefab
        // instead.
        if (id == -1)
        {
            return;
        }
        myParent = transform.parent;
        // With raycasts off, the ball no longer covers what lies beneath it, so
        // eventData.pointerEnter in OnDrag and OnEndDrag reports the slot or ball under the
        // pointer.
        cg.blocksRaycasts = false;
        // Lifting the ball out of its slot onto the canvas root lets it travel over other slots;
        // myParent records where to return it.
        transform.SetParent(tempParent);
        // Instantiate on a component clones its whole GameObject into the old slot. The result is
        // a 0.7-alpha ghost of the ball with no coin popup.
        this.go = Instantiate(this, myParent);
        this.go.transform.localPosition = Vector3.zero;
        this.go.ballImage.transform.GetComponent<Image>().color = new Color(1, 1, 1, 0.7f);
        this.go.GetComponent<DragOnPic>().addCoin.gameObject.SetActive(false);
        // The copy only marks the slot; the dragged ball goes on paying the coins.
        this.go.enabled = false;
        MergeDlg._instance.onScaleDes();
        MergeDlg._instance.ShowballParks();
        // Shows the merge marker on each shown park whose ball has the same level, unless the
        // level is 30, which cannot merge further. Parks with no ball keep their marker as it was,
        // and OnEndDrag clears all of them.
        for (int i = 0; i < MergeDlg._instance.showParks.Count; i++)
        {
            if (MergeDlg._instance.showParks[i].ballParent.GetComponentInChildren<DragOnPic>() != null)
            {
                if (MergeDlg._instance.showParks[i].ballParent.GetComponentInChildren<DragOnPic>().id == id && id < 30)
                {
                    MergeDlg._instance.showParks[i].isMerge.SetActive(true);
                }
                else
                {
                    MergeDlg._instance.showParks[i].isMerge.SetActive(false);
                }
            }
        }
        // Greys the left marker when the source park index is 0, or the right marker when it is 1;
        // OnEndDrag sets both back to white.
        if (this.go.transform.parent.parent.gameObject.GetComponent<Park>().index == 0)
        {
            MergeDlg._instance.left.color = new Color(0.54f, 0.54f, 0.54f, 1);
        }
        if (this.go.transform.parent.parent.gameObject.GetComponent<Park>().index == 1)
        {
            MergeDlg._instance.right.color = new Color(0.54f, 0.54f, 0.54f, 1);
        }
    }
    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        MergeDlg._instance.PayBtn.enabled = false;
        touYing.color = new Color(1, 1, 1, 0);
        GameObject go = eventData.pointerEnter;
        if (id == -1)
        {
            return;
        }
        // Tints the hovered ball light grey and turns the previously tinted one white again when
        // the pointer reaches a different ball.
        if (go && go.tag == "ball")
        {
            if(targetObj != null)
            {
                if (targetObj != go)
                {
                    targetObj.GetComponent<Image>().color = Color.white;
                }
            }
            go.transform.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f, 1);
            targetObj = go;
        }
        // Projects the mouse position onto the plane of the ball's own RectTransform through the
        // event camera, then moves the ball to that world point.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, Input.mousePosition, eventData.enterEventCamera, out newPosition);
        transform.position = newPosition;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        // Clears the drag highlights before any branch, so they are reset even when the drop is
        // refused.
        MergeDlg._instance.left.color = new Color(1, 1, 1, 1);
        MergeDlg._instance.right.color = new Color(1, 1, 1, 1);
        touYing.color = new Color(1, 1, 1, 1);
        for (int i = 0; i < MergeDlg._instance.showParks.Count; i++)
        {
            MergeDlg._instance.showParks[i].isMerge.SetActive(false);
        }
        MergeDlg._instance.offScaleDes();
        // Returns before any placement for a −1 object, which OnBeginDrag never lifted and for
        // which myParent was never set.
        if (id == -1)
        {
            return;
        }
        // myParent now holds only the ghost copy, because the ball itself sits on the canvas root.
        // Destroy waits until the end of the frame, so childCount stays fixed while the loop runs.
        if(myParent.childCount > 0)
        {
            for (int i = 0; i < myParent.childCount; i++)
            {
                Destroy(myParent.GetChild(i).gameObject);
            }
        }
        GameObject target = eventData.pointerEnter;
        // Dropped over nothing: the ball goes back to its slot, and the method returns before the
        // refresh and save at the end.
        if (target == null)
        {
            transform.SetParent(myParent);
            transform.localPosition = Vector3.zero;
            cg.blocksRaycasts = true;
            MergeDlg._instance.PayBtn.enabled = true;
            return;
        }
        //如果不是空值
        if (target && target.tag == "park" || target.tag == "ball")
        {
            if (target.tag == "park")
            {
                // The ball moves only into a park whose ballParent is empty. ballLv at the
                // target's Park.index takes this level and the source entry becomes 0; an occupied
                // park sends the ball back.
                if (target.GetComponent<Park>().ballParent.childCount == 0 && target.tag == "park")
                {
                    AppData.Instance.ballLv[target.GetComponent<Park>().index] = id;
                    AppData.Instance.ballLv[index] = 0;
                    transform.SetParent(target.GetComponent<Park>().ballParent);
                    transform.localPosition = Vector3.zero;
                }
                else
                {
                    transform.SetParent(myParent);
                    transform.localPosition = Vector3.zero;
                }
                MergeDlg._instance.PayBtn.enabled = true;
            }
            else if (target.tag == "ball")
            {
                var currentBaseImage = target.GetComponent<BaseImage>();
                // Same level means a merge, except at level 30, where the ball simply returns to
                // its slot.
                if (currentBaseImage && currentBaseImage.id == id)
                {
                    if(id== 30)
                    {
                        transform.SetParent(myParent);
                        transform.localPosition = Vector3.zero;
                        MergeDlg._instance.PayBtn.enabled = true;
                        MergeDlg._instance.PayBtn.enabled = true;
                    }
                    else
                    {
                        // The absorbed ball is hidden here, not destroyed, because the merge
                        // callbacks still read its grandparent Park to find the slot and destroy
                        // it only at the end.
                        target.SetActive(false);
                        // The dragged ball takes the absorbed ball's slot and becomes the merged
                        // result.
                        transform.SetParent(target.transform.parent);
                        transform.localPosition = Vector3.zero;
                        MergeDlg._instance.TeachMerge.SetActive(false);
                        // The merged level counts as new when id+1 exceeds MaxBallLv. Merging two
                        // level-4 balls with MaxBallLv 4 gives 5 > 4 and opens the new-ball
                        // screen; with MaxBallLv 6 the merge happens in place.
                        if (id + 1 > AppData.Instance.MaxBallLv)
                        {
                            for (int i = 0; i < ShowBallInfo._instance.allBalls.Count; i++)
                            {
                                ShowBallInfo._instance.allBalls[i].SetActive(false);
                            }
                            // Sliders show level over 30, so id 15 gives 0.5. Names and words are
                            // read at id−1, so id must be at least 1; the callback sets all of
                            // these again after UpdateId.
                            MergeDlg._instance.mergeSpeedSlider.value = (float)id / 30;
                            MergeDlg._instance.mergeGetSlider.value = (float)id / 30;
                            MergeDlg._instance.mergeName.text = UserData._instance.ballInfoNames[id-1];
                            MergeDlg._instance.mergeWord.text = UserData._instance.balllInfoWords[id-1];
                            MergeDlg._instance.MergeUI.SetActive(true);
                            for (int i = 0; i < ShowBallInfo._instance.allBalls.Count; i++)
                            {
                                ShowBallInfo._instance.allBalls[i].SetActive(false);
                            }
                            AudioManager._instance.PlayAudioEffect("getNewBall", false);
                            // The close button stays hidden until the exp flight ends, so the
                            // new-ball screen cannot be dismissed mid-sequence.
                            MergeDlg._instance.CloseMergeBtn.gameObject.SetActive(false);
                            MergeDlg._instance.image3.sprite = MergeDlg._instance.image4.sprite = ballImage.sprite;
                            MergeDlg._instance.image3.gameObject.SetActive(true);
                            MergeDlg._instance.image4.gameObject.SetActive(true);
                            // Both images start at mergePos. Subtracting (−1.5,0,0) then places
                            // image3 1.5 units right, and the next line places image4 1.5 units
                            // left, before each plays imageMerge.
                            MergeDlg._instance.image3.transform.position = MergeDlg._instance.image4.transform.position = MergeDlg._instance.mergePos.position;
                            MergeDlg._instance.image3.transform.position = MergeDlg._instance.image3.transform.position - new Vector3(-1.5f, 0, 0);
                            MergeDlg._instance.image4.transform.position = MergeDlg._instance.image4.transform.position - new Vector3(1.5f, 0, 0);
                            MergeDlg._instance.image3.GetComponent<Animation>().Play("imageMerge");
                            MergeDlg._instance.image4.GetComponent<Animation>().Play("imageMerge");
                            MergeDlg._instance.mergingEffect.SetActive(true);
                            //动画撞到中间
                            StartCoroutine(UserData._instance.AnimListener(MergeDlg._instance.image3.GetComponent<Animation>(), "imageMerge", () =>
                            {
                                // When UserData.AnimListener calls back for image3's imageMerge
                                // clip, each image swings one unit outward on a CatmullRom path
                                // and returns to its start in 0.2 s. Only image4's onComplete
                                // carries on with the merge.
                                Vector3[] camTrace = new Vector3[3];
                                camTrace[0] = MergeDlg._instance.image3.transform.position;
                                camTrace[1] = MergeDlg._instance.image3.transform.position - new Vector3(-1, 0, 0);
                                camTrace[2] = MergeDlg._instance.image3.transform.position;
                                MergeDlg._instance.image3.transform.DOPath(camTrace, 0.2f, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.InQuad);
                                camTrace[0] = MergeDlg._instance.image4.transform.position;
                                camTrace[1] = MergeDlg._instance.image4.transform.position - new Vector3(1, 0, 0);
                                camTrace[2] = MergeDlg._instance.image4.transform.position;
                                MergeDlg._instance.image4.transform.DOPath(camTrace, 0.2f, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.InQuad).onComplete = delegate
                                {
                                    MergeDlg._instance.mergingEffect.SetActive(false);
                                    foreach (var item in MergeDlg._instance.overMergeEffects)
                                    {
                                        item.SetActive(true);
                                    }
                                    // Every step after UpdateId reads id as UpdateId leaves it:
                                    // curTank, MaxBallLv, the sliders and the info texts.
                                    GetComponent<BaseImage>().UpdateId();
                                    AppData.Instance.curTank = id;
                                    AppData.Instance.MaxBallLv = id;
                                    MergeDlg._instance.mergeSpeedSlider.value = (float)id / 30;
                                    MergeDlg._instance.mergeGetSlider.value = (float)id / 30;
                                    MergeDlg._instance.mergeName.text = UserData._instance.ballInfoNames[id-1];
                                    MergeDlg._instance.mergeWord.text = UserData._instance.balllInfoWords[id-1];
                                    
                                    // Each threshold shows the same Tip while its Jiesuo key still
                                    // reads 0. The checks are cumulative, so at level 13 all five
                                    // keys are tested.
                                    if (AppData.Instance.MaxBallLv >= 5)
                                    {
                                        if (GameData._instance.GetInt("Jiesuo1", 0) == 0)
                                        {
                                            MergeDlg._instance.Tip.SetActive(true);
                                        }
                                    }
                                    if (AppData.Instance.MaxBallLv >= 8)
                                    {
                                        if (GameData._instance.GetInt("Jiesuo2", 0) == 0)
                                        {
                                            MergeDlg._instance.Tip.SetActive(true);
                                        }
                                    }
                                    if (AppData.Instance.MaxBallLv >= 11)
                                    {
                                        if (GameData._instance.GetInt("Jiesuo3", 0) == 0)
                                        {
                                            MergeDlg._instance.Tip.SetActive(true);
                                        }
                                    }
                                    if (AppData.Instance.MaxBallLv >= 12)
                                    {
                                        if (GameData._instance.GetInt("Jiesuo4", 0) == 0)
                                        {
                                            MergeDlg._instance.Tip.SetActive(true);
                                        }
                                    }
                                    if (AppData.Instance.MaxBallLv >= 13)
                                    {
                                        if (GameData._instance.GetInt("Jiesuo5", 0) == 0)
                                        {
                                            MergeDlg._instance.Tip.SetActive(true);
                                        }
                                    }
                                    
                                    // allBalls is 0-based while levels start at 1: curTank 3 shows
                                    // allBalls[2] and hides all the rest.
                                    for (int i = 0; i < ShowBallInfo._instance.allBalls.Count; i++)
                                    {
                                        if (i + 1 == AppData.Instance.curTank)
                                        {
                                            ShowBallInfo._instance.allBalls[i].SetActive(true);
                                        }
                                        else
                                        {
                                            ShowBallInfo._instance.allBalls[i].SetActive(false);
                                        }
                                    }
                                    ShowBallInfo._instance.animator.SetTrigger("up");
                                    ShowBallInfo._instance.mergeEffect.SetActive(false);
                                    ShowBallInfo._instance.mergeEffect.SetActive(true);
                                    AudioManager._instance.PlayAudioEffect("Merge", false);
                                    var one = EffectControl._instance.CreateOne(MergeDlg._instance.mergePos, 4);
                                    one.transform.parent = MergeDlg._instance.mergePos;
                                    one.transform.localPosition = new Vector3(MergeDlg._instance.mergePos.localPosition.x, MergeDlg._instance.mergePos.localPosition.y+10, -500);
                                    one.GetComponent<ParticleSystem>().Play();
                                    MergeDlg._instance.image3.gameObject.SetActive(false);
                                    MergeDlg._instance.image4.gameObject.SetActive(false);
                                    //这里合成时代表数字的增长
                                    if (!isScale)
                                    {
                                        // The flag stops a second completion from starting another
                                        // exp flight until this flight's callback clears it.
                                        isScale = true;
                                        MergeDlg._instance.expEffect.transform.position = new Vector3(MergeDlg._instance.mergePos.position.x, MergeDlg._instance.mergePos.position.y, MergeDlg._instance.expEffect.transform.position.z);
                                        MergeDlg._instance.expEffect.SetActive(true);
                                        Sequence sequence = DOTween.Sequence();
                                        // The exp marker flies from mergePos to endPos in 0.3 s,
                                        // and the callback appended after it applies the gain.
                                        sequence.Append(MergeDlg._instance.expEffect.transform.DOMove(new Vector3(MergeDlg._instance.endPos.position.x, MergeDlg._instance.endPos.position.y, MergeDlg._instance.expEffect.transform.position.z), 0.3f));
                                        sequence.AppendCallback(() =>
                                        {
                                            isScale = false;
                                            MergeDlg._instance.expEffect.SetActive(false);
                                            // Exp gain doubles with each level as 2^(id−2): id 2
                                            // gives 1 and id 5 gives 8.
                                            UserData._instance.currentExp += Mathf.Pow(2, id - 2);
                                            if (UserData._instance.currentExp >= UserData._instance.upExp)
                                            {
                                                // This path only flags the level-up through isUp;
                                                // closing the new-ball screen applies it
                                                // (MergeDlg.LvUp), as the in-place path does at once.
                                                MergeDlg._instance.isUp = true;
                                            }
                                            else
                                            {
                                                MergeDlg._instance.myLevel.text = UserData._instance.MyLevel.ToString();
                                                MergeDlg._instance.GashaponLv.text = UserData._instance.MyLevel.ToString();
                                                // Fill is currentExp over upExp, so 30 out of 120
                                                // gives 0.25.
                                                MergeDlg._instance.exp.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                                MergeDlg._instance.GashaponSlider.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                            }
                                            
                                            // ballLv is indexed by each park's position in
                                            // LayoutPark.parks, found by matching Park.index. The
                                            // source slot's entry becomes 0 and the target slot's
                                            // entry takes the merged level.
                                            for (int i = 0; i < LayoutPark._instance.parks.Count; i++)
                                            {
                                                if (LayoutPark._instance.parks[i].index == index)
                                                {
                                                    AppData.Instance.ballLv[i] = 0;
                                                }
                                                if (LayoutPark._instance.parks[i].index == target.transform.parent.parent.gameObject.GetComponent<Park>().index)
                                                {
                                                    AppData.Instance.ballLv[i] = id;
                                                }
                                            }
                                            // Only at this point can the new-ball screen be
                                            // closed.
                                            MergeDlg._instance.CloseMergeBtn.gameObject.SetActive(true);
                                            MergeDlg._instance.ShowballParks();
                                            MergeDlg._instance.CreateGift();
                                            MergeDlg._instance.ShowballParks();
                                            MergeDlg._instance.RefreshGetSpeed();
                                            MergeDlg._instance.CreateOrRefresh();
                                            MergeDlg._instance.PayBtn.enabled = true;
                                            // The absorbed ball, hidden since the drop, is removed
                                            // last because the loop above still needed its Park.
                                            Destroy(target);
                                        });
                                    }
                                };
                            }));
                        }
                        else
                        {
                            // Both images start on the merged ball. image1 swings 1.5 units right
                            // and image2 1.5 units left along CatmullRom paths and back in 0.2 s,
                            // and image2's onComplete runs the rest.
                            MergeDlg._instance.image1.sprite = MergeDlg._instance.image2.sprite = ballImage.sprite;
                            MergeDlg._instance.image1.gameObject.SetActive(true);
                            MergeDlg._instance.image2.gameObject.SetActive(true);
                            MergeDlg._instance.image2.transform.position = MergeDlg._instance.image1.transform.position = transform.position;
                            Vector3[] camTrace = new Vector3[3];
                            camTrace[0] = MergeDlg._instance.image1.transform.position;
                            camTrace[1] = MergeDlg._instance.image1.transform.position - new Vector3(-1.5f, 0, 0);
                            camTrace[2] = MergeDlg._instance.image1.transform.position;
                            MergeDlg._instance.image1.transform.DOPath(camTrace, 0.2f, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.InQuad);
                            //动画撞到中间
                            camTrace[0] = MergeDlg._instance.image2.transform.position;
                            camTrace[1] = MergeDlg._instance.image2.transform.position - new Vector3(1.5f, 0, 0);
                            camTrace[2] = MergeDlg._instance.image2.transform.position;
                            MergeDlg._instance.image2.transform.DOPath(camTrace, 0.2f, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.InQuad).onComplete = delegate
                            {
                                AudioManager._instance.PlayAudioEffect("Merge", false);
                                var one = EffectControl._instance.CreateOne(transform, 4);
                                one.transform.parent = transform;
                                one.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 10, -500);
                                one.GetComponent<ParticleSystem>().Play();
                                MergeDlg._instance.image1.gameObject.SetActive(false);
                                MergeDlg._instance.image2.gameObject.SetActive(false);
                                //这里合成时代表数字的增长
                                if (!isScale)
                                {
                                    isScale = true;
                                    // The merged ball pulses to 1.5× and back, 0.2 s each way,
                                    // before the exp marker sets off from its position toward
                                    // endPos.
                                    GetComponent<BaseImage>().UpdateId();
                                    Sequence UpTank = DOTween.Sequence();
                                    UpTank.Append(transform.DOScale(1.5f, 0.2f));
                                    UpTank.Append(transform.DOScale(1, 0.2f));
                                    UpTank.AppendCallback(() =>
                                    {
                                        isScale = false;
                                        MergeDlg._instance.expEffect.transform.position = new Vector3(transform.position.x, transform.position.y, MergeDlg._instance.expEffect.transform.position.z);
                                        MergeDlg._instance.expEffect.SetActive(true);
                                        Sequence sequence = DOTween.Sequence();
                                        sequence.Append(MergeDlg._instance.expEffect.transform.DOMove(new Vector3(MergeDlg._instance.endPos.position.x, MergeDlg._instance.endPos.position.y, MergeDlg._instance.expEffect.transform.position.z), 0.3f));
                                        sequence.AppendCallback(() =>
                                        {
                                            MergeDlg._instance.expEffect.SetActive(false);
                                            // Uses the same 2^(id−2) exp rule as the new-level
                                            // path.
                                            UserData._instance.currentExp += Mathf.Pow(2, id - 2);
                                            if (UserData._instance.currentExp >= UserData._instance.upExp)
                                            {
                                                // Unlike the new-level path, which only sets isUp,
                                                // this path applies a level-up at once through LvUp.
                                                MergeDlg._instance.LvUp();
                                            }
                                            else
                                            {
                                                MergeDlg._instance.myLevel.text = UserData._instance.MyLevel.ToString();
                                                MergeDlg._instance.GashaponLv.text = UserData._instance.MyLevel.ToString();
                                                MergeDlg._instance.exp.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                                MergeDlg._instance.GashaponSlider.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                            }

                                            for (int i = 0; i < LayoutPark._instance.parks.Count; i++)
                                            {
                                                if (LayoutPark._instance.parks[i].index == index)
                                                {
                                                    AppData.Instance.ballLv[i] = 0;
                                                }
                                                if (LayoutPark._instance.parks[i].index == target.transform.parent.parent.gameObject.GetComponent<Park>().index)
                                                {
                                                    AppData.Instance.ballLv[i] = id;
                                                }
                                            }
                                            MergeDlg._instance.ShowballParks();
                                            MergeDlg._instance.CreateGift();
                                            MergeDlg._instance.ShowballParks();
                                            MergeDlg._instance.RefreshGetSpeed();
                                            MergeDlg._instance.CreateOrRefresh();
                                            MergeDlg._instance.PayBtn.enabled = true;
                                            Destroy(target);
                                        });
                                    });
                                }
                            };
                        }
                        // Merge counters rise as soon as the drop is accepted, on both paths,
                        // before any animation has finished.
                        AppData.Instance.mergeTimes_20++; MergeDlg._instance.RefreshDailyMaskNum();
                        MergeDlg._instance.RefreshAchieveNum();//刷新合成成就数量
                        AppData.Instance._MergeTimes++;
                    }
                }
                else if(currentBaseImage && currentBaseImage.id < 1)
                {
                    // A target ball whose level is below 1, such as a −1 object, refuses the swap,
                    // and the dragged ball goes back.
                    transform.SetParent(myParent);
                    transform.localPosition = Vector3.zero;
                    MergeDlg._instance.PayBtn.enabled = true;
                }
                else
                {
                    // Different levels lead to a swap. The source slot's entry takes the target's
                    // level and the target slot's entry takes this one, both found by matching
                    // Park.index in LayoutPark.parks; then the two balls trade parents.
                    for (int i = 0; i < LayoutPark._instance.parks.Count; i++)
                    {
                        if (LayoutPark._instance.parks[i].index == index)
                        {
                            AppData.Instance.ballLv[i] = target.GetComponent<DragOnPic>().id;
                        }
                        if (LayoutPark._instance.parks[i].index == target.transform.parent.parent.gameObject.GetComponent<Park>().index)
                        {
                            AppData.Instance.ballLv[i] = id;
                        }
                    }
                    transform.SetParent(target.transform.parent);
                    transform.localPosition = Vector3.zero;
                    target.transform.SetParent(myParent);
                    target.transform.localPosition = Vector3.zero;
                    MergeDlg._instance.PayBtn.enabled = true;
                }
            }
        }
        else if (target.tag == "des")
        {
            // Dropped on des: the ball is sold. Its slot's entry in ballLv is cleared, and the
            // ball is hidden under the drop target.
            for (int i = 0; i < LayoutPark._instance.parks.Count; i++)
            {
                if (LayoutPark._instance.parks[i].index == index)
                {
                    AppData.Instance.ballLv[i] = 0;
                }
            }
            transform.SetParent(target.transform);
            transform.localPosition = Vector3.zero;
            gameObject.SetActive(false);
            // Credits SellPrice(id) through UIControl.CollectCoin, from the drop target toward
            // coinEnd.
            double normalGet = SellPrice(id);
            UIControl._instance.CollectCoin(target.transform, UIControl._instance.coinEnd, 10, normalGet);
            MergeDlg._instance.PayBtn.enabled = true;
            cg.blocksRaycasts = true;
            MergeDlg._instance.ShowballParks();
            MergeDlg._instance.CreateGift();
            MergeDlg._instance.ShowballParks();
            MergeDlg._instance.RefreshGetSpeed();
            MergeDlg._instance.CreateOrRefresh();
            AppData.Instance.SaveData();
            // Removes only this component. The hidden GameObject stays under the drop target, and
            // the shared tail below still runs after this branch.
            Destroy(this);
        }
        else if (target.tag == "AirportMain")
        {
            // Dropped on AirportMain: the ball stays in its slot, and its level becomes the
            // current tank that ShowBallInfo displays.
            AudioManager._instance.PlayAudioEffect("SwithTank", false);
            transform.SetParent(myParent);
            transform.localPosition = Vector3.zero;
            AppData.Instance.curTank = id;
            for (int i = 0; i < ShowBallInfo._instance.allBalls.Count; i++)
            {
                if (i + 1 == AppData.Instance.curTank)
                {
                    ShowBallInfo._instance.allBalls[i].SetActive(true);
                }
                else
                {
                    ShowBallInfo._instance.allBalls[i].SetActive(false);
                }
            }
            ShowBallInfo._instance.animator.SetTrigger("up");
            ShowBallInfo._instance.mergeEffect.SetActive(false);
            ShowBallInfo._instance.mergeEffect.SetActive(true);
            MergeDlg._instance.PayBtn.enabled = true;
        }
        else if (target)
        {
            // Any other target sends the ball back to its slot.
            transform.SetParent(myParent);
            transform.localPosition = Vector3.zero;
            MergeDlg._instance.PayBtn.enabled = true;
        }
        // Shared tail for every drop except one over nothing: raycasts are turned back on,
        // MergeDlg's parks, gifts, speed and grid are refreshed, and AppData is saved.
        cg.blocksRaycasts = true;
        MergeDlg._instance.ShowballParks();
        MergeDlg._instance.CreateGift();
        MergeDlg._instance.ShowballParks();
        MergeDlg._instance.RefreshGetSpeed();
        MergeDlg._instance.CreateOrRefresh();
        AppData.Instance.SaveData();
    }
    /// <summary>
    /// 卖掉这个等级的球得到的金币，也是合成界面买这个等级的球的价格（MergeDlg 的 PayBtn）
    /// </summary>
    public static double SellPrice(int id)
    {
        // Here rate is coinRatesDic[id]. Level 1 costs 100 × 1.07^rate, and higher levels cost
        // 1600 × 3.1^(id−2) × 1.175^rate. At rate 0, level 1 gives 100, level 2 gives 1600 and
        // level 3 gives 4960.
        return id == 1 ? (100 * Mathf.Pow(1.07f, AppData.Instance.coinRatesDic[id])) : (Mathf.Pow(3.1f, id - 2) * 1600 * (Mathf.Pow(1.175f, AppData.Instance.coinRatesDic[id])));
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        // Clears the hover tint on the ball the event reports, then calls Refresh so the label,
        // sprite and payout text follow the current id.
        GameObject target = eventData.pointerEnter;
        if (target != null && target.tag == "ball")
        {
            target.transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        Refresh();
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        GameObject target = eventData.pointerEnter;
        // Clicking a −1 object replaces it: a Tank prefab from Resources is created under the same
        // parent, and the clicked object is then destroyed.
        if (target.GetComponent<BaseImage>() && target.GetComponent<BaseImage>().id == -1)
        {
            GameObject tankGO = GameObject.Instantiate(Resources.Load<GameObject>("TankUIPrefabs/Tank"), target.transform.parent);
            DragOnPic tank = tankGO.GetComponent<DragOnPic>();
            if(target.GetComponent<DragOnPic>().giftId != -1)
            {
                tank.id = target.GetComponent<DragOnPic>().giftId;
            }
            // The sprite path is built from the new id, so id 7 loads TankSprites/7; the id stays
            // at the prefab's own value when giftId is −1.
            tank.GetComponent<Image>().sprite = Resources.Load<Sprite>($"TankSprites/{tank.id}");
            tankGO.transform.localPosition = Vector3.zero;
            target.gameObject.SetActive(false);
            Destroy(target.gameObject);
        }
    }
    public override void Refresh()
    {
        // base.Refresh runs first, and nothing else changes when no label is assigned. Otherwise
        // id must be at least 1, since the sprite is read from ballInfoSprites[id−1].
        base.Refresh();
        if(_id != null)
        {
            _id.text = id.ToString();
            ballImage.sprite = UserData._instance.ballInfoSprites[id-1];
            // Coin per payout doubles with each level as 25 × 2^(id−1): levels 1, 2 and 3 give 25,
            // 50 and 100.
            addCoinNum = Mathf.Pow(2, id - 1) * 25;//产出的计算
            double addScoins = 0;
            if (UserData._instance.isFiveCoin)
            {
                addScoins = addCoinNum * (5);
            }
            else
            {
                addScoins = addCoinNum;
            }
            // The label shows the payout exactly as Update would add it, including the five-times
            // bonus.
            addCoinNumT.text = "+" + UserData._instance.SetNumGUI(addScoins);
        }
    }
}
