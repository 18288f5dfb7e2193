/*
 * Builds and recycles the track ahead of the player in three flows: endless runs, config-driven
 * checkpoint roads for the same-ball and word modes, and floating boards for jump mode. InitInfo
 * picks the flow from UIControl's game mode. Each piece is made the same way: a prefab name is
 * chosen, Resources.Load supplies the template, and the Pool_Comp singleton keyed by that name
 * hands out an instance that is placed at the next Z slot. desObj retires the oldest road and
 * calls Create to add one at the far end, so the window of live roads stays the same length, and
 * desAll sends everything back to the pools. downNum accumulates each segment's decline, so every
 * piece starts at the height where the previous one ended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Comp;
using DG.Tweening;
using UnityEngine.UI;
using System.IO;
using JalveTia.Pool;

public class Road : BaseBehavior
{

    /// <summary>
    /// Assigned in OnInitFirst; the last Road to initialise wins.
    /// </summary>
    public static Road Instance;

    /// <summary>
    /// Counts desObj calls; desObj ignores the first call, and desAll sets this back to 0.
    /// </summary>
    public int num;

    /// <summary>
    /// The pool most recently chosen by Item, ItemRoad5 or a checkpoint or jump method. Every
    /// takeUnit call reads this field, so the pool-selecting step must run immediately before it.
    /// </summary>
    [Tooltip("组件对象池")]
    private Pool_Comp m_compPool;

    /// <summary>
    /// Start-segment prefab names, loaded from Prefab/Road/RoadStart/; ItemRoad5 picks one at
    /// random for each of the five opening pieces.
    /// </summary>
    [Header("无尽关卡起始路段前面300米的预制")]
    List<string> StartroadPrefabList2 = new List<string>() { "RoadStart02", "RoadStart03", "RoadStart04", "RoadStart05", "RoadStart06", "RoadStart07", "RoadStart08", "RoadStart09", "RoadStart10", "RoadStart11" };
    [Header("无尽的普通道路")]
    List<string> ordinaryRoadList2 = new List<string>() { "RoadPerfad3", "RoadPerfad29", "RoadPerfad32", "RoadPerfad34", "RoadPerfad35", "RoadPerfad36", "RoadPerfad101", "RoadPerfad102", "RoadPerfad103", "RoadPerfad104", "RoadPerfad105", "RoadPerfad106", "RoadPerfad107", "RoadPerfad201", "RoadPerfad202", "RoadPerfad203", "RoadPerfad204", "RoadPerfad301", "RoadPerfad302", "RoadPerfad303", "RoadPerfad304", "RoadPerfad305", "RoadPerfad306", "RoadPerfad307", "RoadPerfad308", "RoadPerfad309", "RoadPerfad310", "RoadPerfad311", "RoadPerfad312", "RoadPerfad313", "RoadPerfad314" };
    /// <summary>
    /// Chosen by Item when a segment's start Z minus 75 is a multiple of interval; choosing one
    /// also sets jiangliBool so the next segment comes from the reward list.
    /// </summary>
    [Header("无尽的跳跃路段")]
    List<string> jumpRoadList2 = new List<string>() { "RoadJump0", "RoadJumpDown0", "RoadJumpDown1", "RoadJumpUp0", "RoadJumpUp1" };//跳
    [Header("无尽的奖励路段")]
    List<string> rewardRoadList2 = new List<string>() { "RoadPerfad03", "RoadPerfad04" };//奖励

    /// <summary>
    /// Compared with (Z - 75) of each new endless segment. With 100-unit spacing starting at Z 375
    /// and deviation 0, the default 600 matches at Z 675, 1275, 1875 and so on.
    /// </summary>
    [Header("无尽中间隔多少米后生产跳跃路段")]
    public int interval = 600;

    [Header("收集相同球的时候最开始的两段道路")]
    public GameObject startRoad;
    [Header("主题模式最开始的两段道路")]
    public GameObject thermeStartRoad;
    [Header("单词模式的起始路段")]
    public GameObject wordStartRoad;
    [Header("是否用测试路段")]
    public bool Test = false;
    [SerializeField, Tooltip("模板对象")]
    private GameObject roadPrefab;

    /// <summary>
    /// Holds the five opening segments from StartCreateFive; desObj never recycles these, only
    /// desAll does.
    /// </summary>
    public List<GameObject> road5List;
    /// <summary>
    /// Live road segments in ascending Z. The last entry gives the next segment's position, and
    /// desObj always removes index 0.
    /// </summary>
    public List<GameObject> roadList;

    [Header("跳跃特效")]
    public GameObject Tiao;
    [Header("跳跃特效列表")]
    public List<GameObject> JumpEffectList;

    [Header("历史最高纪录在道路上显示")]
    public MaxScore maxScore;
    [Header("教学路段")]
    public List<GameObject> TeachingRoad;

    /// <summary>
    /// Running height offset: each new segment is placed at -0.4 + downNum, and then its own
    /// decline is added. Example: a segment with decline -2 sits at -0.4, and the one after it sits
    /// at -2.4.
    /// </summary>
    [Header("道路下降的高度")]
    public float downNum = 0;

    /// <summary>
    /// Added to every computed Z slot, both in the fixed start layouts and in last-Z + 100
    /// chaining.
    /// </summary>
    [Header("道路往前为移动手米")]
    public float deviation = 0;

    protected override void OnInitFirst()
    {
        Instance = this;
        // Loads a template early; in endless mode roadList is empty or has no last entry yet, so
        // an ordinary segment is picked.
        Item(false);
    }

    protected override void OnInitSecond()
    {

    }

    protected override void OnUpdate()
    {

    }

    private void OnEnable()
    {

    }

    public void InitInfo()
    {
        // The list is replaced rather than cleared, so any objects still in it are only returned
        // to their pools if desAll ran first.
        roadList = new List<GameObject>();
        if (UserData._instance == null)
        {
            return;
        }
        if (UIControl._instance.gameMode == GameMode.EndlessGame)
        {

            // Clears any pending reward so the first generated segment cannot come from the reward
            // list.
            jiangliBool = false;
            // The five opening pieces cover Z 100 to 300; StartCreate then continues from Z 375.
            StartCreateFive();
            StartCreate();
        }
        else
        {
            if (UIControl._instance.gameMode == GameMode.SameBallGame || UIControl._instance.gameMode == GameMode.WordGame)
            {
                CheckpointStartRoad();
            }
            if (UIControl._instance.gameMode == GameMode.JumpGame)
            {
                StartJumpCreate();
            }
        }

    }

    /// <summary>
    /// 生产最开始的5个路段
    /// </summary>
    public void StartCreateFive()
    {

        // i runs from 1 to 5, giving Z 100, 150, 200, 250 and 300 (plus deviation), spaced 50
        // apart.
        for (int i = 1; i <= 5; i++)
        {
            ItemRoad5(i);
            float startZ = 100 + (i - 1) * 50 + deviation;
            RoadPerfad roadPerfad = m_compPool.takeUnit<RoadPerfad>();
            road5List.Add(roadPerfad.gameObject);
            roadPerfad.transform.localPosition = new Vector3(0, -0.4f, startZ);

            // These calls pass true as the last argument, which no other call in this file does.
            groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), false, "zhengChang", true);
            themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), false, "zhengChang", true);
        }
    }

    /// <summary>
    /// 生产全部路段
    /// </summary>
    public void StartCreate()
    {
        // Six segments at Z 375, 475, ..., 875 (plus deviation), each 100 long.
        for (int i = 1; i <= 6; i++)
        {

            float startZ = 375 + (i - 1) * 100 + deviation;

            // Chooses the prefab and sets m_compPool before takeUnit. For i = 1 roadList is empty,
            // so Item computes Z 0 and picks an ordinary segment.
            Item(true);

            RoadPerfad roadPerfad = m_compPool.takeUnit<RoadPerfad>();
            roadList.Add(roadPerfad.gameObject);
            roadPerfad.transform.localPosition = new Vector3(0, -0.4f + downNum, startZ);
            // A sloped segment updates downNum after it has been placed, so only the following
            // segments are shifted. Its ground and wall are built with the "down" or "up" variant.
            if (roadPerfad.GetComponent<RoadPerfad>().decline < 0)
            {
                downNum += roadPerfad.GetComponent<RoadPerfad>().decline;
                groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "down", false);
                themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "down", false);
            }
            if (roadPerfad.GetComponent<RoadPerfad>().decline > 0)
            {
                downNum += roadPerfad.GetComponent<RoadPerfad>().decline;
                groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "up", false);
                themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "up", false);
            }
            // Z - 75 is the quantity tested against interval; Item used the same test when it
            // chose this prefab, so the "ping" branch runs for the segment that came from the jump
            // list. Example: 675 - 75 = 600, and 600 % 600 == 0.
            startZ -= 75;
            if (startZ % interval == 0 && i != 0)
            {
                // Flat ground and wall at a jump position are only built when a theme is selected
                // and the segment has no slope.
                if (UserData._instance.themeId != 0)
                {
                    if (roadPerfad.GetComponent<RoadPerfad>().decline == 0)
                    {
                        groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "ping", false);
                        themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "ping", false);
                    }
                }
            }
            else
            {
                // Ordinary spacing: default ground and wall, added even when the slope branches
                // above have already run.
                groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), false, "zhengChang", false);
                themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), false, "zhengChang", false);
            }
            // Coins are placed after the segment's position and ground are final.
            roadPerfad.GetComponent<RoadPerfad>().CreateCoin();
        }
    }

    public void Create()
    {
        // Only the endless branch below uses this choice; in checkpoint modes Item makes no
        // selection outside Test mode.
        Item(false);
        if (UIControl._instance.gameMode == GameMode.EndlessGame)
        {
            RoadPerfad roadPerfad = m_compPool.takeUnit<RoadPerfad>();
            // Chains 100 units past the last live segment, matching the spacing of StartCreate.
            float startZ = roadList[roadList.Count - 1].transform.localPosition.z + 100 + deviation;
            roadList.Add(roadPerfad.gameObject);
            roadPerfad.transform.localPosition = new Vector3(0, -0.4f + downNum, startZ);
            if (roadPerfad.GetComponent<RoadPerfad>().decline < 0)
            {
                Debug.Log("下落..");
                downNum += roadPerfad.GetComponent<RoadPerfad>().decline;
                groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "down", false);
                themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "down", false);
            }
            if (roadPerfad.GetComponent<RoadPerfad>().decline > 0)
            {
                Debug.Log("上升..");
                downNum += roadPerfad.GetComponent<RoadPerfad>().decline;
                groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "up", false);
                themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "up", false);
            }
            startZ -= 75;
            // Same jump-position test that Item just applied when choosing the prefab for this Z.
            if (startZ % interval == 0)
            {
                if (UserData._instance.themeId != 0)
                {
                    if (roadPerfad.GetComponent<RoadPerfad>().decline == 0)
                    {
                        Debug.Log("平..");
                        groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "ping", false);
                        themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), true, "ping", false);
                    }
                }
            }
            else
            {
                groundPool.Create(roadPerfad.GetComponent<RoadPerfad>(), false, "zhengChang", false);
                themeWallPool.Create(roadPerfad.GetComponent<RoadPerfad>(), false, "zhengChang", false);
            }
            roadPerfad.GetComponent<RoadPerfad>().CreateCoin();
        }
        else if (UIControl._instance.gameMode == GameMode.SameBallGame || UIControl._instance.gameMode == GameMode.WordGame)
        {
            // Checkpoint modes cycle through the configured road names instead of choosing at
            // random. In jump mode nothing is created here.
            CheckpointCreateNext();
        }
    }

    public void desObj()
    {
        // Counted before the empty check, so calls made while roadList is empty still advance num.
        num++;
        if (roadList.Count == 0)
        {
            return;
        }
        // The first call after a reset only counts; recycling starts with the second call.
        if (num <= 1)
        {
            return;
        }
        // Returns the oldest segment to its pool and drops it from the list, keeping roadList
        // ordered by Z.
        roadList[0].GetComponent<RoadPerfad>().restore();
        roadList.Remove(roadList[0]);

        // Retires the oldest ground and wall items alongside the road, if those lists have any.
        if (groundPool.groundItemList.Count != 0)
        {
            groundPool.groundItemList[0].restore();
            groundPool.groundItemList.Remove(groundPool.groundItemList[0]);
        }

        if (themeWallPool.wallsItemList.Count != 0)
        {
            themeWallPool.wallsItemList[0].restore();
            themeWallPool.wallsItemList.Remove(themeWallPool.wallsItemList[0]);
        }

        // Adds one segment at the far end, so the number of live roads stays the same.
        Create();
    }

    public void desAll()
    {
        // Puts the diamond chance back to its minimum step (32 out of 1000) for the next run.
        randNum = 32;
        num = 0;
        for (int i = 0; i < roadList.Count; i++)
        {
            roadList[i].GetComponent<RoadPerfad>().restore();
        }
        for (int i = 0; i < road5List.Count; i++)
        {
            road5List[i].GetComponent<RoadPerfad>().restore();
        }
        for (int i = 0; i < jumpPointList.Count; i++)
        {
            if (jumpPointList[i].GetComponent<JumpObj>() != null)
            {
                jumpPointList[i].GetComponent<JumpObj>().restore();
            }
        }

        if (OtherPool._instance != null)
        {
            OtherPool._instance.desAll();
        }

        if (WordAnimPool._instance != null)
        {
            WordAnimPool._instance.DesAll();
        }

        if (ThemeWallPool._instance != null)
        {
            ThemeWallPool._instance.desAll();
        }

        if (GroundPool._instance != null)
        {
            GroundPool._instance.desAll();
        }
        // Fresh lists replace the old ones after their objects have been restored. roadList is
        // left for InitInfo to replace.
        road5List = new List<GameObject>();
        jumpPointList = new List<Transform>();
    }


    string part = "";
    string _name = "";
    public GroundPool groundPool;
    public ThemeWallPool themeWallPool;
    private string Path1 = "Prefab/CheckpointRoad/";
    /// <summary>
    /// 随机生成路段
    /// </summary>
    public void ItemRoad5(int i)
    {
        int ind = 0;
        // Random.Range with int bounds excludes the upper bound, so every index in the list is
        // possible.
        ind = UnityEngine.Random.Range(0, StartroadPrefabList2.Count);
        part = "Prefab/Road/RoadStart/" + StartroadPrefabList2[ind];//Prefab/Road/RoadStart/RoadStart02
        UnityEngine.Object obj = Resources.Load(part);
        _name = StartroadPrefabList2[ind];
        // One pool per prefab name, so takeUnit then returns instances of this start piece; the
        // parameter i plays no part.
        m_compPool = Singletons.Get<Pool_Comp>(_name);
        m_compPool.getList<RoadPerfad>().setTemplate(obj);
    }
    /// <summary>
    /// 随机生成路段
    /// </summary>
    public void Item(bool startBool)
    {
        // Test mode uses the single inspector prefab for every segment, in every game mode.
        if (Test && roadPrefab != null)
        {
            m_compPool = Singletons.Get<Pool_Comp>("Pool_comps");
            m_compPool.getList<RoadPerfad>().setTemplate(roadPrefab);
        }
        else
        {
            if (UserData._instance == null)
            {
                return;
            }
            if (UIControl._instance.gameMode == GameMode.EndlessGame)
            {
                // The default choice; the checks below can swap in the reward or the jump list.
                List<string> arr = ordinaryRoadList2;

                int ind = 0;
                float startZ = 0;
                // Predicts the Z of the segment about to be placed, using the same rule as
                // StartCreate and Create.
                if (roadList.Count >= 1)
                {
                    startZ = roadList[roadList.Count - 1].transform.localPosition.z + 100 + deviation;
                }
                if (startZ != 0)
                {
                    // A reward list chosen here is overridden if this same Z is also a jump
                    // position, because the jump check runs afterwards.
                    if (jiangliBool)
                    {
                        arr = rewardRoadList2;
                        jiangliBool = false;
                    }
                    // Example: last Z 575 gives 675, minus 75 is 600, which matches the default
                    // interval, so a jump segment is chosen and the next segment will be a reward.
                    startZ -= 75;
                    if (startZ % interval == 0)
                    {
                        arr = jumpRoadList2;
                        jiangliBool = true;
                    }
                }

                // Picks uniformly within whichever list was selected.
                ind = UnityEngine.Random.Range(0, arr.Count);
                part = "Prefab/Road/" + arr[ind];
                UnityEngine.Object obj = Resources.Load(part);
                _name = arr[ind];
                // Leaves the chosen pool in m_compPool for the caller's next takeUnit.
                m_compPool = Singletons.Get<Pool_Comp>(_name);
                m_compPool.getList<RoadPerfad>().setTemplate(obj);
            }
        }
    }


    public void JumpEffect()
    {
    }

    public void ShowMaxScore()
    {

    }


    private bool jiangliBool = false;
    [Header("匹配模式中的跳板")]
    public GameObject matchingJumpObj;

    private IEnumerator loadAsset()
    {
        // Waits two seconds before loading anything, so the loads do not start as soon as the
        // coroutine is launched.
        yield return new WaitForSeconds(2f);
        string path = "";
        string path1 = "";
        string path2 = "";
        //预加载特效
        for (int m = 0; m < 3; m++)
        {
            if (m == 0)
            {
                path2 = Path1 + "Type0/";
            }
            if (m == 1)
            {
                path2 = Path1 + "Type1/";
            }
            if (m == 2)
            {
                path2 = Path1 + "Type2/";
            }
            // Loads 3 types × 12 groups × 10 items = 360 paths of the form TypeM/n/n_i; the loaded
            // objects are not stored.
            for (int n = 0; n < 12; n++)
            {
                path = path2 + n.ToString() + "/" + n.ToString() + "_";
                for (int i = 0; i < 10; i++)
                {
                    path1 = path + i.ToString();
                    UnityEngine.Object obj = Resources.Load(path1, typeof(GameObject)) as GameObject;
                }
            }
        }
    }

    /// <summary>
    /// Word模式 起始模块路段生产
    /// </summary>
    public void CheckpointStartRoad()
    {
        string exceptPart = "Prefab/CheckpointRoad/";
        // Restarting the cursor at 0 here keeps the road order the same from one start to the
        // next.
        alreadyRoadId = 0;
        List<string> arr = new List<string>();
        if (UIControl._instance.gameMode == GameMode.SameBallGame)
        {
            CollectRoadNameConfig roadNameConfig = ConfigList._instance.CollectRoadNameConfig;
            arr = roadNameConfig.GetInfo(UserData._instance.sameBallCheckPointId).collectRoad;
            exceptPart = "Prefab/CheckpointRoad/CollectRoad/";
        }
        else if (UIControl._instance.gameMode == GameMode.WordGame)
        {
            int checkpointIds = UserData._instance.wordGameCheckPointId;
            LettersRoadNameConfig roadNameConfig = ConfigList._instance.LettersRoadNameConfig;
            arr = roadNameConfig.GetInfo(checkpointIds).lettersRoad;
            exceptPart = "Prefab/CheckpointRoad/LettersRoad/";
        }
        // Places every configured road once, in order. When the loop ends the wrap below leaves
        // alreadyRoadId at 0, so CheckpointCreateNext starts again from the first name.
        for (int i = 0; i < arr.Count; i++)
        {
            string part1 = exceptPart;
            // Example with 3 names: the cursor goes 1, then 2, then 3, which wraps to 0.
            alreadyRoadId += 1;
            if (alreadyRoadId >= arr.Count)
            {
                alreadyRoadId = 0;
            }
            part1 += arr[i];
            UnityEngine.Object obj = Resources.Load(part1);
            _name = arr[i];
            m_compPool = Singletons.Get<Pool_Comp>(_name);
            m_compPool.gameObject.SetActive(true);
            m_compPool.getList<RoadPerfad>().setTemplate(obj);
            float startZ = 0;
            // Example with deviation 0: i = 0, 1, 2 give Z 125, 225, 325, spaced 100 apart.
            startZ = 225 + (i - 1) * 100 + deviation;
            RoadPerfad roadPerfad = m_compPool.takeUnit<RoadPerfad>();
            roadList.Add(roadPerfad.gameObject);
            roadPerfad.transform.localPosition = new Vector3(0, -0.4f + downNum, startZ);
            // Height follows the same downNum rule as endless mode, but no ground or wall pieces
            // are built in these modes.
            if (roadPerfad.GetComponent<RoadPerfad>().decline < 0)
            {
                downNum += roadPerfad.GetComponent<RoadPerfad>().decline;
            }
            if (roadPerfad.GetComponent<RoadPerfad>().decline > 0)
            {
                downNum += roadPerfad.GetComponent<RoadPerfad>().decline;
            }
            // Info is called once the segment has its final position.
            roadPerfad.GetComponent<RoadPerfad>().Info();
        }
    }

    /// <summary>
    ///  Word模式  随机生成道路
    /// </summary>
    public void CheckpointCreateNext()
    {
        string exceptPart = "Prefab/CheckpointRoad/";
        List<string> arr = new List<string>();
        if (UIControl._instance.gameMode == GameMode.SameBallGame)
        {
            CollectRoadNameConfig roadNameConfig = ConfigList._instance.CollectRoadNameConfig;
            arr = roadNameConfig.GetInfo(UserData._instance.sameBallCheckPointId).collectRoad;
            exceptPart = "Prefab/CheckpointRoad/CollectRoad/";
        }
        else if (UIControl._instance.gameMode == GameMode.WordGame)
        {
            int checkpointIds = UserData._instance.wordGameCheckPointId;
            LettersRoadNameConfig roadNameConfig = ConfigList._instance.LettersRoadNameConfig;
            arr = roadNameConfig.GetInfo(checkpointIds).lettersRoad;
            exceptPart = "Prefab/CheckpointRoad/LettersRoad/";
        }
        // Wraps before indexing, so the names repeat in order. The method needs a non-empty name
        // list and at least one road already in roadList.
        if (alreadyRoadId >= arr.Count)
        {
            alreadyRoadId = 0;
        }
        int ind = alreadyRoadId;
        exceptPart = exceptPart + arr[ind];
        // Advances after reading, so the next call takes the following name.
        alreadyRoadId += 1;
        UnityEngine.Object obj = Resources.Load(exceptPart);
        _name = arr[ind];
        m_compPool = Singletons.Get<Pool_Comp>(_name);
        m_compPool.getList<RoadPerfad>().setTemplate(obj);

        RoadPerfad roadPerfad = m_compPool.takeUnit<RoadPerfad>();
        // Z is read before the new object is added, so it chains from the previous last road.
        float startZ = roadList[roadList.Count - 1].transform.localPosition.z + 100 + deviation;
        roadList.Add(roadPerfad.gameObject);
        roadPerfad.transform.localPosition = new Vector3(0, -0.4f + downNum, startZ);
        if (roadPerfad.GetComponent<RoadPerfad>().decline < 0)
        {
            downNum += roadPerfad.GetComponent<RoadPerfad>().decline;
        }
        if (roadPerfad.GetComponent<RoadPerfad>().decline > 0)
        {
            downNum += roadPerfad.GetComponent<RoadPerfad>().decline;
        }
        roadPerfad.GetComponent<RoadPerfad>().Info();
    }
    [Header("JumpBallInfo节点")]
    public JumpBallInfo jumpBallInfo;
    [Header("跳跃模式生成的点的列表")]
    public List<Transform> jumpPointList;
    [Header("跳跃模式中的跳板")]
    public GameObject jumpObj;

    [Header("关卡")]
    private int _checkpointId = 0;

    [Header("每个跳板之间的距离")]
    private int _jumpObjDis = 9;
    private int _jumpObjSizeRandom1 = 0;
    private int _jumpObjSizeRandom2 = 0;
    /// <summary>
    /// Cursor into the checkpoint road-name list, shared by CheckpointStartRoad and
    /// CheckpointCreateNext.
    /// </summary>
    private int alreadyRoadId;
    private int nameId;
    /// <summary>
    /// Diamond chance out of 1000 for the next board. It starts at 85, goes back to 32 after a
    /// diamond or desAll, and doubles after each miss up to 1000.
    /// </summary>
    int randNum = 85;
    private int jumpDisRandom1 = 0;
    private int jumpDisRandom2 = 0;
    [Header("显示的板子的类型near近的，far远的")]
    private string jumpObjType = "near";

    /// <summary>
    /// 跳跃模式起始道路
    /// </summary>
    public void StartJumpCreate()
    {
        nameId = 0;
        // Nine opening boards, named 1 to 9, at Z -9, -2, 5, ..., 47 (7 apart).
        for (int i = 1; i < 10; i++)
        {
            nameId += 1;
            m_compPool = Singletons.Get<Pool_Comp>("Pool_JumpObj");
            m_compPool.getList<JumpObj>().setTemplate(jumpObj);
            float startZ = -9 + (i - 1) * 7;
            JumpObj jumpObjs = m_compPool.takeUnit<JumpObj>();
            jumpPointList.Add(jumpObjs.gameObject.transform);
            jumpObjs.transform.localPosition = new Vector3(0, 0.2f, startZ);
            jumpObjs.name = nameId.ToString();
            // Random.Range with float bounds, so the board's sideways offset can be anywhere from
            // -2.4 to 2.4.
            float Xnum = UnityEngine.Random.Range(-2.4f, 2.4f);
            jumpObjs.GetComponent<JumpObj>().tiaoBanObj.transform.localPosition = new Vector3(Xnum, 0, 0);
            jumpObjs.GetComponent<JumpObj>().xin.transform.localScale = new Vector3(1, 1, 1);
            //带钻石几率计算
            if (UnityEngine.Random.Range(0, 1000) < randNum)
            {
                // A diamond appears when a roll from 0 to 999 is below randNum, and the chance
                // then falls back to 32.
                randNum = 32;
                jumpObjs.GetComponent<JumpObj>().jindan.SetActive(true);
            }
            else
            {
                // Example of misses from 32: 64, 128, 256, 512, then 1024 capped to 1000. At 1000
                // every roll is below the limit, so the sixth board after a diamond is certain to
                // get one.
                randNum *= 2;
                if (randNum >= 1000)
                {
                    randNum = 1000;
                }
                jumpObjs.GetComponent<JumpObj>().jindan.SetActive(false);
            }
        }
        // The first board becomes the ball's initial target.
        jumpBallInfo.endPoint = jumpPointList[0];
    }

    /// <summary>
    /// 跳跃模式随机生成跳板
    /// </summary>
    public void JumpCreateNext()
    {


        // nameId continues from StartJumpCreate's count of 9. The board numbered jumpNum - 1 sets
        // jumpBool, and no board numbered jumpNum or higher is created.
        nameId += 1;
        if (nameId == UserData._instance.jumpNum - 1)
        {
            UserData._instance.jumpBool = true;
        }
        if (nameId >= UserData._instance.jumpNum)
        {
            return;
        }
        _checkpointId = UserData._instance.jumpCheckpointId;
        JumpConfig jumpConfig = ConfigList._instance.JumpConfig;
        _jumpObjSizeRandom1 = jumpConfig.GetInfo(_checkpointId).JumpObjSizeRandom;
        _jumpObjSizeRandom2 = UnityEngine.Random.Range(0, 100);
        float _jumpObjSize = 1;
        // The roll is 0 to 99 and the test is <=, so a config value of 30 matches 31 of 100
        // outcomes; a value of 0 turns resizing off.
        if (_jumpObjSizeRandom2 <= _jumpObjSizeRandom1 && _jumpObjSizeRandom1 != 0)
        {
            _jumpObjSize = UnityEngine.Random.Range(jumpConfig.GetInfo(_checkpointId).JumpObjSize[0], jumpConfig.GetInfo(_checkpointId).JumpObjSize[1]);
        }
        // Base gap for this board, drawn from the configured range; the far roll below can replace
        // it.
        _jumpObjDis = UnityEngine.Random.Range(jumpConfig.GetInfo(_checkpointId).JumpObjDis[0], jumpConfig.GetInfo(_checkpointId).JumpObjDis[1]);

        m_compPool = Singletons.Get<Pool_Comp>("Pool_JumpObj");
        m_compPool.getList<JumpObj>().setTemplate(jumpObj);
        // Places the jump pool under this Road's transform.
        m_compPool.transform.parent = transform;


        JumpObj jumpObjs = m_compPool.takeUnit<JumpObj>();
        jumpDisRandom1 = jumpConfig.GetInfo(_checkpointId).JumpDisRandom;
        jumpDisRandom2 = UnityEngine.Random.Range(0, 100);
        // A "far" result replaces the random gap with JumpDisFar. The previous board is told the
        // type, so it shows what kind of gap comes after it.
        if (jumpDisRandom2 <= jumpDisRandom1 && jumpDisRandom1 != 0)
        {
            jumpObjType = "far";
            //距离增加
            _jumpObjDis = jumpConfig.GetInfo(_checkpointId).JumpDisFar;
        }
        else
        {
            jumpObjType = "near";
        }
        if (jumpPointList.Count != 0)
        {
            jumpPointList[jumpPointList.Count - 1].gameObject.GetComponent<JumpObj>().ShowJumpType(jumpObjType);
        }
        // Needs at least one earlier board, which StartJumpCreate always provides; the new board
        // goes _jumpObjDis beyond the last one.
        float startZ1 = jumpPointList[jumpPointList.Count - 1].transform.position.z + _jumpObjDis;
        jumpPointList.Add(jumpObjs.gameObject.transform);
        jumpObjs.transform.localPosition = new Vector3(0, 0.2f, startZ1);
        jumpObjs.name = nameId.ToString();
        // Move receives the size chosen above, which is 1 unless the resize roll succeeded.
        jumpObjs.GetComponent<JumpObj>().Move(_jumpObjSize);
        jumpObjs.GetComponent<JumpObj>().xin.transform.localScale = new Vector3(1, 1, 1);
        //带钻石几率计算
        if (UnityEngine.Random.Range(0, 1000) < randNum)
        {
            randNum = 32;
            jumpObjs.GetComponent<JumpObj>().jindan.SetActive(true);
        }
        else
        {
            randNum *= 2;
            if (randNum >= 1000)
            {
                randNum = 1000;
            }
            jumpObjs.GetComponent<JumpObj>().jindan.SetActive(false);
        }

    }

    [Header("匹配道路的路段列表")]
    public List<GameObject> matchingRoadList;

}
