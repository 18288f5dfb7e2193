/*
 * Runs the settings dialog. Each time it is enabled, it rereads the music, sound and shock flags,
 * the player name and the touxiang index from GameData and mirrors them into buttons, labels and
 * check marks. Every button goes through onBtnLisenter, which dispatches on the clicked object's
 * name. It flips and stores toggles, validates name and feedback text before sending them through
 * Net, and starts the RemoveAD payment. Server replies reach the two receivers, which fill tipMsg
 * and show Tip. A successful feedback also stores the timestamp that CheckLastProposal reads.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;
using UnityEngine.EventSystems;

public class SetDlg : MonoBehaviour
{
    /// <summary>
    /// Each setting has an Off and an On object, and exactly one of each pair is active; the
    /// visible one shows the current state and is the button that flips it.
    /// </summary>
    public GameObject BgmBtnOff;
    public GameObject BgmBtnOn;
    public GameObject SoundBtnOff;
    public GameObject SoundBtnOn;
    public GameObject ShockBtnOff;
    public GameObject ShockBtnOn;
    //去广告按钮
    public GameObject RemoveADBtn;
    [Header("名字修改输入框")]
    public InputField InputField;
    [Header("名字修改设置界面不显示提示修改，直接显示当前昵称")]
    public Text currentName;
    [Header("玩家建议输入框")]
    public InputField proposalInput;
    [Header("修改提示框")]
    public GameObject Tip;
    /// <summary>
    /// The name reply handler saves this field rather than reading the request, so it must still
    /// hold the submitted text when the reply arrives.
    /// </summary>
    string newName = "";

    string proposal = "";

    [Header("修改成功或者失败的提示")]
    public Text tipMsg;

    private int _Music;

    private int _Sound;

    private int _Shock;

    [Header("昵称显示")]
    public Text playerID;

    [Header("头像显示")]
    public Image touxiang;
    [Header("头像选择下标")]
    public int touxiangIndex = 0;
    [Header("选中的头像显示勾选图标")]
    public List<GameObject> checkImage;

    /// <summary>
    /// 最后一次进行反馈的时间
    /// </summary>
    string lastProposal = "LastProposal";

    /// <summary>
    /// This runs on every activation, so the dialog reopens with empty inputs, a hidden Tip and
    /// state reread from storage. The stored index goes straight into _touxiangSprites and is
    /// compared with checkImage positions, so both lists must share one order.
    /// </summary>
    void OnEnable()
    {
        Tip.SetActive(false);
        InitAudio();
        InputField.text = "";
        proposalInput.text = "";
        playerID.text = GameData._instance.GetString("PlayerID", "");
        touxiangIndex = GameData._instance.GetInt("TouxiangID", 0);
        touxiang.sprite = UserData._instance._touxiangSprites[touxiangIndex];
        for(int i = 0;i < checkImage.Count; i ++)
        {
            if(i == touxiangIndex)
            {
                checkImage[i].SetActive(true);
            }
            else
            {
                checkImage[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Unity calls Start after the first OnEnable, so on first activation the toggles are set twice
    /// from the same stored values.
    /// </summary>
    void Start()
    {
        InitAudio();
    }

    /// <summary>
    /// The index is stored, then read back to refresh UIControl's MyTouxiang, so the main screen
    /// matches this dialog. The upload is requested only after storing.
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

    /// <summary>
    /// A stored 0 shows the Off object and any other value shows On. For example, Music 1 and Sound
    /// 0 leave BgmBtnOn and SoundBtnOff visible.
    /// </summary>
    private void InitAudio()
    {
        _Music = GameData._instance.GetInt("Music", 0);
        _Sound = GameData._instance.GetInt("Sound", 0);
        _Shock = GameData._instance.GetInt("Shock", 0);
        if (_Music == 0)
        {
            BgmBtnOn.SetActive (false);
            BgmBtnOff.SetActive (true);
        } 
        else 
        {
            BgmBtnOn.SetActive (true);
            BgmBtnOff.SetActive (false);
        }

        if (_Sound == 0) 
        {
            SoundBtnOn.SetActive (false);
            SoundBtnOff.SetActive (true);
        }
        else 
        {
            SoundBtnOn.SetActive (true);
            SoundBtnOff.SetActive (false);
        }

        if (_Shock == 0) 
        {
            ShockBtnOn.SetActive (false);
            ShockBtnOff.SetActive (true);
        }
        else 
        {
            ShockBtnOn.SetActive (true);
            ShockBtnOff.SetActive (false);
        }
    }

    void Update()
    {

    }

    #region 名字修改
    /// <summary>
    /// 上传名字
    /// </summary>
    public void UploadName(string _nickName)
    {
        // The request is nested under a single "data" key; rpc 107 selects the rename call and the
        // stored deviceID identifies the player.
        UploadName upd = new UploadName()
        {
            rpc = 107,
            deviceID = GameData._instance.GetString("deviceID", ""),
            nickName = _nickName
        };
        Dictionary<string, UploadName> data = new Dictionary<string, UploadName>();
        data.Add("data", upd);
        string jsonStr = JsonMapper.ToJson(data);
        // The coroutine is owned by this dialog, so it stops if the dialog is deactivated before
        // it finishes.
        StartCoroutine(Net._Instance.Send(jsonStr, UpLoadNameReciver));
    }
    public void UpLoadNameReciver(string str)
    {
        Debug.LogError("上传头像后返回来的数据.." + str);
        // The literal reply "error" counts as a connection failure: it only logs, and no tip is
        // shown.
        if (str == "error")
        {
            Debug.Log("连接网络出错,读取本地数据...");
        }
        else
        {
            JsonData j = JsonMapper.ToObject(str);
            JsonData msgs = j["msgs"];
            // result and error are read only when present. When both exist, the error text
            // replaces the message set from result.
            JsonData result = j["msgs"].ContainsKey("result") ? j["msgs"]["result"] : null;
            JsonData error = j["msgs"].ContainsKey("error") ? j["msgs"]["error"] : null;
            if (msgs != null)
            {   //修改成功，返回值result 为 1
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
                // Tip is shown for any reply with msgs, even one carrying neither key; tipMsg then
                // keeps its previous text.
                Tip.SetActive(true);
            }
        }
    }
    #endregion


    #region 用户反馈上传
    public void UploadProposal(string content)
    {
        UploadProposal upd = new UploadProposal()
        {
            rpc = 108,
            deviceID = GameData._instance.GetString("deviceID", ""),
            nickName = GameData._instance.GetString("PlayerID", ""),
            content = content
        };
        Dictionary<string, UploadProposal> data = new Dictionary<string, UploadProposal>();
        data.Add("data", upd);
        string jsonStr = JsonMapper.ToJson(data);
        StartCoroutine(Net._Instance.Send(jsonStr, UploadProposalReciver));
    }

    public void UploadProposalReciver(string str)
    {
        Debug.LogError("上传玩家建议后返回来的数据.." + str);
        if (str == "error")
        {
            Debug.Log("连接网络出错,读取本地数据...");
        }
        else
        {
            JsonData j = JsonMapper.ToObject(str);
            JsonData msgs = j["msgs"];
            JsonData result = j["msgs"]["result"];   
            if (msgs != null)
            {
                // rpc = 108 反馈 ，返回result为1，表示反馈成功
                if (result != null)
                {
                    if (result.ToString() == "1")
                    {
                        Debug.LogError("反馈成功...");
                        tipMsg.text = "反馈成功！";
                        // The dashes are stripped to give the yyyyMMddHHmmss form that
                        // CheckLastProposal slices apart. Only result 1 writes it, so a failed
                        // send does not start the wait.
                        GameData._instance.SetString(lastProposal, System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss").Replace("-", ""));
                    }
                    else
                    {
                        Debug.LogError("反馈失败...");
                        tipMsg.text = "反馈失败！";
                    }
                }
                Tip.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 两次反馈时间间隔不得少于3小时
    /// </summary>
    public bool CheckLastProposal()
    {
        string proposal = GameData._instance.GetString(lastProposal, "");
        bool result = false;
        if(proposal.CompareTo("") == 0)
        {
            result = true;
        }
        else
        {
            // Remove(4) keeps the first four characters; each later pair is cut out by dropping
            // the leading characters and keeping two; the seconds are everything from position 12.
            int Year = int.Parse(proposal.Remove(4));
            int Month = int.Parse(proposal.Remove(0, 4).Remove(2));
            int Day = int.Parse(proposal.Remove(0, 6).Remove(2));
            int Hour = int.Parse(proposal.Remove(0, 8).Remove(2));
            int Minute = int.Parse(proposal.Remove(0, 10).Remove(2));
            int Second = int.Parse(proposal.Remove(0, 12));
            System.DateTime lastProposalTime = new System.DateTime(Year, Month, Day, Hour, Minute, Second);
            System.DateTime myTime = System.DateTime.Now;
            //判断是否已经过了至少三个小时
            if ((myTime - lastProposalTime).Days == 0)
            {
                if ((myTime - lastProposalTime).Hours < 3)
                {
                    result = false;
                }
                else
                {
                    result = true;
                }
            }
            else
            {
                result = true;
            }
        }

        return result;
    }
    #endregion

    /// <summary>
    /// True only while the selected object has an InputField component; with nothing selected it
    /// returns false.
    /// </summary>
    bool IsFocusOnInputText()
    {
        if (EventSystem.current.currentSelectedGameObject == null)
            return false;

        if (EventSystem.current.currentSelectedGameObject.GetComponent<InputField>() != null)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Dispatch uses the Button's GameObject name, so renaming a button in the scene drops its
    /// handling. The click sound plays for every button, matched or not.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (btn.name)
        {
            case "ReturnBtn":
                UIControl._instance.ResetToggles();
                UIControl._instance.ShowDlg(DlgId.MergeDlg);
                break;
            case "UploadNameBtn":
                newName = InputField.text;
                // Accepted names are 1 to 9 characters: length 10 is already rejected here, and an
                // empty name falls to the next check.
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
            case "UploadProposalBtn":
                proposal = proposalInput.text;
                // Feedback must be 1 to 99 characters. The three-hour check runs only after both
                // length checks pass.
                if (proposal.Length >= 100)
                {
                    Debug.LogError("字数过长...");
                    tipMsg.text = "字数过多!";
                    Tip.SetActive(true);
                }
                else if (proposal.Length <= 0)
                {
                    Debug.LogError("输入为空...");
                    tipMsg.text = "输入不能为空!";
                    Tip.SetActive(true);
                }
                else if(!CheckLastProposal())
                {
                    tipMsg.text = "请不要频繁发送！";
                    Tip.SetActive(true);
                }
                else
                {
                    UploadProposal(proposal);
                }
                break;
            case "CloseBtn":
                Tip.SetActive(false);
                break;

            case "BgmBtnOff":
                // Pressing the visible Off object turns the setting on: the pair swaps and 1 is
                // stored. The matching On case does the reverse and stores 0.
                BgmBtnOff.SetActive (false);
                BgmBtnOn.SetActive (true);
                GameData._instance.SetInt ("Music", 1);
                break;
            case "BgmBtnOn":
                BgmBtnOff.SetActive (true);
                BgmBtnOn.SetActive (false);
                GameData._instance.SetInt ("Music", 0);
                break;

            case "SoundBtnOff":
                SoundBtnOff.SetActive (false);
                SoundBtnOn.SetActive (true);
                GameData._instance.SetInt ("Sound", 1);
                break;
            case "SoundBtnOn":
                SoundBtnOff.SetActive (true);
                SoundBtnOn.SetActive (false);
                GameData._instance.SetInt ("Sound", 0);
                break;

            case "ShockBtnOff":
                ShockBtnOff.SetActive (false);
                ShockBtnOn.SetActive (true);
                GameData._instance.SetInt ("Shock", 1);
                break;
            case "ShockBtnOn":
                ShockBtnOff.SetActive (true);
                ShockBtnOn.SetActive (false);
                GameData._instance.SetInt ("Shock", 0);
                break;
            case "RemoveAD"://去除广告
                // Once isRemoveAD is set, the handler returns before showing buyTip or calling Pay
                // again.
                if (UserData._instance.isRemoveAD) { return;}
                UIControl._instance.buyTip.SetActive(true);
                // The lambda runs only when SDKTool invokes it. It stores Patch1 to Patch4 and
                // Player0 to Player46 as true, hides removeADbtns and hideList objects, shows
                // showList objects, then sets isRemoveAD both in UserData and in GameData.
                SDKTool._instan.Pay("ANDROID", 18, () =>
                {
                    if(BuyTip._instance != null)
                        BuyTip._instance.gameObject.SetActive(false);

                    Debug.Log("解锁所有道具...");
                    for (int i = 1; i < 5; i++)
                    {
                        GameData._instance.SetBool("Patch" + i.ToString(), true);
                    }
                    Debug.Log("解锁所有皮肤...");
                    for (int i = 0; i < 47; i++)
                    {
                        GameData._instance.SetBool("Player" + i.ToString(), true);
                    }

                    //隐藏去广告按钮
                    foreach (var btn in UserData._instance.removeADbtns)
                    {
                        btn.SetActive(false);
                    }
                    //隐藏广告
                    foreach (var obj in UserData._instance.hideList)
                    {
                        obj.SetActive(false);
                    }
                    foreach (var obj in UserData._instance.showList)
                    {
                        obj.SetActive(true);
                    }

                    UserData._instance.isRemoveAD = true;
                    GameData._instance.SetBool("isRemoveAD", true);
                    RemoveADBtn.SetActive(false);
                });
                break;

            case "NoticeBtn":
                break;
        }
    }
}
