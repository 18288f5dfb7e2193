/*
 * Plays the server jobs: first-start login and the recommended games, the settings requests,
 * redeem codes, rankings, the recommended banner, and a start with no reachable server. Replies
 * arrive asynchronously, so tests poll with Until, which runs one frame and sleeps briefly until a
 * condition holds or 10 s of wall time pass. The shared HttpClient posts straight to
 * TestGame.ServerUrl as other players' games. NameServer is a local HttpListener started once, and
 * each step changes its nickname reply through the static nameReply. Everything else is reached
 * only through Host commands and the scene's static instances.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs that talk to the game's server (JOBS.md 3, 20, 22, 23, 24), played through the host's
/// scene against the server stand-in, and the game without its server.
/// </summary>
public class ServerJobsTests
{
    // Other players' games, posting to the same server.
    private static readonly HttpClient others = new HttpClient(new HttpClientHandler { UseCookies = false });

    // Runs frames until done, giving the server's replies the time they take.
    private static void Until(Host host, Func<bool> done)
    {
        // Wall time is measured rather than frames, because the replies come from a real HTTP
        // server whose delay does not depend on game frames.
        Stopwatch watch = Stopwatch.StartNew();
        while (!done() && watch.ElapsedMilliseconds < 10000)
        {
            host.Execute("frames 1");
            // The short sleep lets the reply threads run between frames.
            Thread.Sleep(2);
        }
        // The check is repeated after the loop so a timeout fails with this message, and a
        // condition met on the last pass still passes.
        Assert.True(done(), "no reply within 10 s");
    }

    // The size of a downloaded image (the engine keeps it from the PNG header); a failed
    // download gives 1.
    private static int Width(Texture texture)
    {
        // Reads Texture2D's non-public width field by reflection; a null texture gives 0, so a
        // test waiting for a given width keeps polling until the image has loaded.
        return texture == null ? 0 : (int)typeof(Texture2D).GetField("width", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(texture);
    }

    private static void Post(string json)
    {
        // Blocks on the post, and EnsureSuccessStatusCode throws on a non-success status, so a
        // failed setup post fails the test at once.
        others.PostAsync(TestGame.ServerUrl, new StringContent(json)).Result.EnsureSuccessStatusCode();
    }

    // A server that answers the nickname change (rpc 107) with nameReply and fails every other call.
    private static string nameReply;
    /// <summary>
    /// The listener is built on first use and then shared by every test that asks for it. A free
    /// port is found by binding a probe socket to port 0, reading the port and releasing it.
    /// </summary>
    private static readonly Lazy<string> NameServer = new Lazy<string>(() =>
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        // The probe is stopped so that HttpListener can bind the same port.
        probe.Stop();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(() =>
        {
            // Serves one request at a time for as long as the process runs.
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                // The nickname call is recognised by searching the raw body text for "rpc":107,
                // not by parsing the JSON.
                bool name = new StreamReader(context.Request.InputStream).ReadToEnd().Contains("\"rpc\":107");
                context.Response.StatusCode = name ? 200 : 404;
                // nameReply is read when each request arrives, so changing it between clicks
                // changes only the replies that follow.
                byte[] body = Encoding.UTF8.GetBytes(name ? nameReply : "");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        });
        return url;
    });

    [Fact]
    public void Job03_FirstStartSavesTheIdentityLogsInAndListsTheRecommendedGames()
    {
        string folder = TestGame.NewFolder();
        Host host = TestGame.Game5(new StringWriter(), folder);
        // The login is taken as finished once the saved EndlessIndex_ is 10000 and the recommended
        // list has entries.
        Until(host, () => GameData._instance.GetInt("EndlessIndex_", 0) == 10000 && Net._Instance.tJGame.Count > 0);

        string name = GameData._instance.GetString("PlayerID", "");
        int avatar = GameData._instance.GetInt("TouxiangID", -1);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, GameData._instance.GetString("deviceID", ""));
        Assert.InRange(avatar, 0, UserData._instance._touxiangSprites.Count - 1);
        // A first start with no save makes a name of User_ followed by six uppercase hex digits.
        Assert.Matches("^User_[0-9A-F]{6}$", name);
        Assert.Equal(name, UIControl._instance.MyName.text);
        // The recommended games keep the order the server sent them in.
        Assert.Equal(new[] { "https://games.example/rec-1", "https://games.example/rec-2" }, Net._Instance.tJGame.Select(g => g.gemeURL));
        // The image path from the reply is joined onto the server URL.
        Assert.Equal(TestGame.ServerUrl + "images/rec-1.png", Net._Instance.tJGame[0].smallimages);

        // A reinstall keeps the device but not the saved data: the login reply brings back the
        // nickname and avatar the server has for the device.
        File.Delete(Path.Combine(folder, "PlayerPrefs.json"));
        // Same folder but no prefs file: the device ID is unchanged, so the login can restore the
        // identity.
        host = TestGame.Game5(new StringWriter(), folder);
        // The name can only come back through the login reply, so this waits for it rather than
        // reading it at once.
        Until(host, () => GameData._instance.GetString("PlayerID", "") == name);
        Assert.Equal(avatar, GameData._instance.GetInt("TouxiangID", -1));
        Assert.Equal(name, UIControl._instance.MyName.text);
    }

    [Fact]
    public void Job20_SettingsSendTheNicknameAvatarAndFeedback()
    {
        StringWriter log = new StringWriter();
        Host host = TestGame.Game5(log);
        Until(host, () => GameData._instance.GetInt("EndlessIndex_", 0) == 10000);
        host.Execute("open SetDlg");
        SetDlg set = GameObject.Find("SetDlg").GetComponent<SetDlg>();

        // A type command with no text empties the field; the empty name is rejected without a
        // request, so no wait is needed.
        host.Execute("type InputField");
        host.Execute("click UploadNameBtn");
        Assert.Equal("昵称不能为空!", set.tipMsg.text);
        host.Execute("type InputField 小球");
        host.Execute("click UploadNameBtn");
        // The success tip appears only after the server's reply, hence the polling.
        Until(host, () => set.tipMsg.text == "修改成功！");
        Assert.Equal("小球", GameData._instance.GetString("PlayerID", ""));
        Assert.Equal("小球", UIControl._instance.MyName.text);

        host.Execute("click Touxiang 2");
        // The avatar change is confirmed only in the log, so the test waits for that line.
        Until(host, () => log.ToString().Contains("头像修改成功..."));

        host.Execute("type proposalInput");
        host.Execute("click UploadProposalBtn");
        Assert.Equal("输入不能为空!", set.tipMsg.text);
        host.Execute("type proposalInput 再多几关");
        host.Execute("click UploadProposalBtn");
        Until(host, () => set.tipMsg.text == "反馈成功！");

        // the popup's Sure button closes it and the name is still saved and shown
        host.Execute("open SetTip");
        SetTip tip = UIControl._instance.setTip;
        host.Execute("type InputField 大球");
        // Sure hides the popup straight away, while the saved name changes only when the reply
        // arrives.
        host.Execute("click SureBtn");
        Assert.False(tip.gameObject.activeSelf);
        Until(host, () => GameData._instance.GetString("PlayerID", "") == "大球");
        Assert.Equal("大球", UIControl._instance.MyName.text);
    }

    [Fact]
    public void Job20_TheNameIsSavedOnlyWhenTheServerSaysSoWhateverKeysItsReplyHas()
    {
        // a success without an error key
        nameReply = "{\"msgs\":{\"result\":1}}";
        // No folder is given, and the third argument points the game at the local name server
        // instead of TestGame.ServerUrl.
        Host host = TestGame.Game5(new StringWriter(), null, NameServer.Value);
        host.Execute("open SetDlg");
        SetDlg set = GameObject.Find("SetDlg").GetComponent<SetDlg>();
        host.Execute("type InputField 小球");
        host.Execute("click UploadNameBtn");
        Until(host, () => set.tipMsg.text == "修改成功！");
        Assert.Equal("小球", GameData._instance.GetString("PlayerID", ""));

        // the popup: a refusal with its error, one with no error, and an error alone
        host.Execute("open MainDlg");
        host.Execute("open SetTip");
        SetTip tip = UIControl._instance.setTip;
        // Result 0 with an error: the popup shows the error text and the saved name stays the
        // earlier one.
        nameReply = "{\"msgs\":{\"result\":0,\"error\":\"设备未登录\"}}";
        host.Execute("type InputField 大球");
        host.Execute("click UploadNameBtn");
        Until(host, () => tip.Tip.activeSelf);
        Assert.Equal("设备未登录", tip.tipMsg.text);
        Assert.Equal("小球", GameData._instance.GetString("PlayerID", ""));
        host.Execute("click CloseTipBtn");
        // Result 0 with no error key: a tip still shows and the name is kept.
        nameReply = "{\"msgs\":{\"result\":0}}";
        host.Execute("click UploadNameBtn");
        Until(host, () => tip.Tip.activeSelf);
        Assert.Equal("小球", GameData._instance.GetString("PlayerID", ""));
        host.Execute("click CloseTipBtn");
        // An error with no result key is also a refusal; its text is shown and the main screen
        // keeps the first name.
        nameReply = "{\"msgs\":{\"error\":\"昵称已存在\"}}";
        host.Execute("click UploadNameBtn");
        Until(host, () => tip.Tip.activeSelf);
        Assert.Equal("昵称已存在", tip.tipMsg.text);
        Assert.Equal("小球", UIControl._instance.MyName.text);
    }

    [Fact]
    public void Job22_RedeemCodeShowsItsGoodsOnceAndTipsOtherwise()
    {
        Host host = TestGame.Game5(new StringWriter());
        Until(host, () => GameData._instance.GetInt("EndlessIndex_", 0) == 10000);
        host.Execute("open NoticeTip");
        NoticeTip notice = NoticeTip._instance;

        // This code is granted once and shows a popup for 500 coins, with the coin icon and an
        // addNum of 500.
        host.Execute("type inputField COIN500");
        host.Execute("click OKBtn");
        Until(host, () => OpenBoxTip._instance != null && OpenBoxTip._instance.gameObject.activeSelf);
        Assert.Equal("金币x500", OpenBoxTip._instance.RewardT.text);
        Assert.True(OpenBoxTip._instance.Coin.activeSelf);
        Assert.Equal(500, OpenBoxTip._instance.addNum);

        // Sending the same code again brings the already-redeemed tip.
        host.Execute("click OKBtn");
        Until(host, () => notice.text2.text == "兑换码已经兑换过了");
        host.Execute("type inputField NO-SUCH-CODE");
        host.Execute("click OKBtn");
        Until(host, () => notice.text2.text == "无效的兑换码");
        // An empty code is caught before any request, so the tip is set at once.
        host.Execute("type inputField");
        host.Execute("click OKBtn");
        Assert.Equal("请输入兑换码!", notice.text2.text);
        Assert.True(notice.tip.activeSelf);
    }

    [Fact]
    public void Job23_RankingsShowTheTopThreeAndMyRankFromTheTimesSent()
    {
        // Three other players' games log in and send their times of level 7.
        string[] names = { "小明", "小红", "小刚" };
        // Lower times rank higher, so 2 leads and 12 is last of these three.
        int[] scores = { 12, 9, 2 };
        for (int i = 0; i < 3; i++)
        {
            string device = Guid.NewGuid().ToString("N");
            // rpc 100 logs a device in with an avatar and nickname, and rpc 104 sends a score
            // whose type of 7 is the level board read later.
            Post("{\"data\":{\"rpc\":100,\"deviceID\":\"" + device + "\",\"avatarID\":" + i + ",\"nickName\":\"" + names[i] + "\",\"type\":0}}");
            Post("{\"data\":{\"rpc\":104,\"deviceID\":\"" + device + "\",\"level\":-1,\"startsNum\":-1,\"score\":" + scores[i] + ",\"type\":7}}");
        }
        Host host = TestGame.Game5(new StringWriter());
        Until(host, () => GameData._instance.GetInt("EndlessIndex_", 0) == 10000);
        // a save that has reached level 7 plays it to its end: the time is the level's record,
        // sent to its board
        GameData._instance.SetInt("MaxPointID", 7);
        // Both IDs are set to 7, so the checkpoint click plays level 7.
        GameData._instance.SetInt("currentPointID", 7);
        host.Execute("click CheckpointBtn");
        host.Execute("click pointInfos 7");
        // A bounded wait of up to 2000 frames for the result dialog; the Until below does the
        // checking.
        for (int i = 0; i < 2000 && !ResultDlg._instance; i++)
        {
            host.Execute("frames 1");
        }
        // The test treats EndlessIndex_ leaving 10000 as the sign that the run's result has been
        // saved.
        Until(host, () => GameData._instance.GetInt("EndlessIndex_", 0) != 10000);
        // The float record is truncated to whole units to match the board's "M" text.
        int time = (int)GameData._instance.GetFloat("point_7", 10000);

        // the rankings open on the next level; the level bar (660 long, a level each 33) dragged
        // back into level 7's stretch asks for its board, the shortest time first
        host.Execute("open RankingsDlg");
        RankingsDlg rankings = GameObject.Find("RankingsDlg").GetComponent<RankingsDlg>();
        // A 660-long bar with a level every 33 holds 20 levels, and a -20 drag from the next level
        // falls back into level 7's stretch.
        host.Execute("drag Scrollbar -20 0");
        Assert.Equal("第7关", GameObject.Find("pointShow").GetComponent<UnityEngine.UI.Text>().text);
        // Sorted ascending, the times 2, ours, 9 and 12 put this player second, which holds as
        // long as the run's time lies between 2 and 9.
        Until(host, () => rankings.MyRank.text == "2");
        Assert.Equal(new[] { "小刚", GameData._instance.GetString("PlayerID", ""), "小红" }, new[] { rankings.FirstName.text, rankings.SecondName.text, rankings.ThirdName.text });
        Assert.Equal(new[] { "2M", time + "M", "9M" }, new[] { rankings.FirstScore.text, rankings.SecondScore.text, rankings.ThirdScore.text });
        Assert.Equal(GameData._instance.GetString("PlayerID", ""), rankings.MyName.text);
        // Browsing the rankings leaves the saved current level at 7.
        Assert.Equal(7, GameData._instance.GetInt("currentPointID", 0));
    }

    [Fact]
    public void Job24_RecommendedGamesAreShownRotatedAndOpened()
    {
        StringWriter log = new StringWriter();
        Host host = TestGame.Game5(log);
        // Waits until both recommended games have arrived.
        Until(host, () => Net._Instance.tJGame.Count == 2);
        // Back on the home screen, the banner shows the games the server recommended.
        host.Execute("open ChoosePointDlg");
        host.Execute("open MainDlg");
        RecommendInfo banner = RecommendInfo._instan;
        Assert.Equal(2, banner.recItemList.Count);
        // The two served images have widths 2 and 3, which tells them apart; only the first item
        // is active at first.
        Until(host, () => Width(banner.recItemList[0].img.texture) == 2);
        Assert.True(banner.recItemList[0].gameObject.activeSelf);
        Assert.False(banner.recItemList[1].gameObject.activeSelf);

        // After 240 frames the banner has turned to the second item.
        host.Execute("frames 240");
        Assert.False(banner.recItemList[0].gameObject.activeSelf);
        Assert.True(banner.recItemList[1].gameObject.activeSelf);
        Until(host, () => Width(banner.recItemList[1].img.texture) == 3);

        banner.recItemList[1].BtnClick();
        // The click is logged as a jumpWebView call carrying the second game's URL.
        Assert.Contains("jumpWebView(https://games.example/rec-2)", log.ToString());
    }

    [Fact]
    public void WithoutTheServerTheGameGoesOnWithItsSavedData()
    {
        string folder = TestGame.NewFolder();
        Host host = TestGame.Game5(new StringWriter(), folder);
        Until(host, () => GameData._instance.GetInt("EndlessIndex_", 0) == 10000);
        string name = GameData._instance.GetString("PlayerID", "");
        int avatar = GameData._instance.GetInt("TouxiangID", -1);

        StringWriter log = new StringWriter();
        // Port 9 on loopback is expected to refuse connections, so every request fails.
        host = TestGame.Game5(log, folder, "http://127.0.0.1:9/");
        // Splitting on the failure message gives three parts once it has been logged twice.
        Until(host, () => log.ToString().Split("连接网络出错,读取本地数据...").Length == 3);
        host.Execute("frames 50");
        Assert.Equal(name, Net._Instance.PlayerID);
        Assert.Equal(avatar, Net._Instance.TouxiangID);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, Net._Instance.deviceID);
        // The values saved by the first start are still used: identity, device ID and
        // EndlessIndex_.
        Assert.Equal(10000, GameData._instance.GetInt("EndlessIndex_", 0));
        Assert.Empty(Net._Instance.tJGame);
        // The failures leave the game in the Game5 scene.
        Assert.Equal("Game5", EngineHost.ActiveScene);
    }
}
