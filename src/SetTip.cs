/*
 * Runs a popup for changing the nickname and choosing a touxiang, without the audio or feedback
 * controls. On enable it reloads the stored name and index into the label, sprite and check marks.
 * Names are validated to 1 to 9 characters and sent as an rpc 107 request. The request coroutine
 * runs on Net, while the reply still comes back to this component's receiver, which fills tipMsg
 * and shows Tip. SureBtn sends and closes the popup in one click; UploadNameBtn sends and keeps it
 * open.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;
using UnityEngine.EventSystems;

public class SetTip : MonoBehaviour
{
    [Header("输入框")]
    public InputField InputField;

    [Header("修改提示框")]
    public GameObject Tip;

    [Header("修改成功或者失败的提示")]
    public Text tipMsg;

    [Header("昵称显示")]
    public Text playerID;

    [Header("头像显示")]
    public Image touxiang;
    [Header("头像选择下标")]
    public int touxiangIndex = 0;
    [Header("选中的头像显示勾选图标")]
    public List<GameObject> checkImage;

    /// <summary>
    /// Set at each button press and saved by the reply handler on success, so it must stay
    /// unchanged until the reply arrives.
    /// </summary>
    string newName = "";

    /// <summary>
    /// Every activation hides Tip and rereads the name and index. The index selects both the sprite
    /// and the single check mark, so _touxiangSprites and checkImage must share one order.
    /// </summary>
    void OnEnable()
    {
        Tip.SetActive(false);
        playerID.text = GameData._instance.GetString("PlayerID", "");
        touxiangIndex = GameData._instance.GetInt("TouxiangID", 0);
        touxiang.sprite = UserData._instance._touxiangSprites[touxiangIndex];
        for (int i = 0; i < checkImage.Count; i++)
        {
            if (i == touxiangIndex)
            {
                checkImage[i].SetActive(true);
            }
            else
            {
                checkImage[i].SetActive(false);
            }
        }
    }
    void Start()
    {
       
    }

    /// <summary>
    /// The chosen index is stored, then read back to update UIControl's MyTouxiang before the
    /// upload is requested.
    /// </summary>
    public void CheckTouxiang(int index)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        GameData._instance.SetInt("TouxiangID", index);
        touxiang.sprite = UserData._instance._touxiangSprites[index];
        int id = GameData._instance.GetInt("TouxiangID", 0);
        UIControl._instance.MyTouxiang.sprite = UserData._instance._touxiangSprites[id];
        for (int i = 0; i < checkImage.Count; i++)
        {
            if (i == index)
            {
                checkImage[i].SetActive(true);
            }
            else
            {
                checkImage[i].SetActive(false);
            }
        }

        Net._Instance.UploadTouxiang();
    }

    void Update()
    {
      
    }

    public void UploadName(string _nickName)
    {
        UploadName upd = new UploadName()
        {
            rpc = 107,
            deviceID = GameData._instance.GetString("deviceID", ""),
            nickName = _nickName
        };
        Dictionary<string, UploadName> data = new Dictionary<string, UploadName>();
        data.Add("data", upd);
        string jsonStr = JsonMapper.ToJson(data);
        // Starting the coroutine on Net ties its lifetime to Net rather than to this popup. The
        // callback is still this component's UpLoadNameReciver.
        Net._Instance.StartCoroutine(Net._Instance.Send(jsonStr, UpLoadNameReciver));
    }
    public void UpLoadNameReciver(string str)
    {
        Debug.LogError("上传头像后返回来的数据.." + str);
        // The literal reply "error" only logs. Otherwise any error text overrides the success or
        // failure message, and Tip is shown whenever msgs exists.
        if (str == "error")
        {
            Debug.Log("连接网络出错,读取本地数据...");
        }
        else
        {
            JsonData j = JsonMapper.ToObject(str);
            JsonData msgs = j["msgs"];
            JsonData result = j["msgs"].ContainsKey("result") ? j["msgs"]["result"] : null;
            JsonData error = j["msgs"].ContainsKey("error") ? j["msgs"]["error"] : null;
            if (msgs != null)
            {
                if (result != null)
                {
                    if (result.ToString() == "1")
                    {
                        tipMsg.text = "修改成功！";
                        GameData._instance.SetString("PlayerID", newName);
                        UIControl._instance.MyName.text = newName;
                        Debug.Log("名字修改成功...");
                    }
                    else
                    {
                        tipMsg.text = "修改失败！";
                        Debug.Log("名字修改失败...");
                    }
                }
                if (error != null)
                {
                    Debug.LogError(error.ToString());
                    tipMsg.text = error.ToString();
                }
                Tip.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Dispatch is by the clicked Button's GameObject name. The click sound plays before any case
    /// is matched.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (btn.name)
        {
            case "UploadNameBtn":
                newName = InputField.text;
                if (newName.Length >= 10)
                {
                    Debug.LogError("名字过长...");
                    tipMsg.text = "昵称过长!";
                    Tip.SetActive(true);
                }
                else if (newName.Length <= 0)
                {
                    Debug.LogError("名字为空...");
                    tipMsg.text = "昵称不能为空!";
                    Tip.SetActive(true);
                }
                else
                {
                    UploadName(newName);
                }
                break;
            case "CloseTipBtn":
                Tip.SetActive(false);
                break;
            // Same 1 to 9 character rule as UploadNameBtn. The popup is hidden only when the name
            // passes and the upload has started; a rejected name leaves it open with Tip shown.
            case "SureBtn":
                newName = InputField.text;
                if (newName.Length >= 10)
                {
                    Debug.LogError("名字过长...");
                    tipMsg.text = "昵称过长!";
                    Tip.SetActive(true);
                }
                else if (newName.Length <= 0)
                {
                    Debug.LogError("名字为空...");
                    tipMsg.text = "昵称不能为空!";
                    Tip.SetActive(true);
                }
                else
                {
                    UploadName(newName);
                    // The request runs on Net, so closing the popup does not stop it.
                    gameObject.SetActive(false);
                }
                break;
            // CloseTipBtn hides only the message panel, while CloseBtn hides the whole popup.
            case "CloseBtn":
                gameObject.SetActive(false);
                break;
        }
    }
}
