/*
 * Drives the Game5 scene through a Host's text commands and checks saved data across a restart,
 * the home carousel, music and effects, and the back key. Each test starts the scene with
 * TestGame.Game5. Passing the same data folder to a second call acts as a restart that reads what
 * the first start saved. The scene's state is read through its static instances, so each assertion
 * comes after the frames that let the scene update.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs of the Game5 scene (issue 7): saved data through a restart of the host (JOBS.md 2), the
/// ball carousel (4), sound (25) and exit (26).
/// </summary>
public class SceneJobsTests
{
    /// <summary>
    /// Looks the carousel up under MainDlg's current instance on every call, so after a restart it
    /// finds the new scene's carousel and not an old one.
    /// </summary>
    private static ScrollHelper HomeCarousel()
    {
        return MainDlg._instance.GetComponentInChildren<ScrollHelper>();
    }

    [Fact]
    public void Job02_TheChosenBallAndTheMergeParksSurviveARestartOfTheHost()
    {
        string folder = TestGame.NewFolder();
        // This first start only creates the save in the folder and its Host is dropped; the values
        // below are written into that save before the scene is started again.
        TestGame.Game5(new StringWriter(), folder);
        AppData.Instance.curTank = 3;
        AppData.Instance.ballLv[4] = 2;
        // SaveData writes the chosen ball and the level-2 ball in park 4 to the folder, which the
        // next Game5 call with the same folder reads back.
        AppData.Instance.SaveData();

        Host host = TestGame.Game5(new StringWriter(), folder);
        host.Execute("frames 20");

        // The saved curTank of 3 shows as carousel index 2, so the carousel index is one less than
        // curTank.
        Assert.Equal(2, HomeCarousel().nowindex);
        host.Execute("open MergeDlg");
        host.Execute("frames 1");
        // Exactly one merge ball is placed, the saved level 2 ball, and its Park parent has index
        // 4, the slot it was saved in.
        Assert.Equal(new[] { 2 }, MergeDlg._instance.drags.Select(d => d.id));
        Assert.Equal(4, MergeDlg._instance.drags[0].GetComponentInParent<Park>().index);
    }

    [Fact]
    public void Job04_TheCarouselKeepsTheChosenBallAndHidesTheBallsNotYetMade()
    {
        Host host = TestGame.Game5(new StringWriter());
        host.Execute("frames 20");
        // Set after the first frames, so balls above level 3 count as not yet made when the swipes
        // below are judged.
        AppData.Instance.MaxBallLv = 3;

        // a ball is a page 300 wide; the carousel snaps to the page nearest the finger's lift,
        // pushed a little on in the swipe's direction
        host.Execute("drag Scroll -400 0");
        host.Execute("frames 60");
        // The -400 swipe from the start lands on index 2, which chooses curTank 3, one more than
        // the index, and shows that ball's name.
        Assert.Equal(2, HomeCarousel().nowindex);
        Assert.Equal(3, AppData.Instance.curTank);
        Assert.Equal("球球3", MainDlg._instance.skinName.text);

        // A -650 swipe from index 2 lands on index 5, above MaxBallLv 3, so curTank keeps 3 and
        // the name is hidden as question marks.
        host.Execute("drag Scroll -650 0");
        Assert.Equal(5, HomeCarousel().nowindex);
        Assert.Equal(3, AppData.Instance.curTank);
        Assert.Equal("???", MainDlg._instance.skinName.text);
    }

    [Fact]
    public void Job25_MusicAndEffectsPlayUnlessTheSettingsTurnThemOff()
    {
        string folder = TestGame.NewFolder();
        Host host = TestGame.Game5(new StringWriter(), folder);
        AudioSource music = AudioManager._instance.GetComponent<AudioSource>();
        // With a fresh save the background source holds the Main clip and is already playing right
        // after start.
        Assert.Equal("Main", music.clip.name);
        Assert.True(music.isPlaying);
        AudioManager._instance.PlayAudioEffect("coin");
        Assert.Contains(Effects(), s => s.clip.name == "coin" && s.isPlaying);

        // Saving 1 under Music and Sound turns them off, but only the next start in the same
        // folder reads these values.
        GameData._instance.SetInt("Music", 1);
        GameData._instance.SetInt("Sound", 1);
        host = TestGame.Game5(new StringWriter(), folder);
        Assert.False(AudioManager._instance.GetComponent<AudioSource>().isPlaying);
        AudioManager._instance.PlayAudioEffect("jump");
        // Pooled items may have no clip assigned, so the clip is checked for null before its name
        // is read.
        Assert.DoesNotContain(Effects(), s => s.clip != null && s.clip.name == "jump");
    }

    // The sources of the effects AudioManagerPool has handed out.
    private static AudioSource[] Effects()
    {
        // The pool object does not exist until an effect has been handed out, so a missing pool
        // counts as no effects.
        GameObject pool = GameObject.Find("Pool_Shooting");
        return pool == null ? new AudioSource[0] : pool.transform.Cast<Transform>().Select(t => t.GetComponent<AudioItem>())
            .Where(i => i != null && i.gameObject.activeSelf).Select(i => i.audioSource).ToArray();
    }

    [Fact]
    public void Job26_TheBackKeyAsksToExitExceptDuringARun()
    {
        Host host = TestGame.Game5(new StringWriter());
        GameObject exitTip = UIControl._instance.exitTip.gameObject;

        // Choosing a point starts a run, and a back press during the run leaves the exit tip
        // hidden.
        host.Execute("open ChoosePointDlg");
        host.Execute("click pointInfos 0");
        host.Execute("back");
        Assert.False(exitTip.activeSelf);

        // Back on the home dialog, the same back command does show the exit tip.
        host.Execute("open MainDlg");
        host.Execute("back");
        Assert.True(exitTip.activeSelf);
    }
}
