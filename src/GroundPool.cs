/*
 * Spawns themed ground segments from object pools and tracks them so they can all be returned at
 * once. Create picks a prefab from a ThemeGround using the user's theme id and a slope variant. It
 * then fetches the Pool_Comp keyed by that prefab's name, sets the prefab as its template, takes a
 * GroundItem and moves it to the road piece's groundParent. The item goes into the start list or
 * the regular list, and desAll restores both lists and leaves them empty. Theme id 0 spawns
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using JalveTia.Comp;
using JalveTia.Pool;

/// <summary>
/// One theme's prefab variants, indexed by the id chosen in Create (for theme 1: 0 flat, 1 down, 2
/// ping, 3 up).
/// </summary>
[System.Serializable]
public class GroundType 
{
    //主题
    public List<GameObject> groundName;
    public GroundType() {}
}
/// <summary>
/// groundType is indexed by theme id minus 1, so entry 0 serves theme 1.
/// </summary>
[System.Serializable]
public class ThemeGround 
{
    //地面的不同增减
    //地面里有不同主题
    //不同主题里有不同地面
    public List<GroundType> groundType;
    public ThemeGround() {}
}
public class GroundPool : BaseBehavior
{
    public static GroundPool _instance;
    /// <summary>
    /// 组件对象池
    /// </summary>
    [Tooltip("组件对象池")]
    Pool_Comp m_groundPool;
    /// <summary>
    /// 不同主题的起始路段地面预制
    /// </summary>
    [Header("不同主题的起始路段地面预制")]
    public ThemeGround themeGroundStart;
    /// <summary>
    /// 不同主题的地面预制
    /// </summary>
    [Header("不同主题的地面预制")]
    public ThemeGround themeGround;
    /// <summary>
    /// 起始路段的地面
    /// </summary>
    [Header("起始路段的地面")]
    public List<GroundItem> startGroundItemList;
    /// <summary>
    /// 生成的地面列表
    /// </summary>
    [Header("生成的地面列表")]
    public List<GroundItem> groundItemList;
    /// <summary>
    /// 地面生成的位置
    /// </summary>
    Vector3 position = Vector3.zero;
    /// <summary>
    /// 地面的缩放
    /// </summary>
    Vector3 scale = new Vector3(1, 1, 1);

    string part = "";

    string groundName = "";
    string _name = "";
    /// <summary>
    /// Variant index into groundName. It is a field rather than a local, so a call that does not
    /// assign it reuses the value from the previous call.
    /// </summary>
    int id = 0;

    /// <summary>
    /// unity初始化【只调用一次】【在第一帧执行Update之前】
    /// </summary>
    protected override void OnInitFirst()
    {
        _instance = this;
    }

    /// <summary>
    /// unity初始化【只调用一次】【保证在第二帧执行Update之前】
    /// </summary>
    protected override void OnInitSecond()
    {
    }

    /// <summary>
    /// unity每帧调用【由于对象池的原因，该方法会被重复调用】
    /// </summary>
    protected override void OnUpdate()
    {
        
    }

    void OnEnable()
    {

    }

    /// <summary>
    /// 回收当前的地面
    /// </summary>
    public void desAll()
    {
        // Each item is returned before both lists are replaced with new ones, so any outside
        // reference to an old list still holds the returned items.
        if (groundItemList.Count != 0)
        {
            for (int i = 0; i < groundItemList.Count; i++)
            {
                groundItemList[i].restore();
            }
        }
        if (startGroundItemList.Count != 0) 
        {
            for (int i = 0; i < startGroundItemList.Count; i++) 
            {
                startGroundItemList[i].restore();
            }
        }
        groundItemList = new List<GroundItem>();
        startGroundItemList = new List<GroundItem>();
    }

    /// <summary>
    /// 当障碍物生成时
    /// </summary>
    public void Create(RoadPerfad roadPerfad, bool tiao = false, string upOrDown = "zhengChang", bool startRoad = false) 
    {
        //如果主题id等于0的时候则主题没有解锁
        if (UserData._instance.themeId == 0)
        {
        }
        else 
        {
            // Only theme 1 picks a variant. Not jumping gives 0, and jumping maps down, ping and
            // up to 1, 2 and 3; any other string leaves id unchanged, as do themes 2 to 7.
            // Example: theme 1, tiao true and "up" select themeGround.groundType[0].groundName[3].
            switch (UserData._instance.themeId)
            {
                case 1:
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
                _name = themeGroundStart.groundType[UserData._instance.themeId - 1].groundName[id].name;
                // The pool is looked up by prefab name and its template is reset on every call, so
                // which pool is used depends on the prefab chosen above.
                m_groundPool = Singletons.Get<Pool_Comp>(_name);
                m_groundPool.getList<GroundItem>().setTemplate(themeGroundStart.groundType[UserData._instance.themeId - 1].groundName[id]);
            }
            else
            {
                _name = themeGround.groundType[UserData._instance.themeId - 1].groundName[id].name;
                m_groundPool = Singletons.Get<Pool_Comp>(_name);
                m_groundPool.getList<GroundItem>().setTemplate(themeGround.groundType[UserData._instance.themeId - 1].groundName[id]);
            }

            // The pool object is parented under this GroundPool and reset to the local origin at
            // unit scale; the item itself is then placed in world space.
            m_groundPool.transform.parent = transform;
            GroundItem item = m_groundPool.takeUnit<GroundItem>();
            m_groundPool.transform.localPosition = position;
            m_groundPool.transform.localScale = scale;
            if(roadPerfad.groundParent == null)
            {
                Debug.Log(roadPerfad.gameObject.name);
            }
            // groundParent supplies the spawn point, and the name logged above identifies a road
            // piece whose groundParent is unset.
            item.transform.position = roadPerfad.groundParent.position;
            item.transform.localScale = scale;
            if (startRoad)
            {
                // The list chosen here decides which group the item belongs to; desAll returns and
                // clears both lists together.
                startGroundItemList.Add(item.GetComponent<GroundItem>());
            }
            else
            {
                groundItemList.Add(item.GetComponent<GroundItem>());
            }
        }
    }
}
