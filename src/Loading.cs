/*
 * Loading screen that first shows a random starting percentage, then loads scene Game5
 * asynchronously with activation held back. The bar rises one percent per frame until it catches
 * up with the real progress. Unity stops reported progress at 0.9 while activation is held, so
 * after that point the bar counts on to 100 and then lets the scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    [Header("进度条")]
    public Slider slider;
    [Header("百分比")]
    public Text percent;
    [Header("加载背景")]
    public Image BG;
    [Header("加载背景图列表")]
    public List<Sprite> sprites;
    private int displayProgress = 0;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(StartLoading1());
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 初始界面协程
    /// </summary>
    IEnumerator StartLoading1()
    {
        // The integer Random.Range excludes its maximum, so the start value is 10 to 29.
        int toProdress = Random.Range(10, 30);
        displayProgress = toProdress;
        percent.text = "玩命加载中" + displayProgress + "%...";
        slider.value = displayProgress / 100f;
        yield return new WaitForSeconds(0.05f);
        StartCoroutine(StartLoading());
    }
    IEnumerator StartLoading()
    {
        int toProdress;
        AsyncOperation op = SceneManager.LoadSceneAsync("Game5");
        op.allowSceneActivation = false;
        while (op.progress < 0.9f)
        {
            toProdress = (int)(op.progress * 100);
            // The displayed value rises only one step per frame toward op.progress*100. For
            // example, at progress 0.45 and a display of 25, it takes 20 frames to reach 45.
            while (displayProgress < toProdress)
            {
                displayProgress++;
                if (displayProgress >= 100)
                {
                    percent.text = "玩命加载中" + 99 + "%...";
                }
                else 
                {
                    percent.text = "玩命加载中" + displayProgress + "%...";
                }
                slider.value = displayProgress / 100f;
                yield return new WaitForEndOfFrame();
            }
            yield return null;
        }
        toProdress = 100;
        while (displayProgress < toProdress)
        {
            displayProgress++;
            if (displayProgress >= 100)
            {
                // The scene is allowed to activate once the count reaches 100, while the text
                // stays at 99%.
                op.allowSceneActivation = true; 
                percent.text = "玩命加载中" + 99 + "%...";
            }
            else
            {
                percent.text = "玩命加载中" + displayProgress + "%...";
            }
            slider.value = displayProgress / 100f;
            yield return new WaitForEndOfFrame();
        }
        op.allowSceneActivation = true;
    }
}
