/*
 * One recommendation tile that downloads its image from imgURL with WWW, tints it with color, and
 * opens gameURL through the SDK tool when clicked. Info sets both URLs and starts the download;
 * OnEnable starts a download only while no texture is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RecItem : MonoBehaviour {
    [Header("图片")]
    public RawImage img;
    public Color color;
    [Header("图片url")]
    public string imgURL = "";
    [Header("跳转URL")]
    public string gameURL = "";
    RawImage sImg = null;

    void OnEnable()
    {
        if (img.texture == null)
        {
            StartCoroutine(loadNetwork());
        }
    }
    // Update is called once per frame
    void Update () {
        
	}
    public void Info(string _imgURL,string _gameURL)
    {
        imgURL = _imgURL;
        gameURL = _gameURL;
        if (imgURL != null)
        {
            StartCoroutine(loadNetwork());
        }
    }
    public void BtnClick()
    {
        SDKTool._instan.JumpWebView(gameURL);
    }
    IEnumerator loadNetwork()
    {
        WWW www = new WWW(imgURL);
        yield return www;
        img.texture = www.texture;
        img.color = color;
        www.Dispose();
    }
} 
