/*
 * Builds a track along z through an order of calls. CreateStart resets everything and places the
 * 50-long start. CreateCheckpoint or CreateWarMode then appends 100-long segments, and CreateEnd
 * places the finish. Two shared fields carry the track's tail: endZ is its z position and downNum
 * its height, and each placement adds a respawn marker there that is registered on the player and
 * on every AI. DesObjAll returns all pooled pieces and resets the tail to z = -25 and height 0.
 */
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Comp;
using JalveTia.Pool;

/// <summary>
/// 关卡模式和对战模式的赛道：起点、中间的路段、终点依次接在赛道末尾。路段从对象池里取，
/// 地面和侧墙由 GroundPool、ThemeWallPool 生成，路段上的障碍物和道具由 ObstacleControl 生成；
/// 每段路的终点记一个复活点，玩家和AI死亡后在已经通过的最近一个复活点复活。
/// </summary>
public class RoadControl : MonoBehaviour
{
    public static RoadControl _instance;

    [Tooltip("组件对象池")]
    private Pool_Comp m_compPool;

    //关卡路段的路径，路段按难度命名 Road1 到 Road4，和 RoadInfo 的列一致
    private string checkpointPath = "Prefab/CheckpointRoad/";

    [Header("生成的路段列表")]
    public List<GameObject> roadList = new List<GameObject>();
    [Header("每段路段的终点，最后一个是终点线")]
    public List<GameObject> roadEndPosfList = new List<GameObject>();

    //道路下降的高度，之后的路段都接在这个高度上
    private float downNum = 0;
    //当前赛道末尾的位置，起点路段的中心在 z = 0
    private float endZ = -25;

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 起点：先回收上一条赛道，起点路段长50，中心在球出发的 z = 0
    /// </summary>
    public void CreateStart()
    {
        DesObjAll();
        UnityEngine.Object obj = Resources.Load("Prefab/Road/RoadStart/RoadStart01");
        // endZ starts at -25, so the start piece is centred at 0; after endZ += 50 the tail is at
        // 25.
        CreateRoad(obj, "RoadStart01", endZ + 25, true);
        endZ += 50;
        AddEndPos();
    }

    /// <summary>
    /// 关卡路段：按当前关卡在 RoadConfig 里的配置，依次铺难度1到难度4的路段，每段长100
    /// </summary>
    public void CreateCheckpoint()
    {
        // The level id defaults to 0 when none is saved. The four counts say how many segments of
        // each difficulty to lay: counts 2,1,0,1 give four segments, taking the tail from 25 to 25
        // + 400 = 425.
        int currentPointID = GameData._instance.GetInt("currentPointID", 0);
        RoadInfo roadInfo = ConfigList._instance.RoadConfig.GetInfo(currentPointID);
        List<int> roadNums = new List<int>() { roadInfo.Road1, roadInfo.Road2, roadInfo.Road3, roadInfo.Road4 };
        for (int i = 0; i < roadNums.Count; i++)
        {
            string name = "Road" + (i + 1);
            // Loaded once per difficulty and reused as the pool template for every segment of that
            // difficulty.
            UnityEngine.Object obj = Resources.Load(checkpointPath + name);
            for (int j = 0; j < roadNums[i]; j++)
            {
                // The centre sits half a length past the tail, so the segment begins exactly at
                // endZ; with the tail at 25, the first segment is centred at 75.
                CreateRoad(obj, name, endZ + 50, false);
                endZ += 100;
                AddEndPos();
            }
        }
    }

    /// <summary>
    /// 对战路段：按 Road 上匹配道路的路段列表依次铺，每段长100
    /// </summary>
    public void CreateWarMode()
    {
        List<GameObject> arr = Road.Instance.matchingRoadList;
        for (int i = 0; i < arr.Count; i++)
        {
            // Each list entry is passed directly as the template and laid in list order.
            CreateRoad(arr[i], arr[i].name, endZ + 50, false);
            endZ += 100;
            AddEndPos();
        }
    }

    /// <summary>
    /// 终点：终点路段放在赛道末尾，终点线（终点层的触发器）就在这个位置
    /// </summary>
    public void CreateEnd()
    {
        UnityEngine.Object obj = Resources.Load("Prefab/Road/RoadEnd/RoadEnd01");
        // Unlike the other pieces, this one is placed at endZ itself, and endZ is not advanced, so
        // the last marker shares the end piece's z.
        CreateRoad(obj, "RoadEnd01", endZ, false);
        AddEndPos();
    }

    /// <summary>
    /// 回收整条赛道：路段、障碍物和道具、地面、侧墙回到各自的对象池，复活点清空
    /// </summary>
    public void DesObjAll()
    {
        for (int i = 0; i < roadList.Count; i++)
        {
            roadList[i].GetComponent<RoadPerfad>().restore();
        }
        roadList = new List<GameObject>();

        // The obstacle, ground and wall owners are cleared only when their instance exists.
        if (ObstacleControl._instance != null)
        {
            ObstacleControl._instance.DesObjAll();
        }

        if (GroundPool._instance != null)
        {
            GroundPool._instance.desAll();
        }

        if (ThemeWallPool._instance != null)
        {
            ThemeWallPool._instance.desAll();
        }

        for (int i = 0; i < roadEndPosfList.Count; i++)
        {
            Destroy(roadEndPosfList[i]);
        }
        roadEndPosfList = new List<GameObject>();
        // The respawn lists are rebuilt empty, so the markers from AddEndPos calls made after this
        // reset are the only ones the player and AIs hold.
        Player._instance.relivePos = new List<Transform>();
        for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
        {
            UIControl._instance.AIPlayers[i].relivePos = new List<Transform>();
        }

        // Resetting the tail to -25 and the height to 0 is what lets the next CreateStart centre
        // the start at z = 0.
        downNum = 0;
        endZ = -25;
    }

    /// <summary>
    /// 从路段自己的对象池里取一段放在 z 处，生成它的地面、侧墙和障碍物
    /// </summary>
    void CreateRoad(UnityEngine.Object obj, string name, float z, bool startRoad)
    {
        // The m_compPool field is overwritten on every call and read only within this method.
        m_compPool = Singletons.Get<Pool_Comp>(name);
        m_compPool.getList<RoadPerfad>().setTemplate(obj);
        m_compPool.transform.parent = transform;
        m_compPool.transform.localPosition = Vector3.zero;

        RoadPerfad roadPerfad = m_compPool.takeUnit<RoadPerfad>();
        roadList.Add(roadPerfad.gameObject);
        // A segment sits at the drop accumulated before it. If an earlier segment had decline -2,
        // this one sits at y = -0.4 + -2 = -2.4; its own decline then shifts the segments that
        // follow.
        roadPerfad.transform.localPosition = new Vector3(0, -0.4f + downNum, z);
        // 下降或者上升的路段，之后的路段都接在它的末端高度上
        if (roadPerfad.decline < 0)
        {
            downNum += roadPerfad.decline;
            GroundPool._instance.Create(roadPerfad, true, "down", startRoad);
            ThemeWallPool._instance.Create(roadPerfad, true, "down", startRoad);
        }
        else if (roadPerfad.decline > 0)
        {
            downNum += roadPerfad.decline;
            GroundPool._instance.Create(roadPerfad, true, "up", startRoad);
            ThemeWallPool._instance.Create(roadPerfad, true, "up", startRoad);
        }
        else
        {
            GroundPool._instance.Create(roadPerfad, false, "zhengChang", startRoad);
            ThemeWallPool._instance.Create(roadPerfad, false, "zhengChang", startRoad);
        }

        // 障碍物的父节点下每个点都有 ObsTypeChoose，按它选的类型生成障碍物、金币、电池和道具
        if (roadPerfad.obstaclesParent == null)
        {
            // A segment without an obstacles parent gets no obstacles, coins or items.
            return;
        }
        foreach (Transform child in roadPerfad.obstaclesParent)
        {
            // Every child under the parent is expected to carry ObsTypeChoose, whose fields pass
            // straight to CreateObs.
            ObsTypeChoose obsType = child.GetComponent<ObsTypeChoose>();
            ObstacleControl._instance.CreateObs(child, obsType.mType, obsType.obsMoveSpeed, obsType.obsMoveDistance, obsType.Timer, obsType.obsMoveDownSpeed);
        }
    }

    /// <summary>
    /// 在赛道末尾放一个复活点，玩家和AI都记下
    /// </summary>
    void AddEndPos()
    {
        Transform endPos = CompUtil.Create(transform, "roadEndPos");
        // The marker sits at the tail z and the current drop height, without the -0.4 offset that
        // segments use.
        endPos.localPosition = new Vector3(0, downNum, endZ);
        roadEndPosfList.Add(endPos.gameObject);
        // The same Transform is added to the player's list and to every AI's list in creation
        // order, so index i names the same marker for all of them.
        Player._instance.relivePos.Add(endPos);
        for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
        {
            UIControl._instance.AIPlayers[i].relivePos.Add(endPos);
        }
    }
}
