/*
 * Runs a simulated matchmaking screen for a three-ball race. When enabled, it prices the entry
 * ticket and prizes, picks or keeps two AI opponents, and fills in their names, avatars, rank
 * frames and ball textures. It then counts down a random wait before opening the race dialog.
 * OnEnable writes each opponent's choices into the AIPlayer objects held by UIControl, so later
 * code reads the same values. Opponents flagged isAgain keep their earlier data, and LoadTime
 * picks its timeline from those flags; OnDisable clears the flags, stops both coroutines and
 * resets the counter display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MatchDlg : MonoBehaviour
{
    [Header("球球皮肤组")]
    public List<GameObject> _players;

    [Header("AI1皮肤球球组")]
    public List<GameObject> _players1;

    [Header("AI2皮肤球球组")]
    public List<GameObject> _players2;

    [Header("门票消耗显示")]
    public Text UseCoin;
    [Header("第一名奖励")]
    public Text _FirstCoin;
    [Header("第二名奖励")]
    public Text _SecondCoin;
    [Header("第三名奖励")]
    public Text _ThirdCoin;
    [Header("变换场景灯")]
    public Transform LightingTransf;
    [Header("场景中AI1球材质")]
    public Material AI1ball;
    [Header("场景中AI2球材质")]
    public Material AI2ball;
    [Header("玩家自己的球的昵称")]
    public Text PlayerName;
    [Header("玩家自己的球的头像")]
    public Image PlayerTouxiang;
    [Header("玩家段位框")]
    public Image PlayerKuang;
    [Header("AI1球的昵称")]
    public Text AI1Name;
    [Header("AI1球的头像")]
    public Image AI1Touxiang;
    [Header("AI1段位框")]
    public Image AI1Kuang;
    [Header("AI2球的昵称")]
    public Text AI2Name;
    [Header("AI2球的头像")]
    public Image AI2Touxiang;
    [Header("AI2段位框")]
    public Image AI2Kuang;
    [Header("匹配中角色显示")]
    public GameObject LoadAI1;
    public GameObject LoadAI2;
    [Header("匹配成功角色显示")]
    public GameObject AIInfo1;
    public GameObject AIInfo2;
    [Header("匹配时间显示")]
    public GameObject MatchTimeShow;
    [Header("匹配成功显示")]
    public GameObject MatchSucess;
    [Header("显示数字变化")]
    public Image NumImage;
    [Header("数字变换贴图")]
    public List<Sprite> NumSprites;

    [Header("数字下标")]
    public int index = 0;
    [Header("随机匹配时间")]
    public int matchTime = 0;

    /// <summary>
    /// Point at UIControl's AIPlayers[0] and [1]; OnEnable writes opponent data through them and
    /// LoadTime reads their isAgain flags.
    /// </summary>
    private AIPlayer AI1;
    private AIPlayer AI2;

    private void OnEnable()
    {
        // All four amounts scale by getSpeed / 2: with getSpeed 2 they show the base 200, 300, 100
        // and 200, and with getSpeed 4 they double. Second and third place are shown with a minus
        // sign.
        UseCoin.text = UserData._instance.SetNumGUI(200d * AppData.Instance.getSpeed / 2d) + "金币";

        _FirstCoin.text = "+" + UserData._instance.SetNumGUI(300d * AppData.Instance.getSpeed / 2d) + "金币";
        _SecondCoin.text = "-" + UserData._instance.SetNumGUI(100d * AppData.Instance.getSpeed / 2d) + "金币";
        _ThirdCoin.text = "-" + UserData._instance.SetNumGUI(200d * AppData.Instance.getSpeed / 2d) + "金币";

        for (int i = 0; i < _players.Count; i++)
        {
            // curTank counts from 1, so curTank 3 shows _players[2] and hides every other skin.
            if (i == AppData.Instance.curTank - 1)
            {
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }

        // Tilts the light for the match screen; OnDisable turns it back to straight down.
        LightingTransf.rotation = Quaternion.Euler(new Vector3(50, -30, 0));
        PlayerKuang.sprite = UserData._instance._LevelTouxiangSprites[UserData._instance.MyLevelInfo.LevelIndex];

        AI1 = UIControl._instance.AIPlayers[0];
        AI2 = UIControl._instance.AIPlayers[1];

        // A kept opponent that sits only in the second slot is copied into the first and the flags
        // are swapped. Afterwards only the cases "both kept", "first only" or "neither" remain,
        // which are the cases LoadTime expects.
        if (!AI1.isAgain && AI2.isAgain)
        {
            AI1._AIInfo._BallID = AI2._AIInfo._BallID;
            AI1._AIInfo._IDIndex = AI2._AIInfo._IDIndex;
            AI1._AIInfo._LevelIndex = AI2._AIInfo._LevelIndex;
            AI1._AIInfo._TouxiangIndex = AI2._AIInfo._TouxiangIndex;
            AI1._dIndex = AI2._dIndex;
            AI1.AIreallyBallID = AI2.AIreallyBallID;
            AI1.AIPlayerID = AI2.AIPlayerID;
            AI1.AITouxiangID = AI2.AITouxiangID;

            AI1.isAgain = true;
            AI2.isAgain = false;
        }

        if (!AI1.isAgain)
        {
            // A fresh opponent gets a rank within one step of the player's. Random.Range with ints
            // excludes its max, so at rank 0 the result is 0 or 1, and at the last rank L it is
            // L-1 or L. Between them, for example, rank 3 gives 2, 3 or 4.
            int Lindex = 0;
            if (UserData._instance.MyLevelInfo.LevelIndex <= 0)
            {
                Lindex = Random.Range(UserData._instance.MyLevelInfo.LevelIndex, UserData._instance.MyLevelInfo.LevelIndex + 2);
            }
            else if (UserData._instance.MyLevelInfo.LevelIndex >= UserData._instance._LevelInfoList[UserData._instance._LevelInfoList.Count - 1].LevelIndex)
            {
                Lindex = Random.Range(UserData._instance.MyLevelInfo.LevelIndex - 1, UserData._instance.MyLevelInfo.LevelIndex + 1);
            }
            else
            {
                Lindex = Random.Range(UserData._instance.MyLevelInfo.LevelIndex - 1, UserData._instance.MyLevelInfo.LevelIndex + 2);
            }
            AI1._dIndex = Lindex;

            AI1._AIInfo._LevelIndex = Lindex;

            // One skin index decides the shown model, the explosion particle colour and, further
            // down, the scene ball texture, so all three match.
            int id = Random.Range(0, _players1.Count);
            UIControl._instance.AIPlayers[0].AIreallyBallID = id;
            for (int i = 0; i < _players1.Count; i++)
            {
                if (i == id)
                {
                    _players1[i].SetActive(true);
                }
                else
                {
                    _players1[i].SetActive(false);
                }
            }
            UIControl._instance.AIPlayers[0].AIplayer.ballBoom.GetComponentInChildren<ParticleSystem>().startColor = UserData._instance.ballBoomColors[id];

            UIControl._instance.AIPlayers[0]._AIInfo._BallID = id;

            // Rerolls the name until it differs from the player's own ID.
            int nameindex = Random.Range(0, UserData._instance._rankingNameInfoList.Count);
            while (UserData._instance._rankingNameInfoList[nameindex].Name == Player._instance.PlayerID)
            {
                nameindex = Random.Range(0, UserData._instance._rankingNameInfoList.Count);
            }
            UIControl._instance.AIPlayers[0].AIPlayerID = nameindex;

            UIControl._instance.AIPlayers[0]._AIInfo._IDIndex = nameindex;

            // Rerolls the avatar until it differs from the player's current avatar index.
            int touxiang = Random.Range(0, UserData._instance._touxiangSprites.Count);
            while (touxiang == Player._instance.TouxiangID)
            {
                touxiang = Random.Range(0, UserData._instance._touxiangSprites.Count);
            }
            UIControl._instance.AIPlayers[0].AITouxiangID = touxiang;
            UIControl._instance.AIPlayers[0]._AIInfo._TouxiangIndex = touxiang;
        }

        if (!AI2.isAgain)
        {
            // The second opponent follows the same rank rule as the first.
            int Lindex = 0;
            if (UserData._instance.MyLevelInfo.LevelIndex <= 0)
            {
                Lindex = Random.Range(UserData._instance.MyLevelInfo.LevelIndex, UserData._instance.MyLevelInfo.LevelIndex + 2);
            }
            else if (UserData._instance.MyLevelInfo.LevelIndex >= UserData._instance._LevelInfoList[UserData._instance._LevelInfoList.Count - 1].LevelIndex)
            {
                Lindex = Random.Range(UserData._instance.MyLevelInfo.LevelIndex - 1, UserData._instance.MyLevelInfo.LevelIndex + 1);
            }
            else
            {
                Lindex = Random.Range(UserData._instance.MyLevelInfo.LevelIndex - 1, UserData._instance.MyLevelInfo.LevelIndex + 2);
            }
            UIControl._instance.AIPlayers[1]._dIndex = Lindex;

            UIControl._instance.AIPlayers[1]._AIInfo._LevelIndex = Lindex;

            int id = Random.Range(0, _players2.Count);
            UIControl._instance.AIPlayers[1].AIreallyBallID = id;
            for (int i = 0; i < _players2.Count; i++)
            {
                if (i == id)
                {
                    _players2[i].SetActive(true);
                }
                else
                {
                    _players2[i].SetActive(false);
                }
            }
            UIControl._instance.AIPlayers[1].AIplayer.ballBoom.GetComponentInChildren<ParticleSystem>().startColor = UserData._instance.ballBoomColors[id];
            UIControl._instance.AIPlayers[1]._AIInfo._BallID = id;
            // Reloads the player's avatar index from saved data before the avatar check below;
            // this happens only when the second opponent is rolled fresh.
            Player._instance.TouxiangID = GameData._instance.GetInt("TouxiangID", 0);

            int nameindex = Random.Range(0, UserData._instance._rankingNameInfoList.Count);
            // Also excludes the first opponent's name index so the two opponents never share a
            // name. AI1 is settled by this point, so its AIPlayerID holds the current value.
            while (UserData._instance._rankingNameInfoList[nameindex].Name == Player._instance.PlayerID || nameindex == UIControl._instance.AIPlayers[0].AIPlayerID)
            {
                nameindex = Random.Range(0, UserData._instance._rankingNameInfoList.Count);
            }
            UIControl._instance.AIPlayers[1].AIPlayerID = nameindex;

            UIControl._instance.AIPlayers[1]._AIInfo._IDIndex = nameindex;


            int touxiang = Random.Range(0, UserData._instance._touxiangSprites.Count);
            // Also excludes the first opponent's avatar, so all three avatars differ.
            while (touxiang == Player._instance.TouxiangID || touxiang == UIControl._instance.AIPlayers[0].AITouxiangID)
            {
                touxiang = Random.Range(0, UserData._instance._touxiangSprites.Count);
            }
            UIControl._instance.AIPlayers[1].AITouxiangID = touxiang;
            UIControl._instance.AIPlayers[1]._AIInfo._TouxiangIndex = touxiang;
        }

        PlayerName.text = GameData._instance.GetString("PlayerID", "");
        PlayerTouxiang.sprite = UserData._instance._touxiangSprites[Player._instance.TouxiangID];

        // The display reads _AIInfo for both opponents. Kept opponents therefore show their
        // earlier values, and fresh ones show what was just rolled.
        AI1Name.text = UserData._instance._rankingNameInfoList[AI1._AIInfo._IDIndex].Name;
        AI1Touxiang.sprite = UserData._instance._touxiangSprites[AI1._AIInfo._TouxiangIndex];
        AI1Kuang.sprite = UserData._instance._LevelTouxiangSprites[AI1._AIInfo._LevelIndex];
        AI1ball.mainTexture = UserData._instance.ballTexture[AI1._AIInfo._BallID];

        AI2Name.text = UserData._instance._rankingNameInfoList[AI2._AIInfo._IDIndex].Name;
        AI2Touxiang.sprite = UserData._instance._touxiangSprites[AI2._AIInfo._TouxiangIndex];
        AI2Kuang.sprite = UserData._instance._LevelTouxiangSprites[AI2._AIInfo._LevelIndex];
        AI2ball.mainTexture = UserData._instance.ballTexture[AI2._AIInfo._BallID];

        // Puts the screen into its searching state, with opponent cards hidden and the counter at
        // its first sprite.
        LoadAI1.SetActive(true);
        LoadAI2.SetActive(true);
        AIInfo1.SetActive(false);
        AIInfo2.SetActive(false);
        MatchTimeShow.SetActive(true);
        MatchSucess.SetActive(false);
        index = 0;
        matchTime = Random.Range(3, 10);
        NumImage.sprite = NumSprites[index];

        // Both coroutines run side by side; OnDisable stops them if the dialog closes early.
        StartCoroutine(LoadRoad());
        StartCoroutine(LoadTime());
    }

    private IEnumerator LoadTime()
    {
        // Fresh match: the first opponent appears at matchTime-2 seconds and the second at
        // matchTime, then the race opens 2 seconds later. With matchTime 5, those moments fall at
        // 3, 5 and 7 seconds.
        if (!AI1.isAgain && !AI2.isAgain)
        {
            while (index < matchTime)
            {
                yield return new WaitForSeconds(1);
                index++;
                NumImage.sprite = NumSprites[index];

                if (index == matchTime - 2)
                {
                    LoadAI1.SetActive(false);
                    AIInfo1.SetActive(true);
                    AudioManager._instance.PlayAudioEffect("macth");
                }
            }

            MatchTimeShow.SetActive(false);
            MatchSucess.SetActive(true);

            LoadAI2.SetActive(false);
            AIInfo2.SetActive(true);
            AudioManager._instance.PlayAudioEffect("matchsuccess");
            yield return new WaitForSeconds(2);
            // Marks the race as started and not ended, then switches to the race dialog.
            UIControl._instance.isStart = true;
            UIControl._instance.isEnd = false;
            UIControl._instance.ShowDlg(DlgId.runDlg);
        }
        else if (AI1.isAgain && !AI2.isAgain)
        {
            // First opponent kept: it is shown at once, the second appears at matchTime-2, and the
            // race opens 2 seconds later, for example at 3 and 5 seconds with matchTime 5. When
            // both flags are set, neither branch runs and the coroutine ends without opening the
            // race.
            LoadAI1.SetActive(false);
            AIInfo1.SetActive(true);
            AudioManager._instance.PlayAudioEffect("macth");
            while (index < matchTime - 2)
            {
                yield return new WaitForSeconds(1);
                index++;
                NumImage.sprite = NumSprites[index];

                if (index == matchTime - 2)
                {
                    MatchTimeShow.SetActive(false);
                    MatchSucess.SetActive(true);

                    LoadAI2.SetActive(false);
                    AIInfo2.SetActive(true);
                    AudioManager._instance.PlayAudioEffect("matchsuccess");
                }
            }
            yield return new WaitForSeconds(2);
            UIControl._instance.isStart = true;
            UIControl._instance.isEnd = false;
            UIControl._instance.ShowDlg(DlgId.runDlg);
        }
    }

    private IEnumerator LoadRoad()
    {
        // Waits a tenth of a second, then builds the background, the war-mode road and the finish
        // in that order.
        yield return new WaitForSeconds(0.1f);
        //加载背景
        RoadControl._instance.CreateStart();
        //加载道路
        RoadControl._instance.CreateWarMode();
        //加载终点
        RoadControl._instance.CreateEnd();
    }

    private void OnDisable()
    {
        // Restores the default light angle and clears isAgain on both opponents, so a kept
        // opponent lasts for one opening of the dialog only.
        LightingTransf.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
        UIControl._instance.AIPlayers[0].isAgain = false;
        UIControl._instance.AIPlayers[1].isAgain = false;

        // Stopping the coroutines keeps a running countdown from opening the race dialog after
        // this screen has closed.
        StopAllCoroutines();
        MatchTimeShow.SetActive(true);
        MatchSucess.SetActive(false);
        index = 0;
        NumImage.sprite = NumSprites[index];
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
