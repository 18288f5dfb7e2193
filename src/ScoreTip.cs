using UnityEngine;
using UnityEngine.UI;

public class ScoreTip : MonoBehaviour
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
        // Branches on the clicked button's GameObject name, so renaming the close button in the
        // scene silently makes it do nothing.
        switch (btn.name)
        {
            case "CloseBtn"://关闭
                this.gameObject.SetActive(false);
                break;       
           default:
                break;
        }
    }
}
