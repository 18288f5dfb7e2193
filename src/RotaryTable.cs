/*
 * Runs a prize wheel. Move_Marquee locks input and starts StarMove, which hops a highlight across
 * GoodsTransform with growing delays and finds the slot it stopped on. It then plays Twinkle, and
 * once that ends it grants that character through AddPlayer and unlocks input. Number and
 * Number_Turns persist between spins, so each spin continues from where the last one stopped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class RotaryTable : MonoBehaviour
{

    public static RotaryTable Instance;

    public List<Transform> GoodsTransform;
    public Transform Marquee;
    [Header("随后闪烁的动画")]
    public Animation Twinkle;
    /// <summary>
    /// Slot the marquee sits on; it starts at -1 so that the first hop lands on slot 0.
    /// </summary>
    private int Number = -1;
    public int Number_Turns = 33;
    private int NumRandom = 1;//转几次
    public int Index = 0;
    public int OldNum = 0;
    [Header("是否禁止操作")]
    public bool operation = false;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        operation = false;
        Marquee.gameObject.SetActive(false);
    }

    void Start()
    {
        OldNum = 0;
    }

    /// <summary>
    /// 转盘动画
    /// </summary>
    public void Move_Marquee(int _index)
    {
        Debug.LogError("随机角色..." + _index);
        operation = true;
        // Only values 0 to 11 are kept: 17 becomes 5 and adds 5 hops to the turn count, so 33 + 5
        // = 38.
        _index = _index % 12;
        Index = _index;
        Number_Turns = Number_Turns + Index;
        Debug.LogError(Number_Turns + "==========");
        StartCoroutine(StarMove(0.05f));
    }

    IEnumerator StarMove(float time)
    {
        Marquee.gameObject.SetActive(true);
        // Runs Number_Turns + 1 hops. Hops are 0.05 s apart, then 0.15 s from ten before the end,
        // 0.2 s from five before the end, and 0.3 s for the last three.
        for (int i = 0; i <= Number_Turns; i++)
        {
            if (i >= Number_Turns - 10)
            {
                time = 0.15f;
            }

            if (i >= Number_Turns - 5)
            {
                time = 0.2f;
            }

            if (i >= Number_Turns - 2)
            {
                time = 0.3f;
            }

            yield return new WaitForSeconds(time);
            Number = Number + 1;
            if (Number >= GoodsTransform.Count)
            {
                Number = 0;
            }
            Marquee.transform.position = GoodsTransform[Number].position;
        }

        // The result slot is found by comparing positions, so if two slots share a position the
        // later one wins.
        for (int i = 0; i < GoodsTransform.Count; i++)
        {
            if (Marquee.transform.position == GoodsTransform[i].position)
            {
                Index = i;
            }
        }
        Debug.LogError("移动完..." + Index);
        OldNum = Index;
        // Sets the base for the next spin: stopping on slot 3 gives 33 + 7 = 40 before the next
        // index is added.
        Number_Turns = 33 + (10 - OldNum);
        Twinkle.Play("Twinkle");
        StartCoroutine(AnimListener(Twinkle, "Twinkle", delegate
        {
            AddPlayer(Index);
            Marquee.gameObject.SetActive(false);
            operation = false;
        }));
    }

    /// <summary>
    /// 添加角色
    /// </summary>
    /// <param name="id"></param>
    public void AddPlayer(int id)
    {
        // Deducts 1800 times AppData's getSpeed, divided by two, from the coins, then copies the
        // new balance into AppData.
        UserData._instance.CoinNum -= 1800 * AppData.Instance.getSpeed / 2;
        AppData.Instance.CoinNum = UserData._instance.CoinNum;
        // Marks the character as owned and makes it the chosen, real and current ball, persisting
        // all three ids before the texture, saved config and scroll list are refreshed.
        GameData._instance.SetBool("Player" + id, true);//已经拥有该角色
        UserData._instance.chooseBallID = id;
        UserData._instance.reallyBallID = id;
        UserData._instance.currentBallID = id;
        GameData._instance.SetInt("currentBallID", UserData._instance.currentBallID);
        GameData._instance.SetInt("chooseBallID", UserData._instance.chooseBallID);
        GameData._instance.SetInt("reallyBallID", UserData._instance.reallyBallID);
        TypeDlg._instance.PlayAnim(true);
        UserData._instance.ball.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
        ConfigList._instance.RoleConfig.SaveData();
        ScrollRectHelper._instance.CheckInfo();
    }

    public void handOnBack()
    {
    }

    /// <summary>
    /// 动画监听
    /// </summary>
    IEnumerator AnimListener(Animation _ShowAnim, string animName, Action act = null)
    {
        // Polls once per frame until the named clip stops, then runs the callback if one was
        // given.
        while (_ShowAnim.IsPlaying(animName))
        {
            yield return null;
        }
        if (act != null)
        {
            act();
        }
    }

    public void AddPlayerBack()
    {
    }
}
