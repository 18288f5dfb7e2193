/*
 * Plays the skin shop, the trail shop, the lucky wheel and its reward popup, and the settings
 * through Host commands, checking both on-screen objects and saved values. Named walks every
 * root's whole hierarchy depth-first, so it also finds inactive objects, and returns the first one
 * with that name. Until here counts up to 3000 game frames with no wall-clock sleep, since these
 * jobs need no server. Spin seeds the engine's random source just before its click so the slot the
 * wheel stops on repeats. Prizes maps a slot index to the text the popup shows for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The shops and settings (JOBS.md 14, 15, 16, 17, 20, 21), played through the host's scene.
/// </summary>
public class ShopAndSettingsTests
{
    // An object of the scene by name, active or not.
    private static GameObject Named(string name)
    {
        // First throws if no object has that name, and returns the earliest match in root order
        // then depth-first order.
        return EngineHost.Roots.SelectMany(root => Tree(root.transform)).First(go => go.name == name);
    }

    /// <summary>
    /// Yields a node before its children, recursing into each child in index order.
    /// </summary>
    private static IEnumerable<GameObject> Tree(Transform t)
    {
        yield return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
        {
            foreach (GameObject go in Tree(t.GetChild(i)))
            {
                yield return go;
            }
        }
    }

    private static TypeBallBtn Ball(int id)
    {
        // Ball buttons are named "Ball " plus their id.
        return Named("Ball " + id).GetComponent<TypeBallBtn>();
    }

    // What the wheel's slots give, as its reward popup says.
    private static readonly string[] Prizes = { "金币200", "道具飞碟1", "金币400", "随机球球1", "金币1000", "道具护盾1", "金币100", "随机球球1" };

    // Runs frames until done, at most a minute of game time.
    private static void Until(Host host, Func<bool> done)
    {
        // Game frames only: the wheel and popups advance per frame and wait on no outside thread.
        for (int i = 0; i < 3000 && !done(); i++)
        {
            host.Execute("frames 1");
        }
        Assert.True(done());
    }

    // Spins the wheel by that button after the seed; returns the prize its popup shows, closed again.
    private static string Spin(Host host, string button, int seed)
    {
        host.Execute("open TableTip");
        // The seed is set after the wheel opens and right before the click, so the click's roll is
        // the one that uses it.
        EngineHost.Seed(seed);
        host.Execute("click " + button);
        // The popup shows before its close button, so both are required before the prize text is
        // read.
        Until(host, () => Named("OpenBoxTip").activeSelf && OpenBoxTip._instance.CloseBtn.gameObject.activeSelf);
        string prize = OpenBoxTip._instance.RewardT.text;
        host.Execute("click CloseBtn");
        // Waiting for the popup to hide lets the next Spin open the wheel cleanly.
        Until(host, () => !OpenBoxTip._instance.gameObject.activeSelf);
        return prize;
    }

    // The sound effects playing now (AudioManagerPool's items).
    private static int Effects()
    {
        // Counts objects with an AudioItem that are active in the hierarchy, across the whole
        // scene.
        return EngineHost.Roots.SelectMany(root => Tree(root.transform)).Count(go => go.activeInHierarchy && go.GetComponent<AudioItem>() != null);
    }

    [Fact]
    public void Job14_SkinsAreBoughtWatchedMadeFromShardsAndChosen()
    {
        Host host = TestGame.Game5(new StringWriter());
        host.Execute("open TypeDlg");
        host.Execute("frames 2");
        // The coins are set after the shop has had its frames, so its start does not overwrite
        // them.
        UserData._instance.CoinNum = 1500;

        // coins: 1000 for ball 3, which is chosen and worn at once
        host.Execute("click Ball 3");
        Assert.Equal("1000", Ball(3).payPriceText.text);
        // 1500 - 1000 leaves 500 coins on both UserData and AppData, and the skin is saved as
        // owned.
        host.Execute("click PayJiesuoBtn");
        Assert.True(GameData._instance.GetBool("Player3"));
        Assert.Equal(500, UserData._instance.CoinNum);
        Assert.Equal(500, AppData.Instance.CoinNum);
        Assert.Equal("解锁皮肤", OpenBoxTip._instance.RewardT.text);
        // The popup's close button appears only after some frames.
        host.Execute("frames 60");
        host.Execute("click CloseBtn");
        Assert.False(OpenBoxTip._instance.gameObject.activeSelf);

        // two watched ads for ball 4
        host.Execute("click Ball 4");
        host.Execute("click PayWatchBtn");
        // The first ad counts as 1 of 2 and does not unlock the ball yet.
        Assert.Equal("1/2", Ball(4).times.text);
        Assert.False(GameData._instance.GetBool("Player4"));
        host.Execute("click PayWatchBtn");
        // The second ad unlocks ball 4 and chooses it.
        Assert.True(GameData._instance.GetBool("Player4"));
        Assert.Equal(4, UserData._instance.chooseBallID);
        host.Execute("frames 60");
        host.Execute("click CloseBtn");

        // ten shards for ball 5, through the shard button on its preview
        UserData._instance.SkinNum = 10;
        host.Execute("click Ball 5");
        host.Execute("frames 1");
        // The shard button on the ball 5 preview unlocks it for ten shards.
        host.Execute("click SkinBtn");
        Assert.True(GameData._instance.GetBool("Player5"));
        // Skin is saved as 0 after spending ten, so the shards are used up.
        Assert.Equal(0, GameData._instance.GetInt("Skin", -1));
        Assert.Equal(5, UserData._instance.reallyBallID);

        // the random ball wears one of the owned skins; an owned ball is chosen again
        host.Execute("click RandomChooseBtn");
        // The random button chooses 47, which marks a random ball, and the worn ball is one of the
        // owned skins 0, 3, 4 and 5.
        Assert.Equal(47, UserData._instance.chooseBallID);
        Assert.Contains(UserData._instance.reallyBallID, new[] { 0, 3, 4, 5 });
        host.Execute("click Ball 3");
        // Choosing an owned ball saves it as both chosen and worn and ends the random mode.
        Assert.Equal(3, GameData._instance.GetInt("chooseBallID", -1));
        Assert.Equal(3, GameData._instance.GetInt("reallyBallID", -1));
        Assert.False(UserData._instance.isRandom);

        // a short swipe of the shop's pages (300 wide) shows the next page
        host.Execute("drag Scroll -50 0");
        Assert.Equal(1, TypeDlg._instance.pageIndex);
        Assert.True(Named("Page 1").activeSelf);
        Assert.False(Named("Page 0").activeSelf);
        Assert.False(Named("Page 2").activeSelf);
    }

    [Fact]
    public void Job14_TheShopsArrowsTurnOnePageEachWay()
    {
        Host host = TestGame.Game5(new StringWriter());
        host.Execute("open TypeDlg");
        host.Execute("frames 2");
        host.Execute("click RightBtn");
        host.Execute("frames 60");
        // RightBtn turns to page 1; the scroll position is compared to two decimal places.
        Assert.Equal(1, ScrollRectHelper._instance.nowindex);
        Assert.Equal(0.25f, ScrollRectHelper._instance.GetComponent<UnityEngine.UI.ScrollRect>().horizontalNormalizedPosition, 2);
        host.Execute("click LeftBtn");
        // LeftBtn changes the page index at once, without waiting for frames.
        Assert.Equal(0, ScrollRectHelper._instance.nowindex);
    }

    [Fact]
    public void Job14_TooFewCoinsShowTheCoinTipAndTooFewShardsTheNoSkinTip()
    {
        Host host = TestGame.Game5(new StringWriter());
        host.Execute("open TypeDlg");
        host.Execute("frames 2");
        UserData._instance.CoinNum = 999;
        UserData._instance.SkinNum = 9;

        host.Execute("click Ball 3");
        host.Execute("click PayJiesuoBtn");
        // 999 is one short of the 1000 price: the coin tip shows, no coins are taken and the pay
        // button stays.
        Assert.True(Named("CoinTip").activeSelf);
        Assert.Equal(999, UserData._instance.CoinNum);
        Assert.True(Named("PayJiesuoBtn").activeSelf);

        host.Execute("frames 1");
        // Nine shards are one short of ten, so the no-skin tip shows and the shards are kept.
        host.Execute("click SkinBtn");
        Assert.True(TypeDlg._instance.NoSkinTip.activeSelf);
        Assert.Equal(9, UserData._instance.SkinNum);
        host.Execute("click CloseTipBtn");
        Assert.False(TypeDlg._instance.NoSkinTip.activeSelf);
        Assert.False(GameData._instance.GetBool("Player3"));
    }

    [Fact]
    public void Job14_TheSkinLotteryGivesTheBallItStopsOnForItsPrice()
    {
        Host host = TestGame.Game5(new StringWriter());
        host.Execute("open TypeDlg");
        host.Execute("frames 2");
        UserData._instance.CoinNum = 1799;
        // With getSpeed 2 a spin costs 1800 × 2 / 2 = 1800, so 1799 is one coin short.
        AppData.Instance.getSpeed = 2;

        // 1800 × getSpeed / 2 coins a spin
        host.Execute("click LotteryBtn");
        Assert.True(Named("CoinTip").activeSelf);
        Assert.False(RotaryTable.Instance.operation);
        Assert.Equal(1799, UserData._instance.CoinNum);

        // the marquee runs over page 0's balls; a click during the spin starts nothing
        UserData._instance.CoinNum = 2000;
        host.Execute("click LotteryBtn");
        // 2000 covers the 1800, and operation stays true while the marquee runs.
        Assert.True(RotaryTable.Instance.operation);
        int turns = RotaryTable.Instance.Number_Turns;
        // A second click during the spin leaves Number_Turns unchanged, so no new spin is started.
        host.Execute("click LotteryBtn");
        Assert.Equal(turns, RotaryTable.Instance.Number_Turns);
        // Gives the marquee up to 1000 frames to stop.
        for (int i = 0; i < 1000 && RotaryTable.Instance.operation; i++)
        {
            host.Execute("frames 1");
        }
        int won = UserData._instance.reallyBallID;
        Transform page = TypeDlg._instance.LeveList[0];
        // The ball won is one of page 0's ball buttons; children without a TypeBallBtn are
        // skipped.
        Assert.Contains(won, Enumerable.Range(0, page.childCount).Select(i => page.GetChild(i).GetComponent<TypeBallBtn>()).Where(ball => ball != null).Select(ball => ball.ballID));
        Assert.Equal(won, GameData._instance.GetInt("chooseBallID", -1));
        Assert.True(GameData._instance.GetBool("Player" + won));
        // 2000 - 1800 leaves 200 coins.
        Assert.Equal(200, UserData._instance.CoinNum);
    }

    [Fact]
    public void Job15_TrailsAreBrowsedBoughtWithClaimedDiamondsAndChosen()
    {
        Host host = TestGame.Game5(new StringWriter());
        // The diamonds are set before the shop opens.
        UserData._instance.DiamondNum = 40;
        NewRewardShow shop = Named("NewRewardShow").GetComponent<NewRewardShow>();
        host.Execute("open NewRewardShow");
        // Trail 0 is shown first, and NextBtn moves to trail 1.
        Assert.Equal("默认", shop.tailName.text);

        host.Execute("click NextBtn");
        Assert.Equal("星空", shop.tailName.text);
        Assert.True(shop.PayBtn.activeSelf);
        for (int i = 0; i < 3; i++)
        {
            // Each claim adds 20 diamonds: 40 + 3 × 20 = 100, with no full tip yet.
            host.Execute("click FreeDiamondBtn");
        }
        Assert.Equal(100, UserData._instance.DiamondNum);
        Assert.False(shop.FullTip.activeSelf);
        // Trail 1 costs 100, leaving 0 diamonds; it is saved as got and becomes the current trail.
        host.Execute("click PayBtn");
        Assert.Equal(0, AppData.Instance.DiamondNum);
        Assert.Equal(1, AppData.Instance._gotTailIndex[1]);
        Assert.Equal(1, AppData.Instance._tailIndex);
        Assert.True(shop.Yixuan.activeSelf);

        host.Execute("click LastBtn");
        // Back on owned trail 0, which is not the current one, the choose button shows.
        Assert.True(shop.ChooseBtn.activeSelf);
        host.Execute("click ChooseBtn");
        Assert.Equal(0, GameData._instance.GetInt("_tailIndex", -1));
        Assert.True(shop.Yixuan.activeSelf);
    }

    [Fact]
    public void Job15_TooFewDiamondsShowNoDiamondUIAndAFourthClaimTheFullTip()
    {
        Host host = TestGame.Game5(new StringWriter());
        NewRewardShow shop = Named("NewRewardShow").GetComponent<NewRewardShow>();
        host.Execute("open NewRewardShow");

        host.Execute("click NextBtn");
        // With no diamonds the no-diamond panel shows and trail 1 stays unbought.
        host.Execute("click PayBtn");
        Assert.True(shop.NoDiamondUI.activeSelf);
        Assert.Equal(0, AppData.Instance._gotTailIndex[1]);
        for (int i = 0; i < 4; i++)
        {
            // Three claims give 0 + 3 × 20 = 60; the fourth adds nothing and shows the full tip.
            host.Execute("click FreeDiamondBtn");
        }
        Assert.Equal(60, UserData._instance.DiamondNum);
        Assert.True(shop.FullTip.activeSelf);
        // The full tip hides itself within 60 frames.
        host.Execute("frames 60");
        Assert.False(shop.FullTip.activeSelf);
    }

    [Fact]
    public void Job16_TheFreeSpinWaitsForTheTimerAndTheWatchedSpinGivesAPrize()
    {
        StringWriter output = new StringWriter();
        Host host = TestGame.Game5(output);
        GameObject wheel = Named("TableTip");
        TableTip table = wheel.GetComponent<TableTip>();
        host.Execute("open TableTip");
        // A fresh save offers the free spin and hides the watched one.
        Assert.True(table.LuckBtn.gameObject.activeSelf);
        Assert.False(table.WatchBtn.gameObject.activeSelf);

        // a spin cannot be closed; the wheel closes itself when its prize shows
        host.Execute("click LuckBtn");
        // The free spin starts the timer at 900.
        Assert.Equal(900, UIControl._instance._time);
        host.Execute("frames 30");
        host.Execute("click CloseBtn");
        // During the spin there is no clickable CloseBtn, which the host reports in its output,
        // and the wheel stays open.
        Assert.Contains("no button CloseBtn", output.ToString());
        Assert.True(wheel.activeSelf);
        Until(host, () => Named("OpenBoxTip").activeSelf && OpenBoxTip._instance.CloseBtn.gameObject.activeSelf);
        Assert.False(wheel.activeSelf);
        // When the popup's close button shows, the wheel has hidden itself and the popup text
        // matches the slot it stopped on.
        Assert.Equal(Prizes[table._index], OpenBoxTip._instance.RewardT.text);
        host.Execute("click CloseBtn");
        Until(host, () => !OpenBoxTip._instance.gameObject.activeSelf);

        // while the timer runs the hidden free spin cannot be pressed; only the watched spin is offered
        host.Execute("open TableTip");
        Assert.False(table.LuckBtn.gameObject.activeSelf);
        Assert.True(table.WatchBtn.gameObject.activeSelf);
        float time = UIControl._instance._time;
        host.Execute("click LuckBtn");
        host.Execute("frames 30");
        Assert.Contains("no button LuckBtn", output.ToString());
        // The refused click leaves the wheel's rotation at 0.
        Assert.Equal(0f, table.table.localRotation.z);
        // The timer has only counted down since the free spin, staying between 800 and its earlier
        // value.
        Assert.InRange(UIControl._instance._time, 800, time);
        host.Execute("click WatchBtn");
        Until(host, () => Named("OpenBoxTip").activeSelf);
        Assert.Equal(Prizes[table._index], OpenBoxTip._instance.RewardT.text);
        // The watched spin gives a prize without restarting the timer and counts one ad.
        Assert.InRange(UIControl._instance._time, 800, 900);
        Assert.Equal(1, AppData.Instance._GetADTimes);

        // A timer of 0.01 runs out within one frame, after which the free spin is offered again.
        UIControl._instance._time = 0.01f;
        host.Execute("frames 1");
        host.Execute("open TableTip");
        Assert.True(table.LuckBtn.gameObject.activeSelf);

        // every skin owned: the free spin rolls again over the skin slots (7, then 2 after this
        // seed) instead of always giving the first slot
        Until(host, () => OpenBoxTip._instance.CloseBtn.gameObject.activeSelf);
        host.Execute("click CloseBtn");
        Until(host, () => !OpenBoxTip._instance.gameObject.activeSelf);
        // Marks all 47 skins as owned.
        for (int i = 0; i < 47; i++)
        {
            GameData._instance.SetBool("Player" + i, true);
        }
        // Seed 12 gives slot 7 and then slot 2, so the prize is Prizes[2].
        Assert.Equal("金币400", Spin(host, "LuckBtn", 12));

        // the watched spin, with ads and without them (paying for that also gives every skin): a
        // 3 is rolled again, and so is the 7 that this roll gives after the seed
        for (int paid = 0; paid < 2; paid++)
        {
            // The second pass buys ad removal through the SDK callback before spinning.
            if (paid == 1)
            {
                host.Execute("open SetDlg");
                host.Execute("click RemoveAD");
                SDKTool._instan.CallbackPay("true");
                Assert.True(UserData._instance.isRemoveAD);
            }
            // In both passes seed 413 ends on slot 6, so the prize is Prizes[6].
            Assert.Equal("金币100", Spin(host, "WatchBtn", 413));
        }
    }

    [Fact]
    public void Job16_EachPrizeOfTheWheelIsGranted()
    {
        Host host = TestGame.Game5(new StringWriter());
        GameObject wheel = Named("TableTip");
        TableTip table = wheel.GetComponent<TableTip>();
        // Coins per slot, matching the numbers in Prizes; slots that give no coins hold 0.
        double[] coins = { 200, 0, 400, 0, 1000, 0, 100, 0 };
        for (int prize = 0; prize < 8; prize++)
        {
            host.Execute("open TableTip");
            int feidie = UserData._instance.FeidieNum;
            int huzhao = UserData._instance.HuzhaoNum;
            // Counts the owned skins before this prize, to compare after it is collected.
            int skins = Enumerable.Range(0, 47).Count(i => GameData._instance.GetBool("Player" + i));

            // the wheel stops on the slot; its popup's close button collects
            table._index = prize;
            // _index is set before isGet so the popup reads the chosen slot.
            table.isGet = true;
            Until(host, () => Named("OpenBoxTip").activeSelf && OpenBoxTip._instance.CloseBtn.gameObject.activeSelf);
            Assert.Equal(Prizes[prize], OpenBoxTip._instance.RewardT.text);
            double coin = UserData._instance.CoinNum;
            // Calls the popup's listener directly with its close button, collecting the prize
            // once.
            OpenBoxTip._instance.onBtnLisenter(OpenBoxTip._instance.CloseBtn);

            Assert.Equal(coin + coins[prize], UserData._instance.CoinNum);
            // Slot 1 adds a Feidie item, slot 5 a Huzhao item, and slots 3 and 7 each add one
            // owned skin.
            Assert.Equal(feidie + (prize == 1 ? 1 : 0), GameData._instance.GetInt("Feidie", 0));
            Assert.Equal(huzhao + (prize == 5 ? 1 : 0), GameData._instance.GetInt("Huzhao", 0));
            Assert.Equal(skins + (prize == 3 || prize == 7 ? 1 : 0), Enumerable.Range(0, 47).Count(i => GameData._instance.GetBool("Player" + i)));
            Until(host, () => !OpenBoxTip._instance.gameObject.activeSelf);
        }
    }

    [Fact]
    public void Job17_TheRewardIsCollectedOnceOrTripledWithTheAd()
    {
        Host host = TestGame.Game5(new StringWriter());
        GameObject wheel = Named("TableTip");
        TableTip table = wheel.GetComponent<TableTip>();
        host.Execute("open TableTip");
        table._index = 2;
        table.isGet = true;
        // With the ad option the watch button shows while the close button is still hidden.
        Until(host, () => Named("OpenBoxTip").activeSelf && OpenBoxTip._instance.WatchForBtn.gameObject.activeSelf);
        Assert.False(OpenBoxTip._instance.CloseBtn.gameObject.activeSelf);
        double coin = UserData._instance.CoinNum;
        host.Execute("click WatchForBtn");
        // Slot 2 is 400 coins, tripled to 1200, added to both UserData and AppData.
        Assert.Equal("金币1200", OpenBoxTip._instance.RewardT.text);
        Assert.Equal(coin + 1200, UserData._instance.CoinNum);
        Assert.Equal(coin + 1200, AppData.Instance.CoinNum);
        Until(host, () => !OpenBoxTip._instance.gameObject.activeSelf);
        // Once the popup hides, the current dialog is MergeDlg.
        Assert.Equal(DlgId.MergeDlg, UIControl._instance.GetDlgId());

        // the close button, shown a little later, collects the amount once
        host.Execute("open TableTip");
        table._index = 2;
        table.isGet = true;
        Until(host, () => OpenBoxTip._instance.gameObject.activeSelf && OpenBoxTip._instance.CloseBtn.gameObject.activeSelf);
        coin = UserData._instance.CoinNum;
        OpenBoxTip._instance.onBtnLisenter(OpenBoxTip._instance.CloseBtn);
        // The close button collects slot 2's 400 coins once.
        Assert.Equal(coin + 400, AppData.Instance.CoinNum);
    }

    [Fact]
    public void Job20_SoundTogglesAreSavedAndObeyedAndTheAvatarChosen()
    {
        string folder = TestGame.NewFolder();
        Host host = TestGame.Game5(new StringWriter(), folder);
        AudioSource music = Named("AudioManager").GetComponent<AudioSource>();
        host.Execute("open SetDlg");
        host.Execute("frames 1");
        Assert.True(music.isPlaying);

        host.Execute("click BgmBtnOff");
        host.Execute("frames 1");
        // The music stops one frame after its off button is clicked.
        Assert.False(music.isPlaying);
        int effects = Effects();
        host.Execute("click SoundBtnOff");
        // Turning the sound off leaves one more active effect than before.
        Assert.Equal(effects + 1, Effects());
        host.Execute("click ShockBtnOff");
        // Turning vibration off leaves the effect count unchanged.
        Assert.Equal(effects + 1, Effects());
        // Each switch that is off is saved as 1 under its key.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "Music", "Sound", "Shock" }.Select(key => GameData._instance.GetInt(key, 0)));
        host.Execute("click Touxiang 2");
        Assert.Equal(2, GameData._instance.GetInt("TouxiangID", 0));
        Assert.Same(UserData._instance._touxiangSprites[2], UIControl._instance.MyTouxiang.sprite);

        // the next start keeps them
        host = TestGame.Game5(new StringWriter(), folder);
        music = Named("AudioManager").GetComponent<AudioSource>();
        host.Execute("open SetDlg");
        SetDlg set = Named("SetDlg").GetComponent<SetDlg>();
        // With everything saved as off, the On buttons are shown and the Off buttons hidden.
        Assert.True(set.BgmBtnOn.activeSelf && set.SoundBtnOn.activeSelf && set.ShockBtnOn.activeSelf);
        Assert.False(set.BgmBtnOff.activeSelf || set.SoundBtnOff.activeSelf || set.ShockBtnOff.activeSelf);
        // checkImage 2 marks avatar 2 as the chosen one.
        Assert.True(set.checkImage[2].activeSelf);
        Assert.Same(UserData._instance._touxiangSprites[2], set.touxiang.sprite);
        host.Execute("frames 1");
        Assert.False(music.isPlaying);
        host.Execute("click BgmBtnOn");
        host.Execute("frames 1");
        // BgmBtnOn starts the music again after one frame.
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void Job21_RemoveAdsAsksTheSdkToPayAndUnlocksOnlyWhenPaid()
    {
        StringWriter log = new StringWriter();
        Host host = TestGame.Game5(log);
        host.Execute("open SetDlg");
        SetDlg set = Named("SetDlg").GetComponent<SetDlg>();

        host.Execute("click RemoveAD");
        host.Execute("frames 60");
        // The click asks the SDK to pay, logged with the argument 18; nothing is unlocked before
        // its answer.
        Assert.Contains("[SDK] pay(ANDROID, 18)", log.ToString());
        Assert.True(UIControl._instance.buyTip.activeSelf);
        Assert.False(UserData._instance.isRemoveAD);
        Assert.False(GameData._instance.GetBool("isRemoveAD"));
        Assert.False(GameData._instance.GetBool("Player10"));
        Assert.True(set.RemoveADBtn.activeSelf);

        // the SDK's answer when a payment goes through
        SDKTool._instan.CallbackPay("true");
        // The answer saves isRemoveAD, unlocks all 47 skins and hides both the remove button and
        // the buying tip.
        Assert.True(GameData._instance.GetBool("isRemoveAD"));
        Assert.True(Enumerable.Range(0, 47).All(i => GameData._instance.GetBool("Player" + i)));
        Assert.False(set.RemoveADBtn.activeSelf);
        Assert.False(UIControl._instance.buyTip.activeSelf);

        // bought already: nothing is asked again
        host.Execute("click RemoveAD");
        // Only one pay request appears in the whole log.
        Assert.Single(log.ToString().Split("[SDK] pay(").Skip(1));
        Assert.False(UIControl._instance.buyTip.activeSelf);
    }
}
