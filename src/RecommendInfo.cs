/*
 * Builds one RecItem tile per entry in Net._Instance.tJGame on the first Show and then rotates
 * them, showing one at a time. Awake publishes the instance through _instan, OnEnable calls Show,
 * and Update counts frames and advances showID when showTime is reached. Each entry's showTime is
 * multiplied by 60, so the timer counts frames, matching seconds at 60 frames per second. Tiles in
 * recItemList are matched to tJGame entries by index.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class RecommendInfo : MonoBehaviour {
    public static RecommendInfo _instan;
    public GameObject obj;
    public GameObject item;
    public Transform mParent;
    public List<RecItem> recItemList;
    public Animation anim;
    Vector3 ve3 = new Vector3(0f,9f,0f);
    Vector3 v1 = new Vector3(1f,1f,1f);
    int time = 0;
    public int showID = 0;
    public int showTime = 240;//初始时间
	// Use this for initialization
	void Awake () {
        _instan = this;
    }

    private void OnEnable()
    {
        Show();
    }

    // Update is called once per frame
    void Update () {
        /*
         * 每座隔一定时间进行切换
         * 当列表数不为2值只显示一个并不开始判断
         * */
        if (recItemList.Count != 0 && recItemList.Count > 1)
        {
            // With a single tile nothing rotates; with 3 tiles showID cycles 0, 1, 2, 0, and each
            // switch loads the newly shown tile's duration.
            time ++;
            if (time >= showTime)
            {
                time = 0;
                showID ++;
                if (showID >= recItemList.Count)
                {
                    showID = 0;
                }
                for (int i = 0; i < recItemList.Count; i++)
                {
                    if (i == showID)
                    {
                        showTime = Net._Instance.tJGame[i].showTime * 60;
                        recItemList[i].gameObject.SetActive(true);
                        
                    }
                    else
                    {
                        recItemList[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }
    public void Show()
    {
        if (Net._Instance.tJGame.Count != 0)
        {
            obj.SetActive(true);
            // Tiles are created only while the list is empty, so later calls to Show reuse them
            // instead of adding duplicates.
            if (recItemList.Count == 0)
            {
                for (int i = 0; i < Net._Instance.tJGame.Count; i++)
                {
                    GameObject o = Instantiate(item);
                    o.SetActive(true);
                    o.transform.parent = mParent;
                    o.transform.localPosition = ve3;
                    o.transform.localScale = v1;
                    recItemList.Add(o.GetComponent<RecItem>());
                    o.GetComponent<RecItem>().Info(Net._Instance.tJGame[i].smallimages, Net._Instance.tJGame[i].gemeURL);
                }
            }
        }
        else
        {
            obj.SetActive(false);
        }
        // Each Show restarts the rotation at the first tile, taking its duration from tJGame[0].
        showID = 0;
        if (recItemList.Count != 0)
        {
            for (int i = 0; i < recItemList.Count; i++)
            {
                if (i == showID)
                {
                    showTime = Net._Instance.tJGame[i].showTime * 60;
                    recItemList[i].gameObject.SetActive(true);
                }
                else
                {
                    recItemList[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
