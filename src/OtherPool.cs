/*
 * A singleton spawner for OtherItem. Create finds a Pool_Comp by the name "pool_" plus the prefab
 * name, sets that prefab as its template, and takes a unit. Hidden units go to otherList2, and
 * visible ones are positioned, initialized and kept in otherList. Enabling calls Initialize(true),
 * which restores the tracked items and runs StartRestore.
 */
using System.Collections.Generic;
using JalveTia.Pool;
using UnityEngine;

public class OtherPool : JalveTia.Comp.BaseBehavior
{
    public static OtherPool _instance;
    /// <summary>
    /// 组件对象池
    /// </summary>
    [Tooltip("组件对象池")]
    Pool_Comp m_otherPool;

    [Header("预制")]
    public List<GameObject> otherPrefabList;

    [Header("生成的列表")]
    public List<OtherItem> otherList;
    [Header("生成的列表2，只用一次")]
    public List<OtherItem> otherList2;

    Vector3 v0 = Vector3.zero;
    Vector3 v1 = new Vector3(1, 1, 1);
    string _name = "";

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
        Initialize(true);
    }

    /// <summary>
    /// Returns every tracked item to its pool and starts an empty list.
    /// </summary>
    public void desAll()
    {
        for (int i = 0; i < otherList.Count; i++)
        {
            otherList[i].restore();
        }
        otherList = new List<OtherItem>();
    }


    public void Initialize(bool startBool = false)
    {
        if (otherList.Count != 0)
        {
            for (int i = 0; i < otherList.Count; i++)
            {
                otherList[i].restore();
            }
        }

        otherList = new List<OtherItem>();

        if (startBool)
        {
            StartRestore();
        }
    }

    /// <summary>
    /// Takes 40 units of prefab 0 into otherList2 and restores them at once, so that pool holds
    /// instances. The three prefab-2 units are added after the restore loop, and the list is then
    /// replaced, so they are not restored here.
    /// </summary>
    public void StartRestore()
    {
        for (int i = 0; i < 40; i++)
        {
            Create(0, null, true);
        }
        for (int i = 0; i < otherList2.Count; i++)
        {
            otherList2[i].restore();
        }
        for (int i = 0; i < 3; i++)
        {
            Create(2, hide: true);
        }
        otherList2 = new List<OtherItem>();
        
    }

    /// <summary>
    /// When hide is false, traObj must not be null, because its position is read.
    /// </summary>
    public void Create(int id, Transform traObj = null, bool hide = false)
    {
        _name = "pool_" + otherPrefabList[id].name;
        m_otherPool = JalveTia.Comp.Singletons.Get<Pool_Comp>(_name);
        m_otherPool.getList<OtherItem>().setTemplate(otherPrefabList[id]);

        // The pool object is reparented under this spawner and reset to the origin at unit scale.
        m_otherPool.transform.parent = this.transform;
        OtherItem currEntry = m_otherPool.takeUnit<OtherItem>();

        m_otherPool.transform.localPosition = v0;
        m_otherPool.transform.localScale = v1;

        currEntry.transform.localScale = v1;

        currEntry.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

        if (hide)
        {
            otherList2.Add(currEntry.GetComponent<OtherItem>());
        }
        else
        {
            // Id 0 is placed on the ground plane at the target's x and z, and it also tracks that
            // target's x through OtherItem.LateUpdate.
            if (id == 0)
            {
                //물체
                currEntry.transform.position = new Vector3(traObj.position.x, 0f, traObj.position.z);
            }
            else
            {
                currEntry.transform.position = traObj.position;
            }

            otherList.Add(currEntry.GetComponent<OtherItem>());
            if (id == 0)
            {
                currEntry.GetComponent<OtherItem>().Initialize(id, traObj);
            }
            else
            {
                currEntry.GetComponent<OtherItem>().Initialize(id, null);
            }

        }
    }


}
