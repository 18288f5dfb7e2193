/*
 * Closes the skin popup on CloseSkinBtn. The clicked button is disabled only during this
 * synchronous switch and re-enabled before returning.
 */
using UnityEngine;
using UnityEngine.UI;
public class SkinTip : MonoBehaviour
{



    void Start()
    {

    }


    void Update()
    {

    }

    public void onBtnLisenter(Button button)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);

        button.enabled = false;
        switch (button.name)
        {
            case "CloseSkinBtn":
                gameObject.SetActive(false);
                break;
        }
        button.enabled = true;
    }
}
