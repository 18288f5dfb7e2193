/*
 * Runs a redeem-code popup. Enabling it clears the input and hides the warning. An empty
 * submission shows the warning for 120 frames, and a non-empty one is only logged.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedeemCodeTip : MonoBehaviour {
    /// <summary>
    /// 输入框
    /// </summary>
    public InputField inputField;

    /// <summary>
    /// showTip and time form a frame counter: Update hides the tip after 120 frames (about 2 s at
    /// 60 fps), and each empty send restarts it from 0.
    /// </summary>
    private bool showTip = false;
    private int time = 0;

    /// <summary>
    /// 提示框
    /// </summary>
    [Header("提示框")]
    public GameObject tip;

    void OnEnable()
    {
        tip.SetActive(false);
        time = 0;
        showTip = false;
        inputField.textComponent.text = "";
        inputField.text = "";
    }

    void Update()
    {
        if (showTip)
        {
            time++;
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
                Debug.Log("发送....");
                Send();
                break;
        }

    }

    public void Send()
    {
        // Reads the text component's displayed text, which OnEnable clears along with
        // inputField.text.
        if (inputField.textComponent.text == "")
        {
            Debug.Log("输入为空...");
            tip.SetActive(true);
            time = 0;
            showTip = true;
        }
        else
        {
            Debug.Log(inputField.textComponent.text);
        }
    }
}
