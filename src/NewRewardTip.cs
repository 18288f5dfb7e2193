/*
 * Shows a new-record panel. On enable it flashes, plays a sound and displays the stored time for a
 * level, and CloseBtn hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewRewardTip : MonoBehaviour
{
    public Animation shanAnima;
    public Text currentPointScore;

    private void OnEnable()
    {
        shanAnima.Play("lihe_shanguang");
        AudioManager._instance.PlayAudioEffect("xinjilu", false);
        int index = GameData._instance.GetInt("currentPointID", 0);
        // When the player's isFnish is set, the entry one below currentPointID is read instead.
        if (Player._instance.player.isFnish)
        {
            index = GameData._instance.GetInt("currentPointID", 0) - 1;
        }
        string key = "point_" + index;
        // 10000 is shown when no time is stored under the key.
        float currentPointTime = GameData._instance.GetFloat(key, 10000);
        currentPointScore.text =currentPointTime+"`S";
    }
    void Start()
    {
  
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void onBtnLisenter(Button button)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (button.name)
        {
            case "CloseBtn":
                gameObject.SetActive(false);
                break;
         
        }
    }
}
