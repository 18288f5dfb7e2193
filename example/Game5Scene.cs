// Part of the console host (a plain stand-in for the Unity player): builds the scene "Game5", which
// Unity would load from its scene file. It creates the game's scene-level objects with their
// components, fills the serialized fields the scene would fill (the scene's one instance of a game
// class, else a blank placeholder), loads the eight config assets from Config/*.json and registers
// the prefabs and clips the jobs need, in their plainest form.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game5Scene
{
    /// <summary>
    /// The game server Net talks to: its url, tjURL and rcURL (the rpc number picks the call).
    /// </summary>
    public static string ServerUrl = "http://127.0.0.1:0/";

    // The scene's objects, a parent before its children, in the order the Awake and OnEnable calls
    // need: ConfigList before UserData (UserData.Awake reads it), UIControl before Road and the
    // balls (their Awake and OnEnable read it). A path starting with '!' is an object the scene
    // keeps inactive: a dialog is woken when it is first shown; "Prefabs" holds the templates the
    // code copies. The UI root is "Canvas_UI", the name DragOnPic looks for. MainDlg, MergeDlg,
    // RunDlg and CheckpointRunDlg start active, because their _instance is used before they are
    // first shown (UserData.Update, ResultDlg.OnEnable in every mode); UIControl.Start hides them,
    // and Player.Start hides the countdown their OnEnable shows before it ends.
    private static readonly (string path, Type[] types)[] Objects =
    {
        ("ConfigList", new[] { typeof(ConfigList) }),
        ("UserData", new[] { typeof(UserData) }),
        ("SDKTool", new[] { typeof(SDKTool) }),
        ("AudioManager", new[] { typeof(AudioSource), typeof(AudioManager) }),
        ("AudioManagerPool", new[] { typeof(AudioManagerPool) }),
        ("Net", new[] { typeof(Net) }),
        ("Canvas_UI", new[] { typeof(RectTransform), typeof(UIControl) }),
        ("GameInfo", new[] { typeof(GameInfo) }),
        ("MaterialControl", new[] { typeof(MaterialControl) }),
        ("ObjectPool", new[] { typeof(ObjectPool) }),
        ("EffectControl", new[] { typeof(EffectControl) }),
        ("OtherPool", new[] { typeof(OtherPool) }),
        ("ObstacleControl", new[] { typeof(ObstacleControl) }),
        ("GroundPool", new[] { typeof(GroundPool) }),
        ("ThemeWallPool", new[] { typeof(ThemeWallPool) }),
        ("Road", new[] { typeof(Road) }),
        ("RoadControl", new[] { typeof(RoadControl) }),
        ("Main Camera", new[] { typeof(Camera), typeof(CameraMove) }),
        ("EffectManager", new[] { typeof(EffectManager) }),
        ("Player", new[] { typeof(Player) }),
        // a ball sits under the object its lane changes move (PlayerTrigger/AIPlayerTrigger._slideControlObj)
        ("Player/Slide", new Type[0]),
        ("Player/Slide/Ball", new[] { typeof(PlayerTrigger), typeof(SphereCollider), typeof(Animation) }),
        ("!PlayerControl", new[] { typeof(PlayerControl) }),
        ("PlayerControl/Ball", new[] { typeof(PlayerCollision), typeof(SphereCollider), typeof(MeshRenderer) }),
        ("!JumpBall", new[] { typeof(JumpBallInfo) }),
        ("JumpBall/Ball", new[] { typeof(JumpTrigger), typeof(SphereCollider) }),
        ("AIPlayer1", new[] { typeof(AIPlayer) }),
        ("AIPlayer1/Slide", new Type[0]),
        ("AIPlayer1/Slide/Ball", new[] { typeof(AIPlayerTrigger), typeof(SphereCollider), typeof(Animation) }),
        ("AIPlayer2", new[] { typeof(AIPlayer) }),
        ("AIPlayer2/Slide", new Type[0]),
        ("AIPlayer2/Slide/Ball", new[] { typeof(AIPlayerTrigger), typeof(SphereCollider), typeof(Animation) }),
        // UIControl.dlgList, by DlgId, then the skin shop, the settings and (12) the in-place revive
        ("Canvas_UI/MainDlg", new[] { typeof(RectTransform), typeof(MainDlg) }),
        ("Canvas_UI/MainDlg/Scroll", new[] { typeof(RectTransform), typeof(ScrollRect), typeof(ScrollHelper) }),
        ("Canvas_UI/MainDlg/RecommendInfo", new[] { typeof(RectTransform), typeof(RecommendInfo) }),
        ("!Canvas_UI/ReadyDlg", new[] { typeof(RectTransform), typeof(ReadyDlg) }),
        ("!Canvas_UI/MatchDlg", new[] { typeof(RectTransform), typeof(MatchDlg) }),
        ("Canvas_UI/RunDlg", new[] { typeof(RectTransform), typeof(RunDlg) }),
        ("!Canvas_UI/RunDlg/MatchResultDlg", new[] { typeof(RectTransform), typeof(MatchResultDlg) }),
        ("!Canvas_UI/ReliveDlg", new[] { typeof(RectTransform), typeof(ReliveDlg) }),
        ("!Canvas_UI/ResultDlg", new[] { typeof(RectTransform), typeof(ResultDlg) }),
        ("Canvas_UI/CheckpointRunDlg", new[] { typeof(RectTransform), typeof(CheckpointRunDlg) }),
        ("!Canvas_UI/CheckpointRunDlg/pauseUI", new[] { typeof(RectTransform) }),
        ("Canvas_UI/CheckpointRunDlg/pauseUI/ContinueBtn", new[] { typeof(RectTransform), typeof(Image), typeof(Button) }),
        ("Canvas_UI/CheckpointRunDlg/pauseUI/ReturnBtn", new[] { typeof(RectTransform), typeof(Image), typeof(Button) }),
        ("!Canvas_UI/ChoosePointDlg", new[] { typeof(RectTransform), typeof(ChoosePointDlg) }),
        ("Canvas_UI/ChoosePointDlg/Scroll", new[] { typeof(RectTransform), typeof(ScrollRect), typeof(ScrollRectPointControl) }),
        ("!Canvas_UI/RunIngDlg2", new[] { typeof(RectTransform), typeof(RunIngDlg2) }),
        ("Canvas_UI/RunIngDlg2/StartBtn", new[] { typeof(RectTransform), typeof(Image), typeof(Button), typeof(OnButtonPressed) }),
        ("Canvas_UI/RunIngDlg2/WordAnimPool", new[] { typeof(RectTransform), typeof(WordAnimPool) }),
        ("!Canvas_UI/RunIngDlg2/pauseUI", new[] { typeof(RectTransform) }),
        ("Canvas_UI/RunIngDlg2/pauseUI/ContinueBtn", new[] { typeof(RectTransform), typeof(Image), typeof(Button) }),
        ("Canvas_UI/RunIngDlg2/pauseUI/ReturnBtn", new[] { typeof(RectTransform), typeof(Image), typeof(Button) }),
        ("Canvas_UI/MergeDlg", new[] { typeof(RectTransform), typeof(MergeDlg) }),
        ("Canvas_UI/MergeDlg/Scroll", new[] { typeof(RectTransform), typeof(ScrollRect), typeof(ScrollHelper) }),
        ("Canvas_UI/MergeDlg/LayoutPark", new[] { typeof(RectTransform), typeof(LayoutPark) }),
        ("Canvas_UI/MergeDlg/ShowBallInfo", new[] { typeof(RectTransform), typeof(ShowBallInfo) }),
        ("Canvas_UI/MergeDlg/ShowCoinInfo", new[] { typeof(RectTransform), typeof(ShowCoinInfo) }),
        ("!Canvas_UI/MergeDlg/AdvancedDlg", new[] { typeof(RectTransform), typeof(AdvancedDlg), typeof(MergeUIUM) }),
        // the new-ball screen and the level-up screen, with their buttons
        ("!Canvas_UI/MergeDlg/MergeUI", new[] { typeof(RectTransform) }),
        ("Canvas_UI/MergeDlg/MergeUI/CloseMergeBtn", new[] { typeof(RectTransform), typeof(Image), typeof(Button) }),
        ("!Canvas_UI/MergeDlg/LvUpUI", new[] { typeof(RectTransform) }),
        ("Canvas_UI/MergeDlg/LvUpUI/LvUpGetBtn", new[] { typeof(RectTransform), typeof(Image), typeof(Button) }),
        ("!Canvas_UI/TypeDlg", new[] { typeof(RectTransform), typeof(TypeDlg) }),
        ("Canvas_UI/TypeDlg/Scroll", new[] { typeof(RectTransform), typeof(ScrollRect), typeof(ScrollRectHelper) }),
        ("Canvas_UI/TypeDlg/RotaryTable", new[] { typeof(RectTransform), typeof(RotaryTable) }),
        ("Canvas_UI/TypeDlg/RandomChooseBtn", new[] { typeof(RectTransform), typeof(Image), typeof(Button), typeof(RandomChooseBtn) }),
        ("Canvas_UI/TypeDlg/PayJiesuoBtn", new[] { typeof(RectTransform), typeof(Image), typeof(Button) }),
        ("Canvas_UI/TypeDlg/PayWatchBtn", new[] { typeof(RectTransform), typeof(Image), typeof(Button) }),
        ("!Canvas_UI/SetDlg", new[] { typeof(RectTransform), typeof(SetDlg) }),
        ("!Canvas_UI/InSituReviveDlg", new[] { typeof(RectTransform), typeof(InSituReviveDlg) }),
        // the other panels and the tips
        ("!Canvas_UI/RankingsDlg", new[] { typeof(RectTransform), typeof(RankingsDlg) }),
        ("Canvas_UI/RankingsDlg/Scrollbar", new[] { typeof(RectTransform), typeof(Scrollbar), typeof(ScrollbarHelper) }),
        ("Canvas_UI/RankingsDlg/Scrollbar/Handle", new[] { typeof(RectTransform), typeof(Image) }),
        ("!Canvas_UI/NewRewardShow", new[] { typeof(RectTransform), typeof(NewRewardShow) }),
        ("!Canvas_UI/TableTip", new[] { typeof(RectTransform), typeof(TableTip) }),
        ("!Canvas_UI/OpenBoxTip", new[] { typeof(RectTransform), typeof(OpenBoxTip) }),
        ("!Canvas_UI/ScoreTip", new[] { typeof(RectTransform), typeof(ScoreTip) }),
        ("!Canvas_UI/SetTip", new[] { typeof(RectTransform), typeof(SetTip) }),
        ("!Canvas_UI/CoinTip", new[] { typeof(RectTransform), typeof(Tips2) }),
        ("!Canvas_UI/RuleTip", new[] { typeof(RectTransform), typeof(Tips2) }),
        ("!Canvas_UI/ExitTip", new[] { typeof(RectTransform), typeof(Tips2) }),
        ("!Canvas_UI/BuyTip", new[] { typeof(RectTransform), typeof(BuyTip) }),
        ("!Canvas_UI/NoticeTip", new[] { typeof(RectTransform), typeof(NoticeTip) }),
        ("!Canvas_UI/RedeemCodeTip", new[] { typeof(RectTransform), typeof(RedeemCodeTip) }),
        ("!Canvas_UI/NewRewardTip", new[] { typeof(RectTransform), typeof(NewRewardTip) }),
        ("!Canvas_UI/SkinTip", new[] { typeof(RectTransform), typeof(SkinTip) }),
        ("!Canvas_UI/NoMatchTip", new[] { typeof(RectTransform), typeof(NoMatchTip) }),
        ("!Canvas_UI/NoRandomTip", new[] { typeof(RectTransform), typeof(NoRandomTip) }),
        ("!Canvas_UI/NoRankTip", new[] { typeof(RectTransform), typeof(NoRankTip) }),
        ("!Prefabs", new Type[0]),
    };

    // Fields that hold a particular scene object (paths, comma-separated for a list).
    private static readonly Dictionary<string, string> Links = new Dictionary<string, string>
    {
        { "UIControl.dlgList", "Canvas_UI/MainDlg,Canvas_UI/ReadyDlg,Canvas_UI/MatchDlg,Canvas_UI/RunDlg,Canvas_UI/ReliveDlg,Canvas_UI/ResultDlg,Canvas_UI/CheckpointRunDlg,"
            + "Canvas_UI/ChoosePointDlg,Canvas_UI/RunIngDlg2,Canvas_UI/MergeDlg,Canvas_UI/TypeDlg,Canvas_UI/SetDlg,Canvas_UI/InSituReviveDlg" },
        { "UIControl.AIPlayers", "AIPlayer1,AIPlayer2" },
        { "UIControl.coinTip", "Canvas_UI/CoinTip" },
        { "UIControl.ruleTip", "Canvas_UI/RuleTip" },
        { "UIControl.exitTip", "Canvas_UI/ExitTip" },
        { "UIControl.buyTip", "Canvas_UI/BuyTip" },
        { "MatchResultDlg.AI1", "AIPlayer1" },
        { "MatchResultDlg.AI2", "AIPlayer2" },
        { "GameInfo.player", "Player" },
        { "GameInfo.player2", "PlayerControl" },
        { "GameInfo.mainCamera", "Main Camera" },
        { "MaterialControl.mainCamera", "Main Camera" },
        { "PlayerTrigger.MainCamera", "Main Camera" },
        { "PlayerTrigger.canvas", "Canvas_UI" },
        { "PlayerTrigger._slideControlObj", "Player/Slide" },
        // each AI ball with its own AIPlayer (a key "OWNER:Class.field" holds for that owner only)
        { "AIPlayer1:AIPlayer.AIplayer", "AIPlayer1/Slide/Ball" },
        { "AIPlayer2:AIPlayer.AIplayer", "AIPlayer2/Slide/Ball" },
        { "AIPlayer1/Slide/Ball:AIPlayerTrigger.AIPlayer", "AIPlayer1" },
        { "AIPlayer2/Slide/Ball:AIPlayerTrigger.AIPlayer", "AIPlayer2" },
        { "AIPlayer1/Slide/Ball:AIPlayerTrigger._slideControlObj", "AIPlayer1/Slide" },
        { "AIPlayer2/Slide/Ball:AIPlayerTrigger._slideControlObj", "AIPlayer2/Slide" },
        { "PlayerControl.Ball", "PlayerControl/Ball" },
        { "PlayerControl.jumpBall", "JumpBall" },
        { "PlayerControl.mCamera", "Main Camera" },
        { "JumpBallInfo.player", "JumpBall/Ball" },
        { "InSituReviveDlg.playerCollision", "PlayerControl/Ball" },
        // the rankings' level bar and its handle
        { "ScrollbarHelper.scrollbar", "Canvas_UI/RankingsDlg/Scrollbar" },
        { "ScrollbarHelper.barPos", "Canvas_UI/RankingsDlg/Scrollbar/Handle" },
        { "MergeDlg.MergeUI", "Canvas_UI/MergeDlg/MergeUI" },
        { "MergeDlg.CloseMergeBtn", "Canvas_UI/MergeDlg/MergeUI/CloseMergeBtn" },
        { "MergeDlg.LvUpUI", "Canvas_UI/MergeDlg/LvUpUI" },
        // the pause panels, with their continue and return buttons
        { "CheckpointRunDlg.pauseUI", "Canvas_UI/CheckpointRunDlg/pauseUI" },
        { "RunIngDlg2.pauseUI", "Canvas_UI/RunIngDlg2/pauseUI" },
        { "Road.jumpBallInfo", "JumpBall" },
        { "ScrollRectHelper.listItem", "Canvas_UI/TypeDlg/Scroll/Pages" },
        { "ScrollRectHelper.PageList", "Canvas_UI/TypeDlg/Scroll/Pages/Page 0,Canvas_UI/TypeDlg/Scroll/Pages/Page 1,Canvas_UI/TypeDlg/Scroll/Pages/Page 2,"
            + "Canvas_UI/TypeDlg/Scroll/Pages/Page 3,Canvas_UI/TypeDlg/Scroll/Pages/Page 4" },
        // the buy and watch buttons every ball button of the skin shop hands its listeners to
        { "TypeDlg.PayJiesuoBtn", "Canvas_UI/TypeDlg/PayJiesuoBtn" },
        { "TypeDlg.PayWatchBtn", "Canvas_UI/TypeDlg/PayWatchBtn" },
        { "TypeBallBtn.payJiesuoBtn", "Canvas_UI/TypeDlg/PayJiesuoBtn" },
        { "TypeBallBtn.payWatchBtn", "Canvas_UI/TypeDlg/PayWatchBtn" },
        { "TypeDlg.LeveList", "Canvas_UI/TypeDlg/Scroll/Pages/Page 0,Canvas_UI/TypeDlg/Scroll/Pages/Page 1,Canvas_UI/TypeDlg/Scroll/Pages/Page 2,"
            + "Canvas_UI/TypeDlg/Scroll/Pages/Page 3,Canvas_UI/TypeDlg/Scroll/Pages/Page 4" },
    };

    // Lists the code indexes: how many blank items each needs. 48 skins (RoleConfig's 47 and the
    // random ball, 47), 30 balls (AppData's top level; curTank picks one), 7 tiers (LevelConfig
    // rows 1-7), 21 levels (RoadConfig rows, 0-20), 3 avatars, 3 trails (AppData), 5 daily tasks and 25
    // achievements (UserData's masks), 12 parks (AppData), one prefab per pooled index, one toggle
    // (the wheel's).
    private static readonly Dictionary<string, int> Counts = new Dictionary<string, int>
    {
        { "UserData.dailySprites", 5 },
        { "UserData._LevelTouxiangSprites", 7 },
        { "UserData._LevelSprites", 7 },
        { "UserData.ballTexture", 48 },
        { "UserData.ballBoomColors", 48 },
        { "UserData._touxiangSprites", 3 },
        { "UserData.praiseSprites", 4 },
        { "UserData.ballInfoSprites", 30 },
        { "UserData.ObsPlayerColor", 3 },
        { "UIControl.collectIcons", 4 },
        { "UIControl.Toggles", 1 },
        { "GameInfo.skyList", 1 },
        { "GameInfo.colorList", 1 },
        { "GameInfo.jumpColor1", 1 },
        { "GameInfo.fogColorList", 7 },
        { "GameInfo.jumpBgSprite", 1 },
        { "GameInfo.groundSprite", 2 },
        { "MaterialControl.colorList", 1 },
        { "MaterialControl.emissionList", 1 },
        { "MaterialControl.sceneColorList", 1 },
        { "OtherPool.otherPrefabList", 9 },
        { "EffectControl.effectList", 6 },
        { "ObstacleControl.obsPrefabList", 25 },
        { "Road.matchingRoadList", 1 },
        { "Player._players", 30 },
        { "PlayerControl._players", 30 },
        { "PlayerControl.Tail", 3 },
        { "AIPlayer._players", 30 },
        { "JumpBallInfo._players", 30 },
        { "ChangeColour.ColorNum1", 4 },
        { "ChangeColour.ColorNum2", 4 },
        { "ChangeColour.themeColorNum", 4 },
        { "ChangeColour.MaterialTwo", 2 },
        { "MainDlg.skinInfoList", 32 },
        { "MergeDlg.skinInfoList", 32 },
        { "MergeDlg.dailyMaskInfos", 5 },
        { "MergeDlg.achieveMaskInfos", 25 },
        { "LayoutPark.parks", 12 },
        { "ShowBallInfo.allBalls", 30 },
        { "MatchDlg._players", 30 },
        { "MatchDlg._players1", 30 },
        { "MatchDlg._players2", 30 },
        { "MatchDlg.NumSprites", 10 },
        { "RunDlg.propSprites", 6 },
        { "RunDlg.NumSprites", 4 },
        { "RunDlg.rankSprites", 3 },
        { "MatchResultDlg.FirstBall", 30 },
        { "MatchResultDlg.SecondBall", 30 },
        { "MatchResultDlg.ThirdBall", 30 },
        { "MatchResultDlg.rankSprites", 3 },
        { "ChoosePointDlg.Sprites", 3 },
        { "ChoosePointDlg.pointInfos", 21 },
        { "JumpObj.objList", 3 },
        { "LevelItem._levelStarList", 3 },
        { "NewRewardShow.Players", 30 },
        { "NewRewardShow.Tails", 3 },
        { "NewRewardShow.trailRenderers", 3 },
        { "SetDlg.checkImage", 3 },
        { "SetTip.checkImage", 3 },
    };

    // Placeholders the code counts the children of: how many blank children each gets (the ball
    // carousels have one page a ball; the level carousel one a level of 0-20 and one at each end).
    private static readonly Dictionary<string, int> Children = new Dictionary<string, int>
    {
        { "ScrollHelper.listItem", 30 },
        { "ScrollRectPointControl.listItem", 23 },
    };

    // Plain data the scene holds (names, texts, numbers): field → value.
    private static readonly Dictionary<string, Func<object>> Values = new Dictionary<string, Func<object>>
    {
        { "UserData.TailName", () => new List<string> { "默认", "星空", "火焰" } },
        { "UserData.dailyInfo", () => Texts("每日任务", 5) },
        { "UserData.achieveInfo", () => Texts("成就", 25) },
        { "UserData.ballInfoNames", () => Texts("球球", 30) },
        { "UserData.balllInfoWords", () => Texts("球球简介", 30) },
        { "UserData.TimeLimits", () => Enumerable.Repeat(60, 21).ToList() },
        { "UserData.ReviveTime", () => 1 },
        // a lane change's first step leaves the middle lane's snap (±0.5) and the steps add up
        // to the 4 between lanes
        { "PlayerTrigger.ShezhiSlideSpeed", () => 0.8f },
        { "AIPlayerTrigger.ShezhiSlideSpeed", () => 0.8f },
        { "AIPlayerTrigger.slideStep", () => 0.025f },
        // the AI balls start in the left and the right lane, the player's in the middle
        { "AIPlayer1:AIPlayer.X", () => -4f },
        { "AIPlayer2:AIPlayer.X", () => 4f },
        { "AudioManager.audioArray", () => Sounds("Main BG_result SameBallBg BG001_1 BG001_2 BG002_1 BG002_2 BG003_1 BG003_2 BG004_1 BG004_2 BG005_1 BG005_2 BG006_1 BG006_2 BG007_1 BG007_2 "
            + "Btn CountDown2 Down GroundDown Jump LuckDrawEnd Merge OpenBox R_des R_prop Same SwithTank UiOut VO_2 VO_3 VO_Go caidai chuizi coin daojishi death dianchi feidie "
            + "getNewBall huzhaoxiaoshi jiasu jiguang jindan jinqiu jump macth matchsuccess openBox qiehuanguanqia qipao_baozhu qipao_posui quanji relive s1 s2 s3 s4 s5 s6 "
            + "taxian upLv xiadan xinjilu zuanshi Fly1 Fly2 Fly3 Fly4 Fly5 ToHit1 ToHit2 ToHit3 ToHit4") },
    };

    // Per-item values of lists: the item's own index (task, park, pooled prefab, level, skin page).
    private static readonly Dictionary<string, Action<object, int>> Items = new Dictionary<string, Action<object, int>>
    {
        { "MergeDlg.dailyMaskInfos", (o, i) => ((MaskInfo)o).maskIndex = i },
        { "MergeDlg.achieveMaskInfos", (o, i) => ((MaskInfo)o).maskIndex = i },
        { "LayoutPark.parks", (o, i) => ((Park)o).index = i },
        { "OtherPool.otherPrefabList", (o, i) => PooledItem((GameObject)o, i) },
        { "ChoosePointDlg.pointInfos", (o, i) => ((PointInfo)o).pointID = i },
    };

    // Fields holding prefabs (templates the code copies or pools): they go under the inactive
    // "Prefabs" object, out of the running scene, as a prefab asset is.
    private static readonly HashSet<string> PrefabFields = new HashSet<string>
    {
        "OtherPool.otherPrefabList", "EffectControl.effectList", "ObstacleControl.obsPrefabList",
        "AudioManagerPool.audioItem", "MergeDlg.ball", "MergeDlg.giftBox", "RecommendInfo.item",
        "ReadyDlg.levelItem", "Road.roadPrefab", "Road.jumpObj", "Road.matchingRoadList", "PlayerControl.Tail",
        "UIControl.collectIcons", "WordAnimPool.wordAnimPrefab",
    };

    // Placeholders that carry more than the field's own type, because the code asks them for it
    // (GetComponent) or it is the object of that game class.
    private static readonly Dictionary<string, Type[]> Extras = new Dictionary<string, Type[]>
    {
        { "PlayerTrigger.ballBoom", new[] { typeof(ParticleSystem), typeof(PlayerBoomControl) } },
        { "AIPlayerTrigger.ballBoom", new[] { typeof(ParticleSystem), typeof(AIPlayerBoomControl) } },
        { "PlayerControl.jumpBall2", new[] { typeof(MeshRenderer) } },
        { "Player.daojishi", new[] { typeof(DaojishiControl) } },
        { "UIControl.lastTime", new[] { typeof(LastTimeControl) } },
        { "AudioManagerPool.audioItem", new[] { typeof(AudioItem) } },
        { "OtherPool.otherPrefabList", new[] { typeof(OtherItem) } },
        { "EffectControl.effectList", new[] { typeof(Effecttem), typeof(ParticleSystem) } },
        { "ObstacleControl.obsPrefabList", new[] { typeof(Obstem) } },
        { "Road.matchingRoadList", new[] { typeof(RoadPerfad) } },
        { "MainDlg.skinInfoList", new[] { typeof(SkinInfo) } },
        { "MergeDlg.skinInfoList", new[] { typeof(SkinInfo) } },
        { "MergeDlg.ball", new[] { typeof(RectTransform), typeof(Image), typeof(Animator), typeof(DragOnPic) } },
        { "MergeDlg.image3", new[] { typeof(Animation) } },
        { "MergeDlg.image4", new[] { typeof(Animation) } },
        { "MergeDlg.giftBox", new[] { typeof(RectTransform) } },
        { "ReadyDlg.levelItem", new[] { typeof(RectTransform) } },
        { "RecommendInfo.item", new[] { typeof(RectTransform), typeof(RecItem) } },
        { "WordAnimPool.wordAnimPrefab", new[] { typeof(Text) } },
        { "ChoosePointDlg.pointInfos", new[] { typeof(Image), typeof(Button) } },
        { "TypeBallBtn.showBall", new[] { typeof(MeshRenderer) } },
        { "TypeDlg.GetSuipianBtn", new[] { typeof(Button) } },
        { "TypeDlg.GetSkinBtn", new[] { typeof(Button) } },
        { "TypeDlg.CloseTipBtn", new[] { typeof(Button) } },
        { "RunIngDlg2.daojishi", new[] { typeof(Animation), typeof(DojishiEvent), typeof(PlayAutomatically) } },
        { "RunIngCheckpointInfo.collectHaveNum", new[] { typeof(Animation) } },
        { "RunIngCheckpointInfo.jumpNumT", new[] { typeof(Animation) } },
        { "CheckpointRunDlg.praise", new[] { typeof(Animation) } },
    };

    // The clips the jobs wait for, by the field of the Animation's object: name, length, events.
    private static readonly Dictionary<string, (string name, float length, (float, string)[] events)> Clips = new Dictionary<string, (string, float, (float, string)[])>
    {
        // the revive countdown: 3, 2, Go, then Go() resumes the run
        { "RunIngDlg2.daojishi", ("daojishi", 3f, new[] { (0f, "PlayThreeSound"), (1f, "PlayTwoSound"), (2f, "PlayGoSound"), (3f, "Go") }) },
        // the race's 3-2-1 before UIControl.StartGame (DaojishiControl waits for it to end)
        { "DaojishiControl.daojishiAnima", ("daojishi", 3f, new (float, string)[0]) },
        // the reward box opening: the popup reads what it shows (isThreeShow) when the clip ends
        { "OpenBoxTip.openAnima", ("lihe_kai", 1f, new (float, string)[0]) },
    };

    // The handler the scene wires to each button of these classes (Button.onClick).
    private static readonly Dictionary<Type, string> Wires = new Dictionary<Type, string>
    {
        { typeof(PointInfo), "ChoosePoint" },
        { typeof(RandomChooseBtn), "RandomChoose" },
    };

    // Placeholders the scene keeps inactive until the code shows them (countdowns, tips).
    private static readonly HashSet<string> Hidden = new HashSet<string>
    {
        "RunIngDlg2.daojishi", "Player.daojishi", "UIControl.lastTime", "TypeDlg.NoSkinTip", "MergeDlg.Tip",
    };

    // The tags the merge drop reads (DragOnPic.OnEndDrag): a ball, a park, the sell area.
    private static readonly Dictionary<string, string> Tags = new Dictionary<string, string>
    {
        { "MergeDlg.ball", "ball" }, { "LayoutPark.parks", "park" }, { "MergeDlg.desObj", "des" },
    };

    // OtherPool's item of index i; item 0 is the ball the same-ball road lays, which the ball
    // collects by its tag and trigger (PlayerCollision "SamePlayerObj").
    private static void PooledItem(GameObject item, int i)
    {
        item.GetComponent<OtherItem>().id = i;
        if (i == 0)
        {
            item.tag = "SamePlayerObj";
            item.AddComponent<SphereCollider>();
        }
    }

    // The sounds the code plays by name, each a clip of one second.
    private static AudioClip[] Sounds(string names)
    {
        return names.Split(' ').Select(n => new AudioClip { name = n, length = 1f }).ToArray();
    }

    private static List<string> Texts(string text, int count)
    {
        return Enumerable.Range(1, count).Select(i => text + i).ToList();
    }

    private static readonly Dictionary<string, GameObject> s_Paths = new Dictionary<string, GameObject>();
    private static readonly Dictionary<string, GameObject> s_Made = new Dictionary<string, GameObject>();

    /// <summary>
    /// The builder of "Game5", registered with EngineHost.RegisterScene.
    /// </summary>
    public static void Build()
    {
        s_Paths.Clear();
        s_All = null;
        foreach (var (path, types) in Objects)
        {
            bool active = !path.StartsWith("!");
            string p = path.TrimStart('!');
            int slash = p.LastIndexOf('/');
            GameObject go = new GameObject(p.Substring(slash + 1), types);
            if (slash >= 0)
            {
                go.transform.SetParent(s_Paths[p.Substring(0, slash)].transform);
            }
            go.SetActive(active);
            s_Paths[p] = go;
        }
        SkinShop();
        LoadConfigs(Find<ConfigList>());
        s_Made.Clear();
        s_Made["Road.jumpObj"] = JumpPlatform();
        for (int i = 0; i < AllComponents().Count; i++)
        {
            Fill(AllComponents()[i], AllComponents()[i].transform);
        }
        foreach (Component c in AllComponents().ToList())
        {
            string method;
            if (Wires.TryGetValue(c.GetType(), out method))
            {
                Component owner = c;
                c.GetComponent<Button>().onClick.AddListener(() => owner.GetType().GetMethod(method).Invoke(owner, null));
            }
        }
        // buttons the scene wires straight to a game method of another object: the race's prop
        // and egg buttons (the player's ball), the settings' avatars (each holds its check mark),
        // each skin tile's shard button (on its preview), the merge screen's ad buttons
        PlayerTrigger player = s_Paths["Player/Slide/Ball"].GetComponent<PlayerTrigger>();
        Wire(Find<RunDlg>().PropObj, "PropBtn", player.UseProp);
        Wire(Find<RunDlg>().EggsNum.gameObject, "EggsBtn", player.LayEggs);
        for (int i = 0; i < 3; i++)
        {
            int index = i;
            Avatar(Find<SetDlg>().checkImage[i], "Touxiang " + i, () => Find<SetDlg>().CheckTouxiang(index));
            Avatar(Find<SetTip>().checkImage[i], "Touxiang " + i, () => Find<SetTip>().CheckTouxiang(index));
        }
        foreach (TypeBallBtn tile in AllComponents().OfType<TypeBallBtn>())
        {
            Wire(tile.current.transform, "SkinBtn", tile.PayForSkin);
        }
        // the bottom bar's toggle that shows the wheel while it is on (UIControl.ResetToggles turns
        // it off: the wheel's close button, and the wheel itself once its prize shows)
        Toggle wheel = Find<UIControl>().Toggles[0];
        wheel.name = "TableTipToggle";
        wheel.onValueChanged.AddListener(Find<TableTip>().gameObject.SetActive);
        ShowCoinInfo coinInfo = Find<ShowCoinInfo>();
        Wire(coinInfo.transform, "DiamondAdBtn", coinInfo.ShowAdforDiamond);
        Wire(coinInfo.transform, "XinAdBtn", coinInfo.ShowAdforXin);
        // the arrows of the three carousels, the skin shop's lottery button, and the merge screen's
        // gift box, itself the button that opens it (each copy of the box opens itself)
        foreach (ScrollHelper carousel in AllComponents().OfType<ScrollHelper>())
        {
            Wire(carousel.transform, "LeftBtn", carousel.BtnLeftGo);
            Wire(carousel.transform, "RightBtn", carousel.BtnRightGo);
        }
        ScrollRectHelper skins = Find<ScrollRectHelper>();
        Wire(skins.transform, "LeftBtn", skins.BtnLeftGo);
        Wire(skins.transform, "RightBtn", skins.BtnRightGo);
        Wire(Find<TypeDlg>().transform, "LotteryBtn", Find<TypeDlg>().Lottery);
        GiftBox gift = Find<MergeDlg>().giftBox;
        EngineHost.AddPersistentListener(gift.gameObject.AddComponent<Button>().onClick, gift.CreateBall);
        // each ball of the skin shop at its own place: RotaryTable finds the ball its marquee stopped
        // on by position
        foreach (TypeBallBtn ball in AllComponents().OfType<TypeBallBtn>())
        {
            ball.transform.localPosition = new Vector3(100 * ball.ballID, 0, 0);
        }
        // each AI ball looks ahead for what blocks a lane (AIPlayer.OnTriggerEnter fills its
        // TriggerList): a box across the three lanes, AIPlayerTrigger.distance long, in front
        foreach (AIPlayer ai in AllComponents().OfType<AIPlayer>())
        {
            BoxCollider ahead = ai.gameObject.AddComponent<BoxCollider>();
            ahead.size = new Vector3(12, 2, ai.AIplayer.distance);
            ahead.center = new Vector3(0, 0, ai.AIplayer.distance / 2);
        }
        // what a finger swipes: each scroll view with a page a child of its content (the level
        // chooser has three levels in view, its two end children among them), and the rankings'
        // level bar, 660 long
        foreach (ScrollHelper carousel in AllComponents().OfType<ScrollHelper>())
        {
            Scrolls(carousel.GetComponent<ScrollRect>(), carousel.listItem, 1);
        }
        Scrolls(Find<ScrollRectPointControl>().GetComponent<ScrollRect>(), Find<ScrollRectPointControl>().listItem, 3);
        Scrolls(Find<ScrollRectHelper>().GetComponent<ScrollRect>(), Find<ScrollRectHelper>().listItem, 1);
        Scrollbar bar = Find<ScrollbarHelper>().scrollbar;
        ((RectTransform)bar.transform).sizeDelta = new Vector2(660, 20);
        bar.handleRect = (RectTransform)Find<ScrollbarHelper>().barPos;
        // the in-place countdown also resumes a paused run, so it plays while Time.timeScale is 0
        // (DojishiEvent.Go sets it back), as an animation set to unscaled time does
        Find<RunIngDlg2>().daojishi.GetComponent<Animation>().unscaledTime = true;
        RegisterResources();
        Net net = Find<Net>();
        net.url = ServerUrl;
        net.tjURL = ServerUrl;
        net.rcURL = ServerUrl;
    }

    /// <summary>
    /// Makes the object a button of that name whose onClick calls click.
    /// </summary>
    private static void Wire(GameObject go, string name, UnityEngine.Events.UnityAction click)
    {
        go.name = name;
        go.AddComponent<Button>().onClick.AddListener(click);
    }

    /// <summary>
    /// A new blank button of that name under parent whose onClick calls click.
    /// </summary>
    private static GameObject Wire(Transform parent, string name, UnityEngine.Events.UnityAction click)
    {
        GameObject go = (GameObject)Placeholders.Blank(typeof(GameObject), name, parent);
        Wire(go, name, click);
        return go;
    }

    /// <summary>
    /// An avatar button of that name in the check mark's place, holding the check mark.
    /// </summary>
    private static void Avatar(GameObject check, string name, UnityEngine.Events.UnityAction click)
    {
        check.transform.SetParent(Wire(check.transform.parent, name, click).transform);
    }

    /// <summary>
    /// A scroll view's content, a page 300 wide a child, and its view, inView pages wide.
    /// </summary>
    private static void Scrolls(ScrollRect scroll, GameObject content, int inView)
    {
        RectTransform rect = content.transform as RectTransform ?? content.AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(300 * content.transform.childCount, 300);
        ((RectTransform)scroll.transform).sizeDelta = new Vector2(300 * inView, 300);
        scroll.content = rect;
    }

    /// <summary>
    /// The prefabs the code loads by path, in their plainest form: only what the code reads of
    /// them. A path the code loads and finds nothing at gets an empty piece from the pools.
    /// </summary>
    private static void RegisterResources()
    {
        // the merge ball: DragOnPic asks its object for an Image, a RectTransform and an Animator
        GameObject tank = new GameObject("Tank", typeof(RectTransform), typeof(Image), typeof(Animator), typeof(DragOnPic));
        tank.tag = "ball";
        Fill(tank.GetComponent<DragOnPic>(), tank.transform);
        EngineHost.RegisterResource("TankUIPrefabs/Tank", tank);
        for (int i = 1; i <= 30; i++)
        {
            EngineHost.RegisterResource("TankSprites/" + i, new Sprite { name = i.ToString() });
        }
        // the level and war track (RoadControl): start, level pieces, and the finish line, a
        // trigger on the end layer with the Animator PlayerTrigger sends "isBack" to
        EngineHost.RegisterResource("Prefab/Road/RoadStart/RoadStart01", Piece("RoadStart01", false));
        EngineHost.RegisterResource("Prefab/CheckpointRoad/Road1", Piece("Road1", false));
        GameObject finish = Piece("RoadEnd01", false);
        Part(finish, "End", "Untagged", Layer.end, Vector3.zero, new Vector3(20, 10, 1), typeof(Animator));
        EngineHost.RegisterResource("Prefab/Road/RoadEnd/RoadEnd01", finish);
        // the endless road (Road): five start pieces, then pieces 100 long whose RoadEnd recycles
        // the piece passed and lays the next one; each ordinary piece has an obstacle in the
        // middle lane
        foreach (string name in "RoadStart02 RoadStart03 RoadStart04 RoadStart05 RoadStart06 RoadStart07 RoadStart08 RoadStart09 RoadStart10 RoadStart11".Split(' '))
        {
            EngineHost.RegisterResource("Prefab/Road/RoadStart/" + name, Piece(name, false));
        }
        foreach (string name in "RoadJump0 RoadJumpDown0 RoadJumpDown1 RoadJumpUp0 RoadJumpUp1 RoadPerfad03 RoadPerfad04".Split(' '))
        {
            EngineHost.RegisterResource("Prefab/Road/" + name, Piece(name, true));
        }
        foreach (string name in ("RoadPerfad3 RoadPerfad29 RoadPerfad32 RoadPerfad34 RoadPerfad35 RoadPerfad36 RoadPerfad101 RoadPerfad102 RoadPerfad103 RoadPerfad104 RoadPerfad105 "
            + "RoadPerfad106 RoadPerfad107 RoadPerfad201 RoadPerfad202 RoadPerfad203 RoadPerfad204 RoadPerfad301 RoadPerfad302 RoadPerfad303 RoadPerfad304 RoadPerfad305 RoadPerfad306 "
            + "RoadPerfad307 RoadPerfad308 RoadPerfad309 RoadPerfad310 RoadPerfad311 RoadPerfad312 RoadPerfad313 RoadPerfad314").Split(' '))
        {
            GameObject piece = Piece(name, true);
            Part(piece.GetComponent<RoadPerfad>().Obstacles.gameObject, "Obs", "Item_Obs", 0, new Vector3(0, 0.5f, 0), new Vector3(2, 2, 1));
            EngineHost.RegisterResource("Prefab/Road/" + name, piece);
        }
        // the same-ball road (CollectRoadNameConfig): three balls to collect in the middle lane
        GameObject collect = Piece("CollectRoad1", true);
        GameObject balls = Part(collect, "collectObj", "Untagged", 0, Vector3.zero, Vector3.zero, typeof(CollectObj));
        for (int i = 0; i < 3; i++)
        {
            Part(balls, "SamePlayerObj", "SamePlayerObj", 0, new Vector3(0, 0.5f, 20 * i - 20), Vector3.zero, typeof(SphereCollider), typeof(MeshRenderer));
        }
        collect.GetComponent<RoadPerfad>().collectObj = balls.transform;
        EngineHost.RegisterResource("Prefab/CheckpointRoad/CollectRoad/CollectRoad1", collect);
        // the word road (LettersRoadNameConfig): the letters of the word "AB" in the middle lane
        GameObject word = Piece("LettersRoad1", true);
        GameObject letters = Part(word, "letters", "Untagged", 0, Vector3.zero, Vector3.zero, typeof(Letters));
        for (int i = 0; i < 2; i++)
        {
            Part(letters, "LvSe", "LvSe", 0, new Vector3(0, 0.5f, 20 * i - 10), Vector3.zero, typeof(SphereCollider), typeof(LetterNum)).GetComponent<LetterNum>().letterNum = "AB".Substring(i, 1);
        }
        word.GetComponent<RoadPerfad>().letters = letters.transform;
        EngineHost.RegisterResource("Prefab/CheckpointRoad/LettersRoad/LettersRoad1", word);
    }

    /// <summary>
    /// A road piece 100 long: a RoadPerfad with the parent of its obstacles (PlayerCollision.Hide
    /// reads it); an endless one recycles the piece passed and lays the next from its RoadEnd.
    /// </summary>
    private static GameObject Piece(string name, bool endless)
    {
        GameObject piece = new GameObject(name, typeof(RoadPerfad));
        piece.GetComponent<RoadPerfad>().Obstacles = Part(piece, "Obstacles", "Untagged", 0, Vector3.zero, Vector3.zero).transform;
        if (endless)
        {
            Part(piece, "RoadEnd", "Untagged", 0, new Vector3(0, 0, 50), Vector3.zero, typeof(RoadEnd));
        }
        return piece;
    }

    /// <summary>
    /// A child with a tag and a layer at a local position; a size gives it a trigger box.
    /// </summary>
    private static GameObject Part(GameObject parent, string name, string tag, int layer, Vector3 at, Vector3 size, params Type[] types)
    {
        GameObject part = new GameObject(name, types);
        part.transform.SetParent(parent.transform);
        part.transform.localPosition = at;
        part.tag = tag;
        part.layer = layer;
        if (size != Vector3.zero)
        {
            part.AddComponent<BoxCollider>().size = size;
        }
        return part;
    }

    /// <summary>
    /// The skin shop's pages (TypeDlg.LeveList, ScrollRectHelper's pages): pages 0-3 hold the ball
    /// buttons of skins 0-10, 11-22, 23-34 and 35-46, each after one other child (skin n is child
    /// n + 1 of page 0); page 4 holds the props.
    /// </summary>
    private static void SkinShop()
    {
        GameObject pages = new GameObject("Pages", typeof(RectTransform));
        pages.transform.SetParent(s_Paths["Canvas_UI/TypeDlg/Scroll"].transform);
        s_Paths["Canvas_UI/TypeDlg/Scroll/Pages"] = pages;
        int[] first = { 0, 11, 23, 35, 47 };
        for (int page = 0; page < 5; page++)
        {
            GameObject go = new GameObject("Page " + page, typeof(RectTransform));
            go.transform.SetParent(pages.transform);
            s_Paths["Canvas_UI/TypeDlg/Scroll/Pages/Page " + page] = go;
            new GameObject("title", typeof(RectTransform)).transform.SetParent(go.transform);
            for (int id = first[page]; page < 4 && id < first[page + 1]; id++)
            {
                GameObject ball = new GameObject("Ball " + id, typeof(RectTransform), typeof(Image), typeof(Button), typeof(TypeBallBtn));
                ball.transform.SetParent(go.transform);
                ball.GetComponent<TypeBallBtn>().ballID = id;
                s_Paths["Canvas_UI/TypeDlg/Scroll/Pages/Page " + page + "/Ball " + id] = ball;
            }
        }
    }

    /// <summary>
    /// The jump platform Road pools (Road.jumpObj): a board the ball lands on ("TiaoBan", whose
    /// parent's parent is the JumpObj), its centre ("jump_xin") and a golden egg ("jindan"). The
    /// ball flies to the platform's point (JumpBallInfo), so the board's top lies a ball's radius
    /// below it: the ball lands at the centre, through the centre mark and the egg above it.
    /// </summary>
    private static GameObject JumpPlatform()
    {
        GameObject platform = new GameObject("JumpObj", typeof(JumpObj));
        platform.transform.SetParent(s_Paths["Prefabs"].transform);
        JumpObj jump = platform.GetComponent<JumpObj>();
        jump.tiaoBanObj = Part(platform, "tiaoBanObj", "Untagged", 0, Vector3.zero, Vector3.zero);
        Part(jump.tiaoBanObj, "TiaoBan", "TiaoBan", 0, new Vector3(0, -0.7f, 0), new Vector3(6, 0.5f, 3));
        jump.xin = Part(jump.tiaoBanObj, "xin", "jump_xin", 0, new Vector3(0, 0.3f, 0), new Vector3(0.5f, 0.5f, 0.5f), typeof(Animation));
        jump.jindan = Part(jump.tiaoBanObj, "jindan", "jindan", 0, new Vector3(0, 1, 0), new Vector3(0.5f, 0.5f, 0.5f));
        AllComponents().Add(jump);
        return platform;
    }

    private static List<Component> s_All;

    private static List<Component> AllComponents()
    {
        if (s_All == null)
        {
            s_All = new List<Component>();
            foreach (GameObject go in s_Paths.Values)
            {
                s_All.AddRange(go.transform.GetComponents<Component>().Where(c => c is MonoBehaviour));
            }
        }
        return s_All;
    }

    private static T Find<T>() where T : Component
    {
        return (T)AllComponents().FirstOrDefault(c => c is T);
    }

    /// <summary>
    /// Loads each ConfigList asset as Unity loads an asset: a new ScriptableObject, its serialized
    /// fields read from Config/NAME.json (JsonUtility's form), then its OnEnable.
    /// </summary>
    private static void LoadConfigs(ConfigList list)
    {
        foreach (FieldInfo field in typeof(ConfigList).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            AbstractConfig asset = (AbstractConfig)Activator.CreateInstance(type);
            asset.name = type.Name;
            JObject json = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Config", type.Name + ".json")));
            foreach (FieldInfo f in SerializedFields(type))
            {
                JToken value;
                if (json.TryGetValue(f.Name, out value))
                {
                    f.SetValue(asset, value.ToObject(f.FieldType));
                }
            }
            asset.OnEnable();
            field.SetValue(list, asset);
        }
    }

    private static IEnumerable<FieldInfo> SerializedFields(Type type)
    {
        for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)
                {
                    yield return f;
                }
            }
        }
    }

    /// <summary>
    /// Fills the component's serialized fields as the scene file would: a linked scene object, a
    /// data value, the scene's one instance of a game class, or a blank placeholder.
    /// </summary>
    private static void Fill(object owner, Transform at)
    {
        foreach (FieldInfo f in SerializedFields(owner.GetType()))
        {
            string key = f.DeclaringType.Name + "." + f.Name;
            string owned = s_Paths.FirstOrDefault(p => p.Value == at.gameObject).Key + ":" + key;
            Transform parent = PrefabFields.Contains(key) ? s_Paths["Prefabs"].transform : at;
            string links;
            Func<object> value;
            int count;
            object current = f.GetValue(owner);
            GameObject made;
            if (s_Made.TryGetValue(key, out made))
            {
                f.SetValue(owner, Of(made, f.FieldType));
            }
            else if (Links.TryGetValue(owned, out links) || Links.TryGetValue(key, out links))
            {
                f.SetValue(owner, Linked(f.FieldType, links.Split(',')));
            }
            else if (Values.TryGetValue(owned, out value) || Values.TryGetValue(key, out value))
            {
                f.SetValue(owner, value());
            }
            else if (Counts.TryGetValue(key, out count) && (current == null || ((IList)current).Count == 0))
            {
                f.SetValue(owner, BlankList(f.FieldType, f.Name, parent, count, key));
            }
            else if (current == null || current is UnityEngine.Object o && o == null)
            {
                f.SetValue(owner, Blank(f.FieldType, f.Name, parent, key, true));
            }
            else if (IsPlain(f.FieldType))
            {
                Fill(current, parent);
            }
        }
    }

    private static bool IsPlain(Type type)
    {
        return type.IsClass && type != typeof(string) && !typeof(UnityEngine.Object).IsAssignableFrom(type)
            && !typeof(IEnumerable).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
            && type.GetCustomAttribute<SerializableAttribute>() != null;
    }

    private static object Linked(Type type, string[] paths)
    {
        if (typeof(IList).IsAssignableFrom(type))
        {
            IList list = (IList)Activator.CreateInstance(type);
            Type item = type.GetGenericArguments()[0];
            foreach (string p in paths)
            {
                list.Add(Of(s_Paths[p], item));
            }
            return list;
        }
        return Of(s_Paths[paths[0]], type);
    }

    private static object Of(GameObject go, Type type)
    {
        if (type == typeof(GameObject))
        {
            return go;
        }
        if (type == typeof(Transform))
        {
            return go.transform;
        }
        return go.transform.GetComponents<Component>().First(type.IsInstanceOfType);
    }

    /// <summary>
    /// A blank value for a null field: the scene's one instance of a game class, a child holding a
    /// game component (filled in turn), a plain serializable class (filled in turn), or one of
    /// Placeholders' blanks.
    /// </summary>
    private static object Blank(Type type, string name, Transform parent, string key, bool shared)
    {
        if (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(UserData).Assembly)
        {
            Component one = shared ? Find(type) : null;
            if (one != null)
            {
                return one;
            }
            GameObject go = new GameObject(name, type);
            go.transform.SetParent(parent);
            Extra(go, key);
            Component made = (Component)Of(go, type);
            AllComponents().Add(made);
            return made;
        }
        if (IsPlain(type))
        {
            object plain = Activator.CreateInstance(type);
            Fill(plain, parent);
            return plain;
        }
        object blank = Placeholders.Blank(type, name, parent);
        if (blank is Component placed)
        {
            Extra(placed.gameObject, key);
        }
        else if (blank is GameObject placedObject)
        {
            Extra(placedObject, key);
        }
        return blank;
    }

    private static Component Find(Type type)
    {
        return AllComponents().FirstOrDefault(c => type.IsInstanceOfType(c) && !InPrefabs(c.transform));
    }

    private static bool InPrefabs(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            if (t == s_Paths["Prefabs"].transform)
            {
                return true;
            }
        }
        return false;
    }

    private static void Extra(GameObject go, string key)
    {
        if (Hidden.Contains(key))
        {
            go.SetActive(false);
        }
        string tag;
        if (Tags.TryGetValue(key, out tag))
        {
            go.tag = tag;
        }
        int children;
        if (Children.TryGetValue(key, out children))
        {
            for (int i = 0; i < children; i++)
            {
                new GameObject(key.Substring(key.IndexOf('.') + 1) + " " + i).transform.SetParent(go.transform);
            }
        }
        Type[] extra;
        if (Extras.TryGetValue(key, out extra))
        {
            foreach (Type t in extra)
            {
                object added = typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(t).Invoke(go, null);
                if (added is MonoBehaviour)
                {
                    AllComponents().Add((Component)added);
                }
            }
        }
        (string name, float length, (float, string)[] events) clip;
        if (Clips.TryGetValue(key, out clip))
        {
            go.GetComponent<Animation>().AddClip(clip.name, clip.length, clip.events);
        }
    }

    /// <summary>
    /// A list of count blank items named after the field ("field 0", "field 1", ...).
    /// </summary>
    private static IList BlankList(Type type, string name, Transform parent, int count, string key)
    {
        IList list = type.IsArray ? Array.CreateInstance(type.GetElementType(), count) : (IList)Activator.CreateInstance(type);
        Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
        for (int i = 0; i < count; i++)
        {
            object blank = item.IsValueType ? Activator.CreateInstance(item) : Blank(item, name + " " + i, parent, key, false);
            Action<object, int> init;
            if (Items.TryGetValue(key, out init))
            {
                init(blank, i);
            }
            if (type.IsArray)
            {
                list[i] = blank;
            }
            else
            {
                list.Add(blank);
            }
        }
        return list;
    }
}
