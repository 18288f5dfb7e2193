/*
 * Plays the button sound for any click through onBtnLisenter, then hides its own GameObject when
 * the clicked button is named CloseBtn.
 */
using UnityEngine;
using UnityEngine.UI;
public class Tips2 : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn");
        switch (btn.name)
        {
            case "CloseBtn":
                gameObject.SetActive(false);
                break;
        }
    }
}
