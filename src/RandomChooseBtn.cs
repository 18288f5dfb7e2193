/*
 * Keeps the random-ball preview and selection markers in step with the user's ball choice,
 * treating ball ID 47 as the random choice. Start also syncs the dialog's randomBall object,
 * Update rechecks the markers every frame, and RandomChoose selects ID 47.
 */
using UnityEngine;

public class RandomChooseBtn : MonoBehaviour {
    [Header("当前预览随机小球显示")]
    public GameObject currentRandom;
    [Header("当前选择随机小球显示")]
    public GameObject chooseRandom;
    // Use this for initialization
    void Start () {
        if (UserData._instance.currentBallID ==47)
        {
            currentRandom.SetActive(true);
            chooseRandom.SetActive(true);
            TypeDlg._instance.randomBall.SetActive(true);
        }
        else
        {
            currentRandom.SetActive(false);
            chooseRandom.SetActive(false);
            TypeDlg._instance.randomBall.SetActive(false);
        }
        
	}
	
	// Update is called once per frame
	void Update () {
        // Polled every frame, so picking another ball elsewhere hides both markers without any
        // call into this class.
        if (UserData._instance.currentBallID == 47)
        {
            currentRandom.SetActive(true);
            chooseRandom.SetActive(true);
        }
        else
        {
            currentRandom.SetActive(false);
            chooseRandom.SetActive(false);
        }
    }
    /// <summary>
    /// 随机选择按钮单击方法
    /// </summary>
    public void RandomChoose()
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        UserData._instance.isRandom = true;
        // The dialog animation for ID 47 plays, and the random flag and both the current and
        // chosen IDs are set, before RandomType runs.
        TypeDlg._instance.randomBall.SetActive(true);
        TypeDlg._instance.PlayAnim2(47, true);
        UserData._instance.currentBallID = 47;
        UserData._instance.chooseBallID = 47;
        currentRandom.SetActive(true);
        chooseRandom.SetActive(true);
        UserData._instance.RandomType();
    }
}
