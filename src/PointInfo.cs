/*
 * Drives one level button in the level-selection dialog. Info sets its label, sprite and lock from
 * the dialog's unlocked and current level IDs, using Sprites 0, 1 and 2 for the locked, unlocked
 * and selected looks. Info must run first, since only unlocked buttons enter the points list that
 * ChoosePoint resets. A tap stores, saves, reports and enters the level for the current game mode.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PointInfo : MonoBehaviour {
    [Header("当前选中时播放扫光动画")]
    public Animation guang;
    [Header("是否选中")]
    public Image chooseImage;
    [Header("关卡数字显示")]
    public Text pointIDT;
    [Header("关卡ID")]
    public int pointID;

    [Header("锁")]
    public Animation suo;
    [Header("解锁关卡粒子特效")]
    public GameObject JiesuoShow;


	/// <summary>
	/// The sweep effect is hidden on each enable; Info turns it back on only for the current level.
	/// </summary>
	void OnEnable(){
		//解锁特效位
		guang.gameObject.SetActive (false);
		JiesuoShow.SetActive (false);
	}

	public void Info()
	{
		if (UIControl._instance.gameMode == GameMode.Checkpoint)
		{
			// Checkpoint mode shows level 0 as fixed text; other modes show the ID plus one, so ID
			// 0 reads 1.
			if (pointID == 0) {
				pointIDT.text="教学";
			} else {
				pointIDT.text = pointID.ToString ();
			}
        } else
		{
            pointIDT.text = (pointID + 1).ToString();
        }

        //锁
		if (pointID > ChoosePointDlg._intance._maxPointID)
		{
            // With _maxPointID 3, level 4 gets the locked look, a disabled button and the lock
            // icon, while level 3 stays open.
            chooseImage.sprite = ChoosePointDlg._intance.Sprites[0];
            GetComponent<Button> ().enabled = false;
            pointIDT.gameObject.SetActive (false);
			suo.gameObject.SetActive (true);
		} else
		{
            chooseImage.sprite = ChoosePointDlg._intance.Sprites[1];
            GetComponent<Button>().enabled = true;
            pointIDT.gameObject.SetActive (true);
			suo.gameObject.SetActive (false);
            // Only unlocked buttons join the dialog's points list, so ChoosePoint never resets a
            // locked button's sprite.
            ChoosePointDlg._intance.points.Add(gameObject);
		}

		// Checked last, so the current level's selected look and sweep effect override whatever
		// the lock check set.
		if (pointID == ChoosePointDlg._intance._currentPointID)
		{
            chooseImage.sprite = ChoosePointDlg._intance.Sprites[2];
            GetComponent<Button>().enabled = true;
            pointIDT.gameObject.SetActive(true);
            suo.gameObject.SetActive(false);
            guang.gameObject.SetActive(true);
		}
	}



	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ChoosePoint(){

		// Jump mode allows IDs 0 to 11, SameBall and Word modes 0 to 5; a higher ID only shows the
		// tip and leaves the selection unchanged.
		if (UIControl._instance.gameMode == GameMode.JumpGame) {
			if (pointID > 11) {
				ChoosePointDlg._intance.pointTip.SetActive (true);
				return;
			} 
		} else if (UIControl._instance.gameMode == GameMode.SameBallGame) {
			if (pointID > 5) {
				ChoosePointDlg._intance.pointTip.SetActive (true);
				return;
			} 
		} else if (UIControl._instance.gameMode == GameMode.WordGame) {
			if (pointID > 5) {
				ChoosePointDlg._intance.pointTip.SetActive (true);
				return;

			} 
		}
		ChoosePointDlg._intance._currentPointID = pointID;

		for (var i = 0; i < ChoosePointDlg._intance.points.Count; i++) {
            ChoosePointDlg._intance.points[i].GetComponent<PointInfo>().chooseImage.sprite = ChoosePointDlg._intance.Sprites[1];
		}
        chooseImage.sprite = ChoosePointDlg._intance.Sprites[2];
        // Each mode has its own user field, save key and statistics base, e.g. Jump level 2
        // reports event 35 + 2 = 37.
        if (UIControl._instance.gameMode == GameMode.Checkpoint) {
			UserData._instance.currentPointID = pointID;
            GameData._instance.SetInt("currentPointID", pointID);
            SDKTool._instan.UMStatistics(13 + pointID,"球球向前冲第"+pointID+"关开始次数");
            ChoosePointDlg._intance.GoInCheckpoint ();
		} else if (UIControl._instance.gameMode == GameMode.JumpGame) {
			UserData._instance.jumpCheckpointId = pointID;
            GameData._instance.SetInt("JumpCurrentID", pointID);
            SDKTool._instan.UMStatistics(35 + pointID,"高空弹球第"+pointID+"关开始次数");
            ChoosePointDlg._intance.GoInJumppoint ();
		} else if (UIControl._instance.gameMode == GameMode.SameBallGame) {
            UserData._instance.sameBallCheckPointId = pointID;
            GameData._instance.SetInt("SameBallCurrentID", pointID);
            SDKTool._instan.UMStatistics(47 + pointID,"撞击保龄球第"+pointID+"关开始次数");
            ChoosePointDlg._intance.GoInSameBallpoint ();
		} else if (UIControl._instance.gameMode == GameMode.WordGame) {
            UserData._instance.wordGameCheckPointId = pointID;
            GameData._instance.SetInt("WordGameCurrentID", pointID);
            SDKTool._instan.UMStatistics(53 + pointID,"滑球记单词第"+pointID+"关开始次数");
            ChoosePointDlg._intance.GoInWordgamepoint ();
		}
	}
}
