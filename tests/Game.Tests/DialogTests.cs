/*
 * Each test starts a fresh game with TestGame.Game5, drives it through Host.Execute commands
 * ("open", "click", "frames") as a player would, and then checks the singletons the dialogs and
 * controllers share. The level tests use the track RoadControl builds and the word RunIngDlg2
 * assembles, while the race test steps frames until the run dialog comes up.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The dialogs, RoadControl and WordAnimPool (issue 5): the level track laid for the chosen level
/// and taken down, a word spelled letter by letter, the race's end leading to its result.
/// </summary>
public class DialogTests
{
    [Fact]
    public void ChoosingALevelLaysItsTrackFromRoadConfigAndDesObjAllTakesItDown()
    {
        Host host = TestGame.Game5(new StringWriter());
        GameData._instance.SetInt("MaxPointID", 1);
        RoadInfo level1 = ConfigList._instance.RoadConfig.GetInfo(1);
        // With Road1 set to 3, the expected track is one start piece, three Road1 pieces and one
        // end piece, which gives the five names and five end positions checked below.
        level1.Road1 = 3;

        host.Execute("open ChoosePointDlg");
        host.Execute("click pointInfos 1");

        Assert.Equal(DlgId.checkpointRunDlg, UIControl._instance.GetDlgId());
        Assert.True(CheckpointRunDlg._instance.gameObject.activeSelf);
        List<GameObject> track = RoadControl._instance.roadList;
        // Only the part of each piece's name before '(' is compared, so a name with no '(' would
        // make Substring throw.
        Assert.Equal(new[] { "RoadStart01", "Road1", "Road1", "Road1", "RoadEnd01" }, track.Select(r => r.name.Substring(0, r.name.IndexOf('('))));
        Assert.All(track, r => Assert.True(r.activeSelf));
        Assert.Equal(5, RoadControl._instance.roadEndPosfList.Count);

        RoadControl._instance.DesObjAll();
        Assert.All(track, r => Assert.False(r.activeSelf));
        Assert.Empty(RoadControl._instance.roadList);
    }

    [Fact]
    public void LettersInTheWordsOrderSpellItAndPassTheLevel()
    {
        Host host = TestGame.Game5(new StringWriter());
        host.Execute("click WordGameBtn");
        host.Execute("click pointInfos 0");
        Assert.Equal(DlgId.RunIngDlg2, UIControl._instance.GetDlgId());
        RunIngDlg2 run = RunIngDlg2._instance;

        // Sending B before A leaves allWord at "A" after a frame, so the early B is not kept and
        // the speed flag stays off.
        run.AddWords("B");
        run.AddWords("A");
        host.Execute("frames 1");
        Assert.Equal("A", run.allWord);
        Assert.False(PlayerControl._instance.checkpoinDelSpeed);
        run.AddWords("B");
        host.Execute("frames 1");

        // The second B completes "AB", which sets checkpoinDelSpeed and records WordGameMaxID as
        // 1.
        Assert.Equal("AB", run.allWord);
        Assert.True(PlayerControl._instance.checkpoinDelSpeed);
        Assert.Equal(1, GameData._instance.GetInt("WordGameMaxID", 0));
        Assert.Equal(new[] { "A", "B" }, WordAnimPool._instance.wordAnimList.Where(a => a.gameObject.activeSelf).Select(a => a.GetComponentInChildren<Text>().text));
    }

    [Fact]
    public void TheRacesEndLeadsToTheMatchResult()
    {
        Host host = TestGame.Game5(new StringWriter());
        host.Execute("click WarModeBtn");
        host.Execute("click startRankBtn");
        // Frames are stepped one at a time, up to 600, and the loop stops as soon as runDlg is the
        // current dialog.
        for (int i = 0; i < 600 && UIControl._instance.GetDlgId() != DlgId.runDlg; i++)
        {
            host.Execute("frames 1");
        }
        MatchResultDlg result = RunDlg._instance.matchResultDlg;
        Assert.False(result.gameObject.activeInHierarchy);

        // the end-of-race clip has played
        RunDlg._instance.Refresh();

        Assert.True(result.gameObject.activeInHierarchy);
        Assert.False(RunDlg._instance.resultUI.gameObject.activeSelf);
        // The player's entry is a fixed label, a newline, then the saved PlayerID, and it may sit
        // in any of the three places.
        string me = "(我自己)\n" + GameData._instance.GetString("PlayerID", "");
        Assert.Contains(me, new[] { result.First_ID.text, result.Second_ID.text, result.Third_ID.text });
    }
}
