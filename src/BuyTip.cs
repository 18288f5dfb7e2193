/*
 * A single status prompt that can be reached through a static instance; enabling it shows a
 * processing message that stays up, and ShowInfo with hide true starts a timed close.
 */
using UnityEngine;
using UnityEngine.UI;

//新版的提示框
public class BuyTip : MonoBehaviour
{
    public static BuyTip _instance;
    public Text mText;
    bool hide=false;
    int time = 0;

    private void Awake()
    {
        _instance = this;
    }
    void OnEnable()
    {
        ShowInfo("处理中...", false);
        hide = false;
    }
    void Update()
    {
        if (hide)
        {
            time++;
            // The countdown is counted in frames, so 120 frames is about two seconds at 60 fps.
            if (time >= 120)
            {
                hide=false;
                time = 0;
                gameObject.SetActive(false);
            }
        }
    }
    public void ShowInfo(string str, bool _hide = false)
    {
        mText.text = str;
        hide=_hide;
    }
}
