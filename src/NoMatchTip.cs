using UnityEngine;
using UnityEngine.UI;

public class NoMatchTip : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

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
                // The button sound has already played above, so pressing ReturnBtn plays it twice.
                AudioManager._instance.PlayAudioEffect("Btn", false);
                gameObject.SetActive(false);
                break;
        }
    }
}
