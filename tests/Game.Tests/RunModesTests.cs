using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The modes of the second ball (JOBS.md 7 endless, 8 jump, 9 word, 10 same-ball) and the in-place
/// revive they share (12), played through the host's scene: the level buttons, the start button,
/// touch drags and the revive dialog's buttons.
/// </summary>
public class RunModesTests
{
    private readonly StringWriter log = new StringWriter();

    // Runs frames until done, at most max of them.
    private static void Until(Host host, Func<bool> done, int max = 3000)
    {
        for (int i = 0; i < max && !done(); i++)
        {
            host.Execute("frames 1");
        }
        Assert.True(done(), "not reached within " + max + " frames");
    }

    private static bool Showing(DlgId id)
    {
        return UIControl._instance.dlgList[(int)id].activeSelf;
    }

    private static GameObject ReviveDlg
    {
        get { return UIControl._instance.dlgList[12]; }
    }

    // The home screen's button of the mode opens the level chooser and the player clicks a level
    // button.
    private static void ChooseLevel(Host host, GameMode mode, int level)
    {
        host.Execute("click " + mode + "Btn");
        host.Execute("click pointInfos " + level);
        host.Execute("frames 2");
    }

    // Endless has no level chooser: its home-screen button starts the run, then the player presses
    // the start button.
    private static void StartEndless(Host host)
    {
        host.Execute("click EndlessGameBtn");
        host.Execute("frames 2");
        host.Execute("tap StartBtn");
    }

    // What a road piece's prefab would hold: a trigger with its tag, two levels below the piece
    // (PlayerCollision reads the piece as the trigger's parent's parent).
    private static GameObject Place(GameObject piece, string tag, float z)
    {
        GameObject holder = new GameObject("holder");
        holder.transform.SetParent(piece.transform);
        holder.transform.localPosition = Vector3.zero;
        GameObject item = new GameObject(tag);
        item.transform.SetParent(holder.transform);
        item.transform.localPosition = new Vector3(0, 0.5f, z);
        item.tag = tag;
        item.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
        return item;
    }

    // A blank object under parent at that local position, as a prefab's part would sit.
    private static Transform Child(Transform parent, string name, Vector3 at)
    {
        Transform child = new GameObject(name).transform;
        child.SetParent(parent);
        child.localPosition = at;
        return child;
    }

    private static float BallZ
    {
        get { return PlayerControl._instance.transform.position.z; }
    }

    private static void PlayJumpLevel(Host host, int level)
    {
        ChooseLevel(host, GameMode.JumpGame, level);
        host.Execute("tap StartBtn");
        Until(host, () => Showing(DlgId.ResultDlg2));
    }

    // Starts jump level 0 on a fixed layout and steers to the far side from each platform the ball
    // flies to, until it misses one and falls.
    private static void FallOffAPlatform(Host host)
    {
        EngineHost.Seed(1);
        ChooseLevel(host, GameMode.JumpGame, 0);
        host.Execute("tap StartBtn");
        host.Execute("touch began 0 0");
        for (int i = 0; i < 600 && !JumpBallInfo._instance.die; i++)
        {
            float board = JumpBallInfo._instance.endPoint.GetComponent<JumpObj>().tiaoBanObj.transform.position.x;
            host.Execute("touch moved " + (board < 0 ? 100 : -100) + " 0");
            host.Execute("frames 1");
        }
        Assert.True(JumpBallInfo._instance.die);
        Assert.True(PlayerControl._instance.death);
        Assert.InRange(JumpBallInfo._instance.transform.position.y, -1.5f, -1f);
        Until(host, () => ReviveDlg.activeSelf, 100);
    }

    [Fact]
    public void Job07_EndlessRunSpeedsUpDiesRevivesWithAHeartAndEndsInTheResult()
    {
        Host host = TestGame.Game5(log);
        // one heart, as a save would hold it
        AppData.Instance._xinNum = 1;
        UserData._instance._xinNum = 1;
        StartEndless(host);
        // a big jump pad on the third start piece shifts the gear
        Place(Road.Instance.road5List[2], "DaTiaoBan", 0);
        // on a phone whose locale writes a decimal comma, the jump tuning still reads the config's
        // "0.4" and "1.1"
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            host.Execute("frames 5");
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
        Assert.Equal(0.4f, PlayerControl._instance.jumpSpeed1);
        Assert.Equal(1.1f, PlayerControl._instance.acceleration);

        // a new player's first run stops at z = 100 for the R teaching, until the R button fires
        // the power
        Until(host, () => UserData._instance.isR_teach);
        float taughtAt = BallZ;
        host.Execute("frames 10");
        Assert.Equal(taughtAt, BallZ);
        Assert.Equal(20f, PlayerControl._instance.playerSpeed);
        host.Execute("click R_propBtn");
        Assert.Equal(1, AppData.Instance._RteachTimes);
        Assert.True(PlayerControl._instance._isR);
        Assert.Equal(50f, PlayerControl._instance.playerSpeed);
        Until(host, () => BallZ > 300);
        Assert.Equal(1, PlayerControl._instance.increaseId);
        Assert.Equal(22f, PlayerControl._instance.playerSpeed);

        // the power is over (7 s) before the obstacle of the first ordinary piece (z 375), which
        // kills, and the revive dialog opens 1.5 s later
        Until(host, () => PlayerControl._instance.death);
        Assert.False(PlayerControl._instance._isR);
        float diedAt = BallZ;
        Assert.InRange(diedAt, 370f, 376f);
        Until(host, () => ReviveDlg.activeSelf, 100);
        Assert.Equal("1", ReviveDlg.GetComponent<InSituReviveDlg>().xinNumT.text);

        host.Execute("click AdRebornBtn");
        Assert.Equal(0, AppData.Instance._xinNum);
        // the revive hides what is near the ball without adding the track to the start pieces
        Assert.Equal(5, Road.Instance.road5List.Count);
        Assert.False(ReviveDlg.activeSelf);
        // the countdown clip's last event lets the run go on from where it stopped, shielded
        Until(host, () => !PlayerControl._instance.death, 200);
        Assert.Equal(diedAt, BallZ, 1);
        Assert.True(PlayerControl._instance.huzhao.activeSelf);
        Until(host, () => BallZ > diedAt + 30);

        // the revive is spent: the next obstacle ends the run in the result
        Until(host, () => Showing(DlgId.ResultDlg2));
        Assert.False(ReviveDlg.activeSelf);

        // back on the home screen, a new run starts again from the first gear, with no teaching;
        // W jumps over the obstacle at z 375
        host.Execute("click ReturnBtn");
        StartEndless(host);
        Until(host, () => BallZ > 100);
        Assert.Equal(0, PlayerControl._instance.increaseId);
        Assert.Equal(20f, PlayerControl._instance.playerSpeed);
        Until(host, () => BallZ > 364);
        Assert.False(UserData._instance.isR_teach);
        host.Execute("key W");
        Until(host, () => BallZ > 380);
        Assert.False(PlayerControl._instance.death);
    }

    [Fact]
    public void TheRButtonSpendsAHeldPropOnThePowerAndDoesNothingWithNone()
    {
        Host host = TestGame.Game5(log);
        // one R prop, as a reward gives it
        AppData.Instance.R_propNum = 1;
        StartEndless(host);
        host.Execute("frames 10");
        host.Execute("click R_propBtn");
        Assert.Equal(0, GameData._instance.GetInt("R_propNum", -1));
        Assert.Equal("0", RunIngDlg2._instance.R_propNum.text);
        Assert.True(PlayerControl._instance._isR);
        Assert.Equal(50f, PlayerControl._instance.playerSpeed);

        host.Execute("frames 10");
        float timer = PlayerControl._instance._rTimer;
        host.Execute("click R_propBtn");
        Assert.Equal(0, AppData.Instance.R_propNum);
        Assert.Equal(timer, PlayerControl._instance._rTimer);
    }

    [Fact]
    public void LeavingARunBeforeTheStartOrWhenPausedShowsTheMenuWithoutARevive()
    {
        Host host = TestGame.Game5(log);
        // before the start a level of the word mode goes back to the level chooser
        ChooseLevel(host, GameMode.WordGame, 0);
        host.Execute("click BackMainBtn");
        Assert.True(Showing(DlgId.ChoosePointDlg));

        host.Execute("open MainDlg");
        StartEndless(host);
        host.Execute("frames 30");
        host.Execute("click PauseBtn");
        float z = BallZ;
        host.Execute("frames 20");
        Assert.Equal(z, BallZ);
        Assert.True(RunIngDlg2._instance.pauseUI.activeSelf);
        host.Execute("click ReturnBtn");
        host.Execute("frames 100");
        Assert.True(Showing(DlgId.MainDlg));
        Assert.False(ReviveDlg.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Job08_JumpLevelLandsOnEveryPlatformUnlocksTheNextAndShowsTheResult()
    {
        Host host = TestGame.Game5(log);
        ChooseLevel(host, GameMode.JumpGame, 0);
        Assert.True(Showing(DlgId.RunIngDlg2));
        Assert.Equal("0/10", RunIngDlg2._instance.RunIngCheckpointInfo.jumpNumT.text);

        host.Execute("tap StartBtn");
        host.Execute("touch began 0 0");
        // the player steers onto the centre of each platform the ball flies to
        JumpTrigger trigger = JumpBallInfo._instance.player.GetComponent<JumpTrigger>();
        for (int i = 0; i < 3000 && !Showing(DlgId.ResultDlg2); i++)
        {
            Transform board = JumpBallInfo._instance.endPoint.GetComponent<JumpObj>().tiaoBanObj.transform;
            float dx = board.position.x - PlayerControl._instance.Ball.transform.localPosition.x;
            host.Execute("touch moved " + dx / PlayerControl._instance._speed + " 0");
            host.Execute("frames 1");
        }

        Assert.True(Showing(DlgId.ResultDlg2));
        Assert.Equal("10/10", RunIngDlg2._instance.RunIngCheckpointInfo.jumpNumT.text);
        // nine landings after the start, each through the platform's centre
        Assert.Equal(9, trigger._Num);
        Assert.Equal(1, UserData._instance.jumpMaxID);
        Assert.Equal(1, GameData._instance.GetInt("JumpMaxID", 0));

        // level 1's row makes every platform laid during the run slide, at its own speed
        JumpInfo row = ConfigList._instance.JumpConfig.GetInfo(1);
        row.JumpNum = 12;
        row.RandomNum = 100;
        row.ObjMoveSpeed = 4f;
        host.Execute("click ReturnBtn");
        ChooseLevel(host, GameMode.JumpGame, 1);
        host.Execute("tap StartBtn");
        host.Execute("touch began 0 0");
        JumpObj laid = null;
        for (int i = 0; i < 3000 && (laid == null || laid.tiaoBanObj.transform.localPosition.y < 0f); i++)
        {
            Transform board = JumpBallInfo._instance.endPoint.GetComponent<JumpObj>().tiaoBanObj.transform;
            float dx = board.position.x - PlayerControl._instance.Ball.transform.localPosition.x;
            host.Execute("touch moved " + dx / PlayerControl._instance._speed + " 0");
            host.Execute("frames 1");
            laid = Road.Instance.jumpPointList.Select(t => t.GetComponent<JumpObj>()).FirstOrDefault(j => j.name == "10");
        }
        Assert.True(laid.moveInfo.move);
        Assert.Equal(4f, laid.moveInfo.speed);
    }

    [Fact]
    public void Job09_WordLevelSpellsTheWordUnlocksTheNextAndShowsTheResult()
    {
        Host host = TestGame.Game5(log);
        ChooseLevel(host, GameMode.WordGame, 0);
        host.Execute("tap StartBtn");

        // the letters A and B lie on the middle lane of the letters road
        Until(host, () => Showing(DlgId.ResultDlg2));
        Assert.Equal("AB", RunIngDlg2._instance.allWord);
        Assert.Equal(new[] { "A", "B" }, WordAnimPool._instance.wordAnimList.Select(a => a.GetComponentInChildren<Text>().text));
        Assert.Equal(1, GameData._instance.GetInt("WordGameMaxID", 0));
    }

    [Fact]
    public void Job10_SameBallLevelCountsTheBallsUnlocksTheNextAndShowsTheResult()
    {
        Host host = TestGame.Game5(log);
        ChooseLevel(host, GameMode.SameBallGame, 0);
        Assert.Equal("0/3", RunIngDlg2._instance.RunIngCheckpointInfo.collectHaveNum.text);
        host.Execute("tap StartBtn");

        Until(host, () => Showing(DlgId.ResultDlg2));
        Assert.Equal("3/3", RunIngDlg2._instance.RunIngCheckpointInfo.collectHaveNum.text);
        Assert.Equal(1, GameData._instance.GetInt("SameBallMaxID", 0));
    }

    [Fact]
    public void Endless_ShieldAndRPowerSpareTheBall_AndTheReviveCountdownRunsOutIntoTheResult()
    {
        Host host = TestGame.Game5(log);
        AppData.Instance._RteachTimes = 1;
        StartEndless(host);
        // an obstacle met while the start shield is up, and an R prop before the first ordinary
        // piece, whose obstacle the power breaks
        GameObject early = Place(Road.Instance.road5List[0], "Item_Obs", -50);
        Place(Road.Instance.road5List[4], "Prop_R", 30);
        GameObject first = Road.Instance.roadList[0].GetComponent<RoadPerfad>().Obstacles.GetChild(0).gameObject;
        // a gate at z 40 whose two halves open once the ball is within its trigger distance
        GameObject gate = Child(Road.Instance.road5List[0].transform, "gate", new Vector3(0, 0, -60)).gameObject;
        gate.SetActive(false);
        Transform left = Child(gate.transform, "left", new Vector3(1, 0.3f, 0));
        Transform right = Child(gate.transform, "right", new Vector3(-1, 0.3f, 0));
        Obstacles halves = gate.AddComponent<Obstacles>();
        halves.openObjList = new System.Collections.Generic.List<Transform> { left, right };
        halves.unilateral = new Unilateral();
        halves.OneMove = new OneMove();
        halves.moveOpen = true;
        gate.SetActive(true);
        // a post beside the lane whose top sways once the ball is within its trigger distance
        GameObject post = Child(Road.Instance.road5List[0].transform, "post", new Vector3(3, 0, -60)).gameObject;
        post.SetActive(false);
        Transform top = Child(post.transform, "top", new Vector3(0, 1, 0));
        MoveLeftOrRight sway = post.AddComponent<MoveLeftOrRight>();
        sway.moveInfo = new MoveInfo { obj = top.gameObject, move = true };
        sway.OneMove = new OneMove();
        post.SetActive(true);

        Until(host, () => BallZ > 45);
        Assert.Equal(new Vector3(3f, 0.3f, 0), left.localPosition);
        Assert.Equal(new Vector3(-3f, 0.3f, 0), right.localPosition);
        Assert.Equal(new Vector3(3, 0, -60), post.transform.localPosition);
        Assert.NotEqual(0f, top.localPosition.x);
        Assert.True(PlayerControl._instance.huzhao.activeSelf);
        Until(host, () => BallZ > 60);
        Assert.False(PlayerControl._instance.death);
        Assert.True(early.activeSelf);

        Until(host, () => BallZ > 340);
        Assert.True(PlayerControl._instance._isR);
        Assert.Equal(50f, PlayerControl._instance.playerSpeed);
        Until(host, () => BallZ > 390);
        Assert.False(PlayerControl._instance.death);
        Assert.False(first.activeSelf);

        // when the power is over an obstacle kills; nobody touches the revive dialog
        Until(host, () => ReviveDlg.activeSelf);
        Assert.False(PlayerControl._instance._isR);
        Until(host, () => Showing(DlgId.ResultDlg2), 600);
        Assert.False(ReviveDlg.activeSelf);
    }

    [Fact]
    public void Jump_AFallBelowMinusOneKills_AndCloseBtnEndsInTheResultWithoutAnUnlock()
    {
        Host host = TestGame.Game5(log);
        FallOffAPlatform(host);
        RunIngCheckpointInfo info = RunIngDlg2._instance.RunIngCheckpointInfo;
        Assert.Equal("还差" + (100 - 100 * info.jumpNum / info.jumpAllNum) + "%到达终点", ReviveDlg.GetComponent<InSituReviveDlg>().toEnd.text);

        Until(host, () => ReviveDlg.GetComponent<InSituReviveDlg>().CloseBtn.activeSelf, 200);
        host.Execute("click CloseBtn");
        Assert.True(Showing(DlgId.ResultDlg2));
        Assert.False(ReviveDlg.activeSelf);
        Assert.Equal(0, GameData._instance.GetInt("JumpMaxID", 0));
    }

    [Fact]
    public void Revive_WithNoHeartLeftStillGoesOnWithTheTipShown()
    {
        // a fresh save holds no heart
        Host host = TestGame.Game5(log);
        FallOffAPlatform(host);
        int landed = RunIngDlg2._instance.RunIngCheckpointInfo.jumpNum;
        Assert.Equal("0", ReviveDlg.GetComponent<InSituReviveDlg>().xinNumT.text);

        host.Execute("click AdRebornBtn");
        Assert.True(UserData._instance.isClickRelive);
        Assert.True(RunIngDlg2._instance.noXinReliveTip.activeSelf);
        Assert.Equal(1, AppData.Instance._xinNum);

        // the ball waits on the platform it last landed on until the countdown's Go, then flies to
        // the one it missed
        Until(host, () => JumpBallInfo._instance.jumpIng, 200);
        Until(host, () => RunIngDlg2._instance.RunIngCheckpointInfo.jumpNum == landed + 1, 100);
        Assert.False(JumpBallInfo._instance.die);
    }

    [Fact]
    public void Jump_ReplayingALevelOrPassingTheLastOneUnlocksNothing()
    {
        Host host = TestGame.Game5(log);
        // level 1, the last of JumpConfig, already unlocked, as a save would hold it
        GameData._instance.SetInt("JumpMaxID", 1);
        UserData._instance.jumpMaxID = 1;

        PlayJumpLevel(host, 0);
        Assert.Equal(1, GameData._instance.GetInt("JumpMaxID", 0));
        Assert.False(UserData._instance.isJiesuo);

        PlayJumpLevel(host, 1);
        Assert.Equal(1, GameData._instance.GetInt("JumpMaxID", 0));
        Assert.False(UserData._instance.isJiesuo);
    }
}
