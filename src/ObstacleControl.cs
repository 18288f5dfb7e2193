/*
 * Builds obstacle instances from per-prefab pools, tracks them, and reveals battery items one at a
 * time. CreateObs maps an ObstacleType to a slot in obsPrefabList and fetches a pool named after
 * that prefab. It sets the pool's template, takes a unit, passes it the movement values and
 * parents it under the target. Battery units go into DianchiList and all other units go into
 * createObsList. HideDianchi hides the batteries and starts a frame counter that OnUpdate uses to
 * turn them back on. DesObjAll returns every tracked unit to its pool and resets both lists and
 * the counter.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Security.Cryptography;
using System;
using UnityEngine.SceneManagement;
using DG.Tweening;
using JalveTia.Comp;
using JalveTia.Pool;

public class ObstacleControl : BaseBehavior
{
    //单例化
    public static ObstacleControl _instance;
    [Header("关卡障碍物的预制")]
    public List<GameObject> obsPrefabList;
    [Tooltip("组件对象池")]
    Pool_Comp obsPool;
    [Header("生产的障碍物列表")]
    public List<GameObject> createObsList;
    [Header("生成的电池列表")]
    public List<GameObject> DianchiList;

    [Header("是否开始延迟显示电池")]
    public bool isShow = false;
    [Header("延迟显示电池计时器")]
    public int t = 0;
    /// <summary>
    /// Set by the switch in CreateObs; a type with no case keeps the value from the previous call.
    /// </summary>
    int index = 0;


    private void OnEnable()
    {
        
    }

    //模板初始化
    protected override void OnInitFirst()
    {
        _instance = this;
    }


    //之后的实现
    protected override void OnInitSecond()
    {

    }


    protected override void OnUpdate()
    {
        //显示电池的延迟显示
        if (isShow == true)
        {
            t++;
            // One battery is revealed every 10 frames; at t = 30 the index is 2.
            if (t % 10 == 0)
            {
                int n = t / 10 - 1;
                // With 3 batteries, they appear at t = 10, 20 and 30, and at t = 40 n equals Count
                // and the reveal ends.
                if (n >= DianchiList.Count)
                {
                    // Stops once the index passes the list end; t is not reset here, but in
                    // HideDianchi and DesObjAll.
                    isShow = false;
                }
                else
                {
                    DianchiList[n].SetActive(true);
                }

            }

        }

    }

    /// <summary>
    /// Call this after the batteries are created. The first battery reappears after 10 updates,
    /// because n is 0 at t = 10.
    /// </summary>
    public void HideDianchi()
    {
        foreach (GameObject db in DianchiList)
        {
            db.SetActive(false);
        }
        t = 0;
        isShow = true;
    }

    /// <summary>
    /// obsPrefabList must be ordered to match the switch below and hold at least index + 1 entries.
    /// The unit is returned already active and parented under target.
    /// </summary>
    public Obstem CreateObs(Transform target, ObstacleType type, float speed, float distance, float timer, float downSpeed)
    {
        switch (type)
        {
            case ObstacleType.obstacle1:
                index = 0;
                break;
            case ObstacleType.obstacle2:
                index = 1;
                break;
            case ObstacleType.diamond:
                index = 2;
                break;
            case ObstacleType.basketball:
                index = 3;
                break;
            case ObstacleType.football:
                index = 4;
                break;
            case ObstacleType.chuizi:
                index = 5;
                break;
            case ObstacleType.gaoqiao_1:
                index = 6;
                break;
            case ObstacleType.obstacle3:
                index = 7;
                break;
            case ObstacleType.jiguangdeng:
                index = 8;
                break;
            case ObstacleType.gaoqiao_2:
                index = 9;
                break;
            case ObstacleType.coin:
                index = 10;
                break;
            case ObstacleType.chuizi_2:
                index = 11;
                break;
            case ObstacleType.prop:
                index = 12;
                break;
            case ObstacleType.greenBall:
                index = 13;
                break;
            case ObstacleType.redBall:
                index = 14;
                break;
            case ObstacleType.yellowBall:
                index = 15;
                break;
            case ObstacleType.jiasudai:
                index = 16;
                break;
            case ObstacleType.niba:
                index = 17;
                break;
            case ObstacleType.dangong:
                index = 18;
                break;
            case ObstacleType.percent20:
                index = 19;
                break;
            case ObstacleType.percent40:
                index = 20;
                break;
            case ObstacleType.percent60:
                index = 21;
                break;
            case ObstacleType.percent80:
                index = 22;
                break;
            case ObstacleType.dianchi:
                index = 23;
                break;
            case ObstacleType.qipao:
                index = 24;
                break;
        }
        // The pool key comes from the prefab's name, so each prefab type is looked up under its
        // own name.
        string objName = "Pool_" + obsPrefabList[index].name;
        obsPool = Singletons.Get<Pool_Comp>(objName);

        //模板配置
        obsPool.getList<Obstem>().setTemplate(obsPrefabList[index]); //不是预制体设置无法生产

        // The pool object is moved under this controller on every call and placed at its local
        // origin with unit scale.
        obsPool.transform.parent = this.transform;
        obsPool.transform.localPosition = new Vector3(0, 0, 0);
        obsPool.transform.localScale = new Vector3(1, 1,1);



        //从对象池里取元素
        Obstem obs = obsPool.takeUnit<Obstem>();
        // The movement values are stored on the unit before it is activated and moved under the
        // target.
        obs.GetComponent<Obstem>().Info(speed, distance, timer, downSpeed);
        obs.gameObject.SetActive(true);
        obs.transform.parent = target;
        obs.transform.localPosition = new Vector3(0, 0, 0);
        obs.transform.localRotation = new Quaternion(0, 0, 0, 0);
        //应该用对象池里的东西而不是prefab里的东西
        if (type == ObstacleType.dianchi)
        {
            //保存生产的电池障碍物
            DianchiList.Add(obs.gameObject);
        }
        else
        {
            //保存生产的障碍物
            createObsList.Add(obs.gameObject);
        }
        return obs;

    }


    /// <summary>
    /// Every element in both lists must carry an Obstem component, because restore is reached
    /// through it.
    /// </summary>
    public void DesObjAll()
    {
        //释放之前创建的障碍物
        for (int i = 0; i < createObsList.Count; i++)
        {
            createObsList[i].GetComponent<Obstem>().restore();
        }
        // A new list is assigned instead of clearing the old one, so an earlier reference to the
        // old list still holds the released objects.
        createObsList = new List<GameObject>();


        //释放之前创建的电池障碍物
        for (int i = 0; i < DianchiList.Count; i++)
        {
            DianchiList[i].GetComponent<Obstem>().restore();
        }
        DianchiList = new List<GameObject>();

        //重置一下参数
        isShow = false;
        // Clearing isShow and t stops any reveal that is still running in OnUpdate.
        t = 0;
    }


}
