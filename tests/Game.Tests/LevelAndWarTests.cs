using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The level mode, the war mode, what happens on their tracks, the revive and the result screens
/// (JOBS.md 5, 6, 11, 12, 13), played through the host's scene with the keys the game reads.
/// Where a job needs a thing a road piece's prefab would hold (a coin, an obstacle, a prop box),
/// the test puts it on the ball's lane: its layer or tag and a trigger box.
/// </summary>
public class LevelAndWarTests
{
    // Runs frames until done, at most that many.
    private static void Until(Host host, Func<bool> done, int frames = 2000)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            host.Execute("frames 1");
        }
        Assert.True(done(), "not within " + frames + " frames");
    }

    // Runs frames until done, giving the server's reply the time it takes.
    private static void Reply(Host host, Func<bool> done)
    {
        System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
        while (!done() && watch.ElapsedMilliseconds < 10000)
        {
            host.Execute("frames 1");
            System.Threading.Thread.Sleep(2);
        }
        Assert.True(done(), "no reply within 10 s");
    }

    private static Transform Ball
    {
        get { return Player._instance.player.transform; }
    }

    // A track object on a ball's lane, dz ahead of it: its layer, its tag, a trigger box.
    private static GameObject Place(Transform ball, string name, int layer, string tag, float dz, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        go.layer = layer;
        go.tag = tag;
        go.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
        go.transform.position = new Vector3(ball.position.x, 0, ball.position.z + dz);
        return go;
    }

    private static GameObject Place(string name, int layer, string tag, float dz, params Type[] types)
    {
        return Place(Ball, name, layer, tag, dz, types);
    }

    // One whose pool unit (Obstem) is the parent of its trigger, as the code reads it.
    private static GameObject PlaceInUnit(Transform ball, string name, int layer, string tag, float dz)
    {
        GameObject part = Place(ball, name, layer, tag, dz);
        GameObject unit = new GameObject(name + " unit", typeof(Obstem));
        unit.transform.position = part.transform.position;
        part.transform.SetParent(unit.transform);
        return part;
    }

    // Chooses the level in the chooser and plays until the countdown has started the run and the
    // ball reads input (after its first half second).
    private static void PlayLevel(Host host, int level)
    {
        host.Execute("click CheckpointBtn");
        host.Execute("click pointInfos " + level);
        Until(host, () => UIControl._instance.isGame);
        host.Execute("frames 30");
    }

    private static void Hold(Host host, string key, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            host.Execute("key " + key);
            host.Execute("frames 1");
        }
    }

    private static bool Shown(DlgId id)
    {
        return UIControl._instance.GetDlgId() == id && UIControl._instance.dlgList[(int)id].activeSelf;
    }

    [Fact]
    public void Job05_TheChosenLevelIsRunToItsFinishWhichUnlocksTheNext()
    {
        Host host = TestGame.Game5(new StringWriter());
        host.Execute("click CheckpointBtn");
        // level 1 is past MaxPointID: its button is locked
        host.Execute("click pointInfos 1");
        Assert.True(Shown(DlgId.ChoosePointDlg));
        host.Execute("click pointInfos 0");
        Assert.True(Shown(DlgId.checkpointRunDlg));
        Assert.Equal(new[] { "RoadStart01", "Road1", "RoadEnd01" }, RoadControl._instance.roadList.Select(r => r.name.Substring(0, r.name.IndexOf('('))));
        Assert.False(UIControl._instance.isGame);
        Until(host, () => UIControl._instance.isGame);
        Assert.False(Player._instance.daojishi.activeSelf);

        host.Execute("frames 30");
        host.Execute("key D");
        host.Execute("frames 10");
        Assert.Equal(4, Ball.position.x);
        // the lane change's hop lands before a boost is read
        host.Execute("frames 25");
        Assert.Equal(24, Player._instance.moveSpeed);
        Hold(host, "W", 10);
        Assert.Equal(48, Player._instance.moveSpeed);

        Until(host, () => Shown(DlgId.ResultDlg2));
        Assert.True(Ball.position.z > 120);
        Assert.Equal(1, GameData._instance.GetInt("MaxPointID", 0));
        Assert.Equal(1, GameData._instance.GetInt("currentPointID", 0));
        Assert.True(ResultDlg._instance.passButtons.All(b => b.activeSelf));
        host.Execute("click ReturnBtn");
        host.Execute("click CheckpointBtn");
        Assert.Equal(2, ChoosePointDlg._intance.points.Count);
        // the newly unlocked level shows its unlock effect once
        host.Execute("frames 1");
        Assert.True(ChoosePointDlg._intance.pointInfos[1].JiesuoShow.activeSelf);
        Assert.False(UserData._instance.isJiesuo);

        // a swipe of the levels (a level 300 wide) brings the chosen one in; a locked one is refused
        host.Execute("frames 60");
        host.Execute("drag Scroll 100 0");
        Assert.Equal(0, GameData._instance.GetInt("currentPointID", -1));
        Assert.Equal("教学关卡", ChoosePointDlg._intance.GetComponentInChildren<ScrollRectPointControl>().btnShowT.text);
        host.Execute("frames 60");
        host.Execute("drag Scroll -600 0");
        Assert.Equal(0, GameData._instance.GetInt("currentPointID", -1));
        host.Execute("frames 60");
        host.Execute("drag Scroll -100 0");
        Assert.Equal(1, GameData._instance.GetInt("currentPointID", -1));
        Assert.Equal("第1关", ChoosePointDlg._intance.GetComponentInChildren<ScrollRectPointControl>().currentPointT.text);
    }

    // Runs frames until done, boosting all the way (W held) or not at all.
    private static void Drive(Host host, bool boost, Func<bool> done)
    {
        for (int i = 0; i < 2000 && !done(); i++)
        {
            host.Execute(boost ? "key W" : "frames 0");
            host.Execute("frames 1");
        }
        Assert.True(done());
    }

    // Plays the chosen level to its result, boosting all the way or not at all.
    private static void Finish(Host host, int level, bool boost)
    {
        PlayLevel(host, level);
        Drive(host, boost, () => Shown(DlgId.ResultDlg2));
    }

    [Fact]
    public void Job05_AFasterFinishIsTheLevelsRecordSavedSentAndShownASlowerOneKeepsIt()
    {
        Host host = TestGame.Game5(new StringWriter());
        Reply(host, () => GameData._instance.GetInt("EndlessIndex_", 0) == 10000);
        Passed(0);
        Finish(host, 1, true);
        float best = GameData._instance.GetFloat("point_1", 10000);
        Assert.InRange(best, 1, 10);
        GameObject popup = GameObject.Find("NewRewardTip");
        Assert.Equal(best + "`S", popup.GetComponent<NewRewardTip>().currentPointScore.text);
        // the upload's reply is the player's place on the level's board
        Reply(host, () => GameData._instance.GetInt("EndlessIndex_", 0) != 10000);
        Assert.InRange(GameData._instance.GetInt("EndlessIndex_", 0), 1, 100);
        Reply(host, () => ResultDlg._instance.MyScore.text == best + "`S");

        host.Execute("click CloseBtn");
        Assert.False(popup.activeSelf);
        host.Execute("click ReturnBtn");
        Finish(host, 1, false);
        Assert.Equal(best, GameData._instance.GetFloat("point_1", 10000));
        Assert.False(popup.activeSelf);
    }

    // A save whose parks earn getSpeed (the entry fee is 200 * getSpeed / 2) and holds coins.
    private static void Save(double getSpeed, double coins)
    {
        AppData.Instance.getSpeed = getSpeed;
        UserData._instance.getSpeed = getSpeed;
        AppData.Instance.CoinNum = coins;
        UserData._instance.CoinNum = coins;
    }

    // From a level's result screen to the race: its match button, ReadyDlg's start button (the
    // entry fee), MatchDlg's two AI balls and the war track, then the countdown.
    private static void StartRace(Host host)
    {
        host.Execute("open ResultDlg2");
        host.Execute("click MatchBtn");
        host.Execute("click startRankBtn");
        Until(host, () => UIControl._instance.isGame);
        // the AI balls' draws (lane changes, boosts) the same in every run
        EngineHost.Seed(1);
    }

    // Races to the match result, boosting all the way (W held) or not at all.
    private static MatchResultDlg Race(Host host, bool boost)
    {
        MatchResultDlg result = RunDlg._instance.matchResultDlg;
        Drive(host, boost, () => result.gameObject.activeInHierarchy);
        host.Execute("frames 110");
        return result;
    }

    [Fact]
    public void Job06_TheRaceAgainstTwoAIBallsEndsInTheMatchResultWhoseButtonsSettleIt()
    {
        StringWriter log = new StringWriter();
        Host host = TestGame.Game5(log);
        Save(2, 1000);
        host.Execute("click WarModeBtn");
        Assert.True(Shown(DlgId.readyDlg));
        Assert.Equal(GameMode.WarMode, UIControl._instance.gameMode);
        EngineHost.Seed(2);
        host.Execute("click startRankBtn");
        Assert.Equal(800, UserData._instance.CoinNum);
        Assert.True(Shown(DlgId.matchDlg));
        // each AI ball shows the tier it drew (the first one above the player's, after this seed)
        MatchDlg match = UIControl._instance.dlgList[(int)DlgId.matchDlg].GetComponent<MatchDlg>();
        AIPlayer ai1 = UIControl._instance.AIPlayers[0];
        AIPlayer ai2 = UIControl._instance.AIPlayers[1];
        Assert.Equal(1, ai1._dIndex);
        Assert.Same(UserData._instance._LevelTouxiangSprites[ai1._dIndex], match.AI1Kuang.sprite);
        Assert.Same(UserData._instance._LevelTouxiangSprites[ai2._dIndex], match.AI2Kuang.sprite);
        Until(host, () => UIControl._instance.isGame);
        EngineHost.Seed(1);
        Assert.True(Shown(DlgId.runDlg));
        Assert.Equal(new[] { "RoadStart01", "matchingRoadList 0", "RoadEnd01" }, RoadControl._instance.roadList.Select(r => r.name.Substring(0, r.name.IndexOf('('))));
        Assert.All(UIControl._instance.AIPlayers, ai => Assert.False(ai.des));

        MatchResultDlg result = Race(host, true);
        Assert.True(UIControl._instance.AIPlayers.Any(ai => ai.isAIEnd) || Player._instance.isMyEnd);
        Assert.All(UIControl._instance.AIPlayers, ai => Assert.True(ai.transform.position.z > 50));
        host.Execute(result.MyRankNum == 1 ? "click GetSuccessBtn" : "click PayFailedBtn");
        Assert.Equal(new double[] { 0, 1100, 700, 600 }[result.MyRankNum], UserData._instance.CoinNum);
        Assert.False(result.ResultUI.activeSelf);

        // the rematch: both AI balls accept (as Random draws after this seed), the fee is taken
        // and a new race starts on the track laid again
        EngineHost.Seed(1);
        double coins = UserData._instance.CoinNum;
        host.Execute("click AgainBtn");
        Assert.Equal("30秒\n等待接受", result.againBtnText.text);
        Until(host, () => UIControl._instance.isStart, 400);
        Assert.Equal(coins - 200, UserData._instance.CoinNum);
        Until(host, () => UIControl._instance.isGame);
        Assert.True(Shown(DlgId.runDlg));
        Assert.False(result.gameObject.activeSelf);
        Assert.All(UIControl._instance.AIPlayers, ai => Assert.False(ai.des));
        // an AI ball that falls into a pit before the new track's first section end comes back
        // behind it, not where it got to in the last race
        Place(ai1.AIplayer.transform, "pit", Layer.deathdown, "Untagged", 0).GetComponent<BoxCollider>().size = new Vector3(1, 20, 2);
        Until(host, () => ai1.des, 60);
        host.Execute("frames 60");
        Assert.True(ai1.transform.position.z < RoadControl._instance.roadEndPosfList[0].transform.position.z);
        // the settled rank was sent to the server (rpc 104)
        Reply(host, () => log.ToString().Contains("上传分数后返回来的数据..{\"rpc\":104"));
    }

    [Fact]
    public void Job11_ACoinAndAPropBoxAreTakenAndTheMudWaitsForTheBallToLand()
    {
        Host host = TestGame.Game5(new StringWriter());
        Save(4, 1000);
        StartRace(host);
        host.Execute("frames 30");
        // a coin: the war mode adds getSpeed / 2 to the saved coins at once
        Place("coin", Layer.coin, "Untagged", 3, typeof(Obstem));
        host.Execute("frames 10");
        Assert.Equal(602, UserData._instance.CoinNum);

        // a prop box: the prop is drawn (mud, after this seed) and shown on RunDlg
        PlayerTrigger ball = Player._instance.player;
        GameObject box = Place("prop", Layer.prop, "prop", 0);
        EngineHost.Seed(9);
        host.Execute("frames 1");
        UnityEngine.Object.Destroy(box);
        Assert.Equal(PropType.Niba, ball._prop);
        Assert.True(RunDlg._instance.PropObj.activeSelf);
        Assert.Same(RunDlg._instance.propSprites[(int)PropType.Niba], RunDlg._instance.propImage.sprite);

        // RunDlg's prop button in the air (the lane change's hop) keeps the prop
        host.Execute("key A");
        host.Execute("frames 3");
        Assert.True(ball.jump);
        host.Execute("click PropBtn");
        Assert.Equal(PropType.Niba, ball._prop);
        Assert.True(RunDlg._instance.PropObj.activeSelf);
        // on the ground it lays the mud
        host.Execute("frames 40");
        int laid = UserData._instance.obsList.Count;
        host.Execute("click PropBtn");
        Assert.Equal(PropType.NO, ball._prop);
        Assert.False(RunDlg._instance.PropObj.activeSelf);
        Assert.Equal(laid + 1, UserData._instance.obsList.Count);

        // a collapsing section in range of the ball and the AI balls flashes for one second, then
        // sinks to -10
        GameObject section = new GameObject("section");
        section.SetActive(false);
        section.transform.position = new Vector3(0, 0, Ball.position.z + 30);
        RoadMove collapse = section.AddComponent<RoadMove>();
        collapse.dimianMaterial = new Material((Shader)null) { color = Color.white };
        collapse.isDown = true;
        section.SetActive(true);
        host.Execute("frames 40");
        Assert.Equal(Color.white, collapse.dimianMaterial.color);
        Assert.Equal(0f, section.transform.localPosition.y);
        Until(host, () => section.transform.localPosition.y <= -10f, 100);
    }

    // A save that has passed the tutorial (level 1 unlocked) and holds hearts.
    private static void Passed(double hearts)
    {
        GameData._instance.SetInt("MaxPointID", 1);
        AppData.Instance._xinNum = hearts;
        UserData._instance._xinNum = hearts;
    }

    [Fact]
    public void Job12_ReviveSpendsAHeartAndTheRunGoesOnFromTheSectionEnd()
    {
        Host host = TestGame.Game5(new StringWriter());
        Passed(2);
        PlayLevel(host, 1);
        // the run starts shielded: the first obstacle is passed, the second kills
        GameObject first = Place("obstacle", Layer.obstacle, "Untagged", 10);
        Place("obstacle", Layer.obstacle, "Untagged", 30);
        Until(host, () => Ball.position.z > first.transform.position.z + 2);
        Assert.False(Player._instance.des);
        Assert.False(Player._instance.zhaozi.activeSelf);
        Until(host, () => Player._instance.des);
        float diedAt = Player._instance.transform.position.z;
        Assert.InRange(diedAt, 45, 60);
        Until(host, () => Shown(DlgId.reliveDlg));

        host.Execute("click ReliveBtn");
        Assert.Equal(1, UserData._instance._xinNum);
        Assert.Equal(1, AppData.Instance._xinNum);
        Assert.True(Shown(DlgId.checkpointRunDlg));
        // back at the end of the start section (RoadControl.roadEndPosfList), after the countdown
        Assert.Equal(RoadControl._instance.roadEndPosfList[0].transform.position.z, Player._instance.transform.position.z);
        Assert.True(Player._instance.daojishi.activeSelf);
        Assert.True(Player._instance.des);
        Until(host, () => !Player._instance.des);
        // the revive's shield would pass one obstacle; the lane change passes both
        host.Execute("key D");
        Until(host, () => Shown(DlgId.ResultDlg2));
        Assert.True(Ball.position.z > diedAt);
        Assert.True(Player._instance.player.isFnish);
        Assert.Equal(2, GameData._instance.GetInt("MaxPointID", 0));
    }

    [Fact]
    public void APausedLevelRunStandsStillAndGoesOnAfterTheCountdown()
    {
        Host host = TestGame.Game5(new StringWriter());
        Passed(0);
        PlayLevel(host, 1);
        host.Execute("click PauseBtn");
        float z = Ball.position.z;
        float time = CheckpointRunDlg._instance._fNum;
        host.Execute("frames 100");
        Assert.Equal(z, Ball.position.z);
        Assert.Equal(time, CheckpointRunDlg._instance._fNum);
        Assert.False(CheckpointRunDlg._instance.PauseBtn.activeSelf);

        // the countdown (3 s) first, then the ball, the clock and the pause button are back
        host.Execute("click ContinueBtn");
        host.Execute("frames 100");
        Assert.Equal(z, Ball.position.z);
        Until(host, () => CheckpointRunDlg._instance.PauseBtn.activeSelf);
        host.Execute("frames 10");
        Assert.True(Ball.position.z > z);
        Assert.True(CheckpointRunDlg._instance._fNum > time);
        Until(host, () => Shown(DlgId.ResultDlg2));
        Assert.Equal(2, GameData._instance.GetInt("MaxPointID", 0));

        // left from the pause panel: the home screen, and the next run's ball steers again
        host.Execute("click CloseBtn");
        host.Execute("click ReturnBtn");
        PlayLevel(host, 1);
        host.Execute("click PauseBtn");
        host.Execute("click ReturnBtn");
        Assert.True(Shown(DlgId.MainDlg));
        Assert.False(UIControl._instance.isGame);
        PlayLevel(host, 1);
        host.Execute("key D");
        host.Execute("frames 10");
        Assert.Equal(4, Ball.position.x);

        // with the lane change's own first step (0.46), the middle lane is left both ways too
        PlayerTrigger ball = Player._instance.player;
        ball.ShezhiSlideSpeed = ball.slideSpeed = 0.46f;
        foreach (var (key, x) in new[] { ("A", 0), ("A", -4), ("D", 0), ("D", 4) })
        {
            host.Execute("key " + key);
            host.Execute("frames 25");
            Assert.Equal(x, Ball.position.x);
        }
    }

    // Plays the chosen level to its result with one coin on the lane.
    private static void RunWithACoin(Host host)
    {
        Until(host, () => UIControl._instance.isGame);
        host.Execute("frames 30");
        GameObject coin = Place("coin", Layer.coin, "Untagged", 3, typeof(Obstem));
        Until(host, () => Shown(DlgId.ResultDlg2));
        UnityEngine.Object.Destroy(coin);
        // a time that beat the level's record opened its popup over the result
        if (GameObject.Find("NewRewardTip") != null)
        {
            host.Execute("click CloseBtn");
        }
    }

    [Fact]
    public void Job13_TheResultButtonsCollectTripleAndGoWhereTheySay()
    {
        Host host = TestGame.Game5(new StringWriter());
        Save(4, 0);
        Passed(0);
        host.Execute("open ChoosePointDlg");
        host.Execute("click pointInfos 1");
        RunWithACoin(host);
        Assert.Equal("本局金币获得：2", ResultDlg._instance.GetCoinNumT.text);
        host.Execute("frames 110");
        host.Execute("click GetBtn");
        Assert.Equal(2, UserData._instance.CoinNum);
        Until(host, () => ResultDlg._instance._resultUI2.activeSelf);

        // restart: the level just played, laid again
        host.Execute("click RestartBtn");
        Assert.True(Shown(DlgId.checkpointRunDlg));
        Assert.Equal(1, GameData._instance.GetInt("currentPointID", 0));
        RunWithACoin(host);
        // three times the coins with the ad (SDKTool answers a video at once)
        host.Execute("click DoubleGetBtn");
        Assert.Equal(2 + 6, UserData._instance.CoinNum);
        Assert.Equal(8, AppData.Instance.CoinNum);

        // next: the level unlocked
        host.Execute("click NextBtn");
        Assert.True(Shown(DlgId.checkpointRunDlg));
        Assert.Equal(2, GameData._instance.GetInt("currentPointID", 0));
        RunWithACoin(host);
        Assert.Equal(3, GameData._instance.GetInt("MaxPointID", 0));
        // return: the home screen, the level track laid for the next start
        host.Execute("click ReturnBtn");
        Assert.True(Shown(DlgId.MainDlg));
        Assert.Equal(GameMode.Checkpoint, UIControl._instance.gameMode);
        Assert.False(UIControl._instance.isGame);

        // the last level opens none after it: its result and restart stay on it
        GameData._instance.SetInt("MaxPointID", 20);
        host.Execute("click CheckpointBtn");
        host.Execute("click pointInfos 20");
        RunWithACoin(host);
        host.Execute("frames 110");
        host.Execute("click GetBtn");
        Until(host, () => ResultDlg._instance._resultUI2.activeSelf);
        host.Execute("click RestartBtn");
        Assert.Equal(20, GameData._instance.GetInt("currentPointID", 0));
    }

    [Fact]
    public void TooFewCoinsForTheEntryFeeShowTheCoinTipAndStartNoRace()
    {
        Host host = TestGame.Game5(new StringWriter());
        Save(2, 199);
        host.Execute("open ResultDlg2");
        host.Execute("click MatchBtn");
        host.Execute("click startRankBtn");
        Assert.True(UIControl._instance.coinTip.gameObject.activeSelf);
        Assert.True(Shown(DlgId.readyDlg));
        Assert.Equal(199, UserData._instance.CoinNum);
        host.Execute("click CloseBtn");
        Assert.False(UIControl._instance.coinTip.gameObject.activeSelf);

        Save(2, 200);
        host.Execute("click startRankBtn");
        Assert.True(Shown(DlgId.matchDlg));
        Assert.Equal(0, UserData._instance.CoinNum);
        Assert.Equal(0, AppData.Instance.CoinNum);

        // lost with no coins left: the AI balls' rematch (both invite, after this seed) cannot be
        // accepted for its fee
        Until(host, () => UIControl._instance.isGame);
        EngineHost.Seed(1);
        MatchResultDlg result = Race(host, false);
        host.Execute("click PayFailedBtn");
        Until(host, () => result.acceptBtn.gameObject.activeSelf, 400);
        host.Execute("click AcceptBtn");
        Assert.True(UIControl._instance.coinTip.gameObject.activeSelf);
        Assert.Equal(0, UserData._instance.CoinNum);
        Assert.True(result.gameObject.activeInHierarchy);
    }

    [Fact]
    public void TheTimeLimitCountsDownItsLastFiveSecondsAndEndsTheRun()
    {
        Host host = TestGame.Game5(new StringWriter());
        Passed(0);
        // a level of 5 seconds: the last five show from the start
        UserData._instance.TimeLimits[1] = 5;
        PlayLevel(host, 1);
        LastTimeControl last = UIControl._instance.lastTime.GetComponent<LastTimeControl>();
        Assert.True(last.gameObject.activeSelf);
        Assert.Equal("5", last.lastTime.text);
        // a bubble holds the ball for two seconds, so the time runs out before the finish
        PlaceInUnit(Ball, "qipao", Layer.prop, "qipao", 3);
        Until(host, () => Player._instance.isGetQipao);
        Until(host, () => last.lastTime.text == "1");
        Until(host, () => last.lastTime.text == "时间到");
        Assert.True(Player._instance.des);
        Until(host, () => Shown(DlgId.ResultDlg2));
        Assert.False(last.gameObject.activeSelf);
        Assert.False(Player._instance.player.isFnish);
        Assert.True(Ball.position.z < RoadControl._instance.roadEndPosfList.Last().transform.position.z);
        Assert.Equal(1, GameData._instance.GetInt("MaxPointID", 0));
        Assert.True(ResultDlg._instance.noPassButtons.All(b => b.activeSelf));
    }

    [Fact]
    public void TheTutorialStopsUntilThePlayerDoesWhatItShowsAndRestartsOnDeath()
    {
        Host host = TestGame.Game5(new StringWriter());
        PlayLevel(host, 0);
        CheckpointRunDlg dlg = CheckpointRunDlg._instance;
        Place("leftTeach", Layer.prop, "leftTeach", 3);
        Until(host, () => Time.timeScale == 0);
        Assert.True(dlg.LeftTeach.activeSelf);
        float z = Ball.position.z;
        // only A ends this stop
        host.Execute("key D");
        host.Execute("frames 5");
        Assert.True(dlg.LeftTeach.activeSelf);
        Assert.Equal(z, Ball.position.z);
        host.Execute("key A");
        host.Execute("frames 1");
        Assert.False(dlg.LeftTeach.activeSelf);
        Assert.Equal(1, Time.timeScale);
        host.Execute("frames 30");
        Assert.Equal(-4, Ball.position.x);

        Place("pushTeach", Layer.prop, "pushTeach", 3);
        Until(host, () => Time.timeScale == 0);
        Assert.True(dlg.PushTeach.activeSelf);
        host.Execute("key W");
        host.Execute("frames 1");
        Assert.False(dlg.PushTeach.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // a death in the tutorial offers no revive: the tutorial starts again
        Place("obstacle", Layer.obstacle, "Untagged", 5);
        Place("obstacle", Layer.obstacle, "Untagged", 10);
        Until(host, () => Player._instance.des);
        Until(host, () => Player._instance.daojishi.activeSelf);
        Assert.True(Shown(DlgId.checkpointRunDlg));
        Assert.False(dlg.Tips.activeSelf);
        Until(host, () => UIControl._instance.isGame);
        Assert.True(Ball.position.z < 1);
    }

    [Fact]
    public void ReliveDlgsTimeoutAndSkipEndTheRunWithoutAHeart()
    {
        Host host = TestGame.Game5(new StringWriter());
        Passed(3);
        PlayLevel(host, 1);
        Place("obstacle", Layer.obstacle, "Untagged", 10);
        Place("obstacle", Layer.obstacle, "Untagged", 30);
        Until(host, () => Shown(DlgId.reliveDlg));
        // its countdown counts 60 frames a second, from 8 to below 0
        host.Execute("frames 530");
        Assert.True(Shown(DlgId.reliveDlg));
        Until(host, () => Shown(DlgId.ResultDlg2), 20);
        Assert.Equal(3, UserData._instance._xinNum);
        Assert.False(Player._instance.player.isFnish);
        Assert.Equal(1, GameData._instance.GetInt("MaxPointID", 0));

        // the same level again, to the same obstacles; the skip button shows after two seconds
        host.Execute("click RestartBtn");
        Until(host, () => Shown(DlgId.reliveDlg));
        host.Execute("frames 120");
        host.Execute("click SkipBtn");
        Assert.True(Shown(DlgId.ResultDlg2));
        Assert.Equal(3, UserData._instance._xinNum);
    }

    [Fact]
    public void TheShieldPropAbsorbsOneHitAndAWarDeathRestartsFromTheSectionEnd()
    {
        Host host = TestGame.Game5(new StringWriter());
        Save(2, 1000);
        StartRace(host);
        host.Execute("frames 30");
        PlayerTrigger ball = Player._instance.player;
        // the race's start shield is used up by the first obstacle
        GameObject first = Place("obstacle", Layer.obstacle, "Untagged", 3);
        Until(host, () => Ball.position.z > first.transform.position.z + 2);
        Assert.False(Player._instance.zhaozi.activeSelf);

        GameObject box = Place("prop", Layer.prop, "prop", 0);
        EngineHost.Seed(2);
        host.Execute("frames 1");
        UnityEngine.Object.Destroy(box);
        Assert.Equal(PropType.Huzhao, ball._prop);
        host.Execute("click PropBtn");
        host.Execute("frames 1");
        Assert.True(Player._instance.zhaozi.activeSelf);
        GameObject second = Place("obstacle", Layer.obstacle, "Untagged", 3);
        Until(host, () => Ball.position.z > second.transform.position.z + 2);
        Assert.False(Player._instance.des);
        Assert.False(Player._instance.zhaozi.activeSelf);

        Place("obstacle", Layer.obstacle, "Untagged", 3);
        Until(host, () => Player._instance.des);
        // no dialog in a race: back at the last section end, after the countdown
        Until(host, () => Player._instance.daojishi.activeSelf);
        Assert.True(Shown(DlgId.runDlg));
        Assert.Equal(RoadControl._instance.roadEndPosfList[0].transform.position.z, Player._instance.transform.position.z);
        Until(host, () => !Player._instance.des);
    }

    [Fact]
    public void FifteenBatteriesLaunchTheUFOWhichFliesFastAndShielded()
    {
        Host host = TestGame.Game5(new StringWriter());
        Passed(0);
        PlayLevel(host, 1);
        for (int i = 0; i < 15; i++)
        {
            Place("dianchi", Layer.prop, "dianchi", 2 + 1.5f * i, typeof(Obstem));
        }
        Until(host, () => Player._instance.player.dianchiNum == 14);
        Assert.Equal("14/15", CheckpointRunDlg._instance.dianchiNumT.text);
        Until(host, () => Player._instance.isUse);
        Assert.Equal(0, Player._instance.player.dianchiNum);
        Assert.Equal("0/15", CheckpointRunDlg._instance.dianchiNumT.text);
        host.Execute("frames 20");
        Assert.Equal(72, Player._instance.moveSpeed);
        Assert.True(Player._instance.transform.position.y > 5);
        Assert.True(Player._instance.zhaozi.activeSelf);
        Assert.Equal("5", CheckpointRunDlg._instance.daojishiText.text);
    }

    [Fact]
    public void MudSpringboardsAndSpeedStripsChangeTheBallsSpeedAndHeight()
    {
        Host host = TestGame.Game5(new StringWriter());
        Passed(0);
        PlayLevel(host, 1);
        host.Execute("frames 10");
        Assert.Equal(24, Player._instance.moveSpeed);
        PlayerTrigger ball = Player._instance.player;
        // mud: half the speed for a second
        PlaceInUnit(Ball, "niba", Layer.niba, "Untagged", 2);
        Until(host, () => Player._instance.isSpeedDown);
        host.Execute("frames 1");
        Assert.Equal(12, Player._instance.moveSpeed);
        Assert.True(ball.Niba_qiu.activeSelf);
        Until(host, () => !Player._instance.isSpeedDown);
        Assert.Equal(24, Player._instance.moveSpeed);

        // a springboard: the ball goes up and lands again
        Place("tiaoban", Layer.autojump, "Untagged", 2, typeof(Animator));
        Until(host, () => ball.isTiaobanJump);
        host.Execute("frames 1");
        Assert.True(ball.transform.localPosition.y > 0);
        Until(host, () => !ball.isTiaobanJump && !ball.isTiaobanDown);
        Assert.Equal(0, ball.transform.localPosition.y);

        // a speed strip: three times the speed
        Place("jiasudai", Layer.jiasudai, "Untagged", 2);
        Until(host, () => Player._instance.moveSpeed == 72, 30);
        Assert.False(Player._instance.des);

        // a big springboard: the track and the sky fade to the scene's palette colour, and the
        // fade ends there
        MaterialControl colours = MaterialControl._instance;
        colours.colorList[0] = new Color(0.5f, 0.3f, 0.71f, 1f);
        colours.emissionList[0] = new Color(0.25f, 0.1f, 0.33f, 1f);
        colours.sceneColorList[0] = new Color(0.9f, 0.45f, 0.2f, 1f);
        Place("dajump", Layer.dajumpUp, "Untagged", 2);
        Until(host, () => colours.isChangeColor, 30);
        Until(host, () => !colours.isChangeColor, 200);
        Assert.True(colours.roadMaterial.color == colours.colorList[0]);
        Assert.True(colours.mainCamera.backgroundColor == colours.sceneColorList[0]);
    }

    [Fact]
    public void EggsOfTheBallsColourAreKeptAndLaidAndOthersKill()
    {
        Host host = TestGame.Game5(new StringWriter());
        Save(2, 1000);
        StartRace(host);
        host.Execute("frames 30");
        PlayerTrigger ball = Player._instance.player;
        Place("egg", Player._instance.ballType, "Untagged", 3, typeof(Obstem));
        Until(host, () => ball.EggNum == 1);
        Assert.False(RunDlg._instance.maskImage.activeSelf);
        Assert.Same(RunDlg._instance.NumSprites[1], RunDlg._instance.EggsNum.sprite);
        // RunDlg's egg button lays it behind the ball
        int laid = UserData._instance.obsList.Count;
        host.Execute("click EggsBtn");
        Assert.Equal(0, ball.EggNum);
        Assert.True(RunDlg._instance.maskImage.activeSelf);
        Assert.Equal(laid + 1, UserData._instance.obsList.Count);
        Assert.True(UserData._instance.obsList.Last().transform.position.z < Ball.position.z);

        // an egg of another colour: the start shield takes the first, the second kills
        Place("egg", Layer.greenBall, "Untagged", 3, typeof(Obstem));
        Place("egg", Layer.greenBall, "Untagged", 6, typeof(Obstem));
        Until(host, () => Player._instance.des);
        Assert.True(Ball.position.z > 5);
        Assert.True(ball.ballBoom.activeSelf);
        Assert.True(RunDlg._instance.toEndDistance.gameObject.activeSelf);
        // the ball comes back at the last section end after the countdown and runs on
        Until(host, () => Player._instance.daojishi.activeSelf, 100);
        Assert.True(ball.gameObject.activeInHierarchy);
        Assert.Equal(RoadControl._instance.roadEndPosfList[0].transform.position.z, Player._instance.transform.position.z);
        Until(host, () => !Player._instance.des, 300);
    }

    [Fact]
    public void TheAIBallsUseTheirPropsAndSteerAroundWhatBlocksTheirLane()
    {
        Host host = TestGame.Game5(new StringWriter());
        Save(2, 1000);
        StartRace(host);
        AIPlayer ai = UIControl._instance.AIPlayers[0];
        AIPlayerTrigger aiBall = ai.AIplayer;
        Assert.Equal(-4, aiBall.transform.position.x);

        // a prop box in its lane (the left one) at the start: the prop drawn (mud, after this
        // seed) is used at once
        GameObject box = Place(aiBall.transform, "prop", Layer.prop, "prop", 0);
        int laid = UserData._instance.obsList.Count;
        EngineHost.Seed(9);
        host.Execute("frames 1");
        UnityEngine.Object.Destroy(box);
        Assert.Equal(PropType.NO, aiBall._AIprop);
        Assert.Equal(laid + 1, UserData._instance.obsList.Count);
        Assert.Equal(_propType.AI, UserData._instance.obsList.Last()._prop);

        // an obstacle ahead in its lane: it is seen and the ball changes lane
        Until(host, () => !aiBall.jump && !aiBall.down && !aiBall.slideLeft && !aiBall.slideRight, 100);
        GameObject block = Place(aiBall.transform, "obstacle", Layer.obstacle, "Untagged", 14);
        Until(host, () => ai.TriggerList.Contains(block.transform), 30);
        Until(host, () => aiBall.transform.position.z > block.transform.position.z + 1, 200);
        Assert.NotEqual(block.transform.position.x, aiBall.transform.position.x);
        Assert.False(ai.des);

        // mud: half its speed
        Until(host, () => !aiBall.jump && !aiBall.down, 60);
        float speed = ai.moveSpeed;
        PlaceInUnit(aiBall.transform, "niba", Layer.niba, "Untagged", 2);
        Until(host, () => ai.isSpeedDown, 30);
        host.Execute("frames 1");
        Assert.True(aiBall.AINiba_qiu.activeSelf);
        Assert.Equal(speed / 2, ai.moveSpeed);
    }

    [Fact]
    public void TheMatchResultButtonsTakeTheAdInsteadOfThePenaltyDoubleWithItRestartAndReturn()
    {
        Host host = TestGame.Game5(new StringWriter());
        Save(2, 1000);
        StartRace(host);
        MatchResultDlg result = Race(host, false);
        Assert.NotEqual(1, result.MyRankNum);
        // the ad (SDKTool answers a video at once) instead of the penalty: no coins taken
        host.Execute("click WatchFailedBtn");
        Assert.Equal(800, UserData._instance.CoinNum);
        Assert.False(result.ResultUI.activeSelf);

        // restart: the fee, a new match, a new race timed from its own start
        host.Execute("click RestartBtn");
        Assert.Equal(600, UserData._instance.CoinNum);
        Assert.True(Shown(DlgId.matchDlg));
        Until(host, () => UIControl._instance.isGame);
        result = Race(host, true);
        Assert.Equal(1, result.MyRankNum);
        // the ad: twice the first place's coins
        host.Execute("click WatchSuccessBtn");
        Assert.Equal(600 + 600, UserData._instance.CoinNum);

        // return: the home screen without the AI balls
        host.Execute("click ReturnBtn");
        Assert.True(Shown(DlgId.MainDlg));
        Assert.All(UIControl._instance.AIPlayers, ai => Assert.False(ai.gameObject.activeSelf));
        Assert.False(UIControl._instance.isGame);
    }
}
