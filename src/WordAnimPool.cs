/*
 * Plays a letter animation for each new character of the spelled string in word mode, reusing a
 * hidden animation before making a new one. Each frame Update compares the string's length with
 * how many letters it has already shown, so several letters added in one frame all play, and a
 * shorter string lowers the count. DesAll hides every animation so the next round reuses them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单词模式的字母动画池：每拼上一个字母（RunIngDlg2.allWord 变长），取一个空闲的字母动画
/// （没有就新建）显示这个字母并播放动画；清理道路时（Road.desAll）全部隐藏，留给下一局再用。
/// </summary>
public class WordAnimPool : MonoBehaviour
{
    public static WordAnimPool _instance;

    [Header("字母动画预制，子节点带显示字母的 Text")]
    public Animation wordAnimPrefab;
    [Header("已经生成的字母动画")]
    public List<Animation> wordAnimList = new List<Animation>();

    /// <summary>
    /// 已经播过动画的字母个数
    /// </summary>
    private int showNum = 0;

    private void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        if (UIControl._instance.gameMode != GameMode.WordGame)
        {
            return;
        }
        string allWord = RunIngDlg2._instance.allWord;
        // 新的一局 RunIngDlg2 会把 allWord 清空，从头计数
        if (allWord.Length < showNum)
        {
            showNum = allWord.Length;
        }
        // With showNum 2 and a five-letter string, letters at indexes 2, 3 and 4 play, and showNum
        // ends at 5.
        while (showNum < allWord.Length)
        {
            PlayWordAnim(allWord[showNum].ToString());
            showNum++;
        }
    }

    /// <summary>
    /// 显示一个字母并从头播放它的动画
    /// </summary>
    void PlayWordAnim(string letter)
    {
        Animation wordAnim = null;
        for (int i = 0; i < wordAnimList.Count; i++)
        {
            // An inactive animation counts as free, so the list grows only while every animation
            // is showing.
            if (!wordAnimList[i].gameObject.activeSelf)
            {
                wordAnim = wordAnimList[i];
                break;
            }
        }
        if (wordAnim == null)
        {
            wordAnim = Instantiate(wordAnimPrefab, transform);
            wordAnimList.Add(wordAnim);
        }
        wordAnim.gameObject.SetActive(true);
        wordAnim.GetComponentInChildren<Text>().text = letter;
        // Stopping first makes a reused animation start again from its beginning.
        wordAnim.Stop();
        wordAnim.Play("wordAnima");
    }

    /// <summary>
    /// 隐藏所有字母动画，放回池里
    /// </summary>
    public void DesAll()
    {
        for (int i = 0; i < wordAnimList.Count; i++)
        {
            wordAnimList[i].gameObject.SetActive(false);
        }
    }
}
