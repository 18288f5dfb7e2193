/*
 * These tests check that the game opens on MainDlg and that UIControl keeps exactly one dialog
 * active. They also check that the balances CollectCoin credits are read back when a new game
 * starts in the same folder.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// UIControl and AppData (issue 4): the home screen at start, one dialog at a time, and the
/// balances CollectCoin credits (JOBS.md 17's core), kept through a restart.
/// </summary>
public class HubTests
{
    /// <summary>
    /// Returns the names of the active dialogs in dlgList order, so an array with one name means
    /// only that dialog is showing.
    /// </summary>
    private static string[] OpenDialogs()
    {
        return UIControl._instance.dlgList.Where(d => d.activeSelf).Select(d => d.name).ToArray();
    }

    [Fact]
    public void TheGameStartsOnTheHomeScreenAndShowDlgShowsOneDialog()
    {
        Host host = TestGame.Game5(new StringWriter());
        Assert.Equal(DlgId.MainDlg, UIControl._instance.GetDlgId());
        Assert.Equal(new[] { "MainDlg" }, OpenDialogs());

        host.Execute("open MergeDlg");
        Assert.Equal(DlgId.MergeDlg, UIControl._instance.GetDlgId());
        Assert.Equal(new[] { "MergeDlg" }, OpenDialogs());
    }

    [Fact]
    public void CollectCoinCreditsEachKindAndTheCreditSurvivesARestart()
    {
        // Both games use this one folder, so the second start reads back what the first one saved.
        string folder = TestGame.NewFolder();
        TestGame.Game5(new StringWriter(), folder);
        UIControl ui = UIControl._instance;
        // The last argument picks the balance: with none the 500 goes to coins, while 1, 2 and 3
        // go to diamonds, _xinNum and R_propNum, as the asserts show.
        ui.CollectCoin(ui.transform, ui.coinEnd, 3, 500);
        ui.CollectCoin(ui.transform, ui.diamondEnd, 3, 20, 1);
        ui.CollectCoin(ui.transform, ui.xinEnd, 3, 2, 2);
        ui.CollectCoin(ui.transform, ui.r_propEnd, 3, 1, 3);
        Assert.Equal(new double[] { 500, 20, 2 }, new[] { UserData._instance.CoinNum, UserData._instance.DiamondNum, UserData._instance._xinNum });
        Assert.Equal(1, AppData.Instance.R_propNum);

        // Starting a second game in the same folder is the restart.
        TestGame.Game5(new StringWriter(), folder);

        Assert.Equal(new double[] { 500, 20, 2 }, new[] { UserData._instance.CoinNum, UserData._instance.DiamondNum, UserData._instance._xinNum });
        Assert.Equal(1, AppData.Instance.R_propNum);
    }
}
