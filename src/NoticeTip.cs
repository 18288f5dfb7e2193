/*
 * Runs a redemption-code dialog. OKBtn sends the typed code to Net's RCInfo, or shows a timed tip
 * when the box is empty, and CloseBtn hides the dialog. The static _instance is set in Awake so
 * ShowTip can be reached from other code.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticeTip : MonoBehaviour
{
    public static NoticeTip _instance;
    public InputField inputField;
    [Header("提示框")]
    public GameObject tip;
    public Text text2;

    bool showTip = false;
    int time = 0;
    private void Awake()
    {
        _instance = this;
    }
    private void OnEnable()
    {
        tip.SetActive(false);
        time = 0;
        showTip = false;
        inputField.textComponent.text = "";
        inputField.text = "";
        text2.text = "";
    }
    // Update is called once per frame
    void Update()
    {
        if (showTip)
        {
            time++;
            // This counts frames, not seconds, so the tip stays up for 120 frames, about two
            // seconds at 60 fps.
            if (time >= 120)
            {
                time = 0;
                tip.SetActive(false);
                showTip = false;
            }
        }
    }
    public void OnClickList(GameObject obj)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (obj.name)
        {
            case "CloseBtn":
                this.gameObject.SetActive(false);
                break;
            case "OKBtn":
                Send();
                break;
        }
    }
    public void Send()
    {
        if (inputField.textComponent.text == "")
        {
            Debug.Log("输入为空...");
            // Restarts the count so that repeated empty presses keep the tip up for a full 120
            // frames.
            time = 0;
            ShowTip("请输入兑换码!");
        }
        else
        {
            //请求兑换码
            Net._Instance.RCInfo(inputField.textComponent.text);
        }
    }
    // 提示
    public void ShowTip(string str)
    {
        text2.text = str;
        showTip = true;
        tip.SetActive(true);
    }
}
