/*
 * Shows a prompt when no ranking can be displayed. On enable its text depends on whether
 * MaxPointID is still 0, and ReturnBtn hides it.
 */
using UnityEngine;
using UnityEngine.UI;
public class NoRankTip : MonoBehaviour
{
    public Text norankT;
    // Start is called before the first frame update
    void Start()
    {
           
    }

    private void OnEnable()
    {
        int currentPointID = GameData._instance.GetInt("currentPointID", 0);
        int MaxPointID = GameData._instance.GetInt("MaxPointID", 0);
        // A MaxPointID of 0 gets the tutorial-level prompt, and any other value gets the
        // choose-a-level prompt.
        if (MaxPointID == 0)
        {
            norankT.text = "通过教学关即可\\n查看排行";
        }
        else
        {
            norankT.text = "选择对应关卡即可\\n查看排行";
        }
        // The literals hold a backslash followed by n, not a newline, so this turns them into real
        // line breaks.
        norankT.text = norankT.text.Replace("\\n", "\n");
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (btn.name)
        {
            case "ReturnBtn":
                AudioManager._instance.PlayAudioEffect("Btn", false);
                gameObject.SetActive(false);

                break;
        }
    }
}
