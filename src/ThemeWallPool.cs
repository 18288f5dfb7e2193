/*
 * Spawns themed side-wall pieces for road segments from per-prefab object pools and hands them all
 * back on request. Create picks a prefab from a theme table indexed by UserData themeId minus one
 * and by a variant index. It then fetches the pool registered under that prefab's name, takes a
 * unit from it at the segment's ground position, and records the unit in one of two lists
 * depending on whether the segment is a start segment. desAll restores every recorded unit and
 * leaves both lists empty.
 */
using System.Collections.Generic;
using UnityEngine;
using JalveTia;
using JalveTia.Comp;
using JalveTia.Pool;

public class ThemeWallItem : Pooled_BehaviorUnit {
    protected override void OnInitFirst()
    {

    }

    protected override void OnInitSecond()
    {

    }

    // Update is called once per frame
    protected override void OnUpdate()
    {
        
    }

    private void OnEnable()
    {
     
    }

    public override void restore()
    {
        base.restore();
    }

    public void Info(GameObject obj)
    {

    }
}

[System.Serializable]
public class WallsType
{
    public List<GameObject> wallObj;
}

/// <summary>
/// Wall prefab variants for every theme: entry n-1 of wallsType belongs to themeId n, and each
/// entry's wallObj is indexed by the variant id chosen in Create.
/// </summary>
[System.Serializable]
public class ThemeWall
{
    public List<WallsType> wallsType;
}

public class ThemeWallPool : BaseBehavior
{
    public static ThemeWallPool _instance;

    [Tooltip("组件对象池")]
    private Pool_Comp themeWallPool;

    [Header("不同主题的起始路段侧墙预制")]
    public ThemeWall themeWallStart;

    [Header("不同主题的侧墙预制")]
    public ThemeWall themeWall;

    [Header("生成起始路段的侧墙")]
    public List<ThemeWallItem> startWallsItemList;

    [Header("生成的侧墙列表")]
    public List<ThemeWallItem> wallsItemList;

    private Vector3 position = Vector3.zero;

    private Vector3 scale = new Vector3(1, 1, 1);

    private string _name = "";

    /// <summary>
    /// Kept as a field, so a call that sets no new value reuses the variant from the previous call.
    /// That covers themes 2 to 7, and jump segments whose upOrDown is none of down, ping or up.
    /// </summary>
    private int id = 0;


    protected override void OnInitFirst()
    {
        _instance = this;
    }

    protected override void OnInitSecond()
    {
       
    }

    // Update is called once per frame
    protected override void OnUpdate()
    {

    }

    private void OnEnable()
    {
        
    }

    // 消除所有的侧墙
    public void desAll()
    {
        if (wallsItemList.Count != 0)
        {
            for (int a = 0; a < wallsItemList.Count; a++)
            {
                wallsItemList[a].restore();
            }
        }
        if (startWallsItemList.Count != 0)
        {
            for (int b = 0; b < startWallsItemList.Count; b++)
            {
                startWallsItemList[b].restore();
            }
        }
        // Replacing the lists drops the restored units, so a later desAll does not restore them
        // again.
        wallsItemList = new List<ThemeWallItem>();
        startWallsItemList = new List<ThemeWallItem>();
    }

    //创建侧墙
    public void Create(RoadPerfad roadPerfad, bool tiao = false, string upOrDown = "zhengChang", bool startRoad = false)
    {
        if (UserData._instance.themeId == 0) return;

        switch (UserData._instance.themeId)
        {
            case 1:
                // For theme 1, a normal segment uses variant 0, and a jump segment uses 1, 2 or 3
                // for down, ping or up; themeId 1 with tiao and "up" reads
                // wallsType[0].wallObj[3].
                if (!tiao)
                {
                    id = 0;
                }
                else
                {
                    if (upOrDown == "down")
                    {
                        id = 1;
                    }

                    if (upOrDown == "ping")
                    {
                        id = 2;
                    }

                    if (upOrDown == "up")
                    {
                        id = 3;
                    }
                }
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
        }

        if (startRoad)
        {
            _name = themeWallStart.wallsType[UserData._instance.themeId - 1].wallObj[id].name;

            // Pools are looked up by prefab name, so each distinct prefab has its own pool, and
            // its template is set to that prefab on every call.
            themeWallPool = Singletons.Get<Pool_Comp>(_name);

            themeWallPool.getList<ThemeWallItem>().setTemplate(themeWallStart.wallsType[UserData._instance.themeId - 1].wallObj[id]);
        }
        else
        {
            _name = themeWall.wallsType[UserData._instance.themeId - 1].wallObj[id].name;

            themeWallPool = Singletons.Get<Pool_Comp>(_name);

            themeWallPool.getList<ThemeWallItem>().setTemplate(themeWall.wallsType[UserData._instance.themeId - 1].wallObj[id]);
        }

        themeWallPool.transform.parent = this.transform;

        ThemeWallItem themeWalItemPool_1 = themeWallPool.takeUnit<ThemeWallItem>();

        // The pool object stays at this transform's origin with unit scale; only the taken unit is
        // moved, to the world position of the segment's groundParent.
        themeWallPool.transform.localPosition = position;

        themeWallPool.transform.localScale = scale;

        themeWalItemPool_1.transform.position = roadPerfad.groundParent.position;

        themeWalItemPool_1.transform.localScale = scale;

        if (startRoad)
        {
            startWallsItemList.Add(themeWalItemPool_1.GetComponent<ThemeWallItem>());
        }
        else
        {
            wallsItemList.Add(themeWalItemPool_1.GetComponent<ThemeWallItem>());
        }
    }
}
