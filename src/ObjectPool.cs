/*
 * Recycles GameObjects by name. Return deactivates an object and files it under its name in a
 * static map of idle objects. GetObj hands back the oldest idle object for a prefab, or
 * instantiates a new one from Resources when none is idle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    /// <summary>
    /// 初始利用ObjectPool.Instance获取对象
    /// </summary>
    public static ObjectPool Instance;


    /// <summary>
    /// 空闲缓存池  
    /// </summary>
    private static Dictionary<string, ArrayList> pool = new Dictionary<string, ArrayList>();

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
    }


    void Update()
    {
        
    }


    /// <summary>
    /// 回收对象  
    /// </summary>
    /// <param name="obj">要回收的对象</param>  
    public GameObject Return(GameObject obj)//将对象转换为GameObject类型
    {
        // Keys on the object's current name. Instantiate names its copies "<prefab>(Clone)", which
        // is the key GetObj looks for, so a renamed object is never handed out again.
        string key = obj.name;//key=对象名

        if (!pool.ContainsKey(key))//如果容器里没有这个预制体
        {
            pool[key] = new ArrayList() { obj };//则添加这个预制体
        }
        else
        {
            pool[key].Add(obj);
        }

        obj.SetActive(false);//隐藏被放入容器的预制体
        return obj;
    }


    /// <summary>
    /// 获取对象
    /// </summary>
    /// <param name="prefabName"></param>
    /// <returns></returns>
    public GameObject GetObj(string prefabName)
    {
        string spawnName = prefabName + "(Clone)";//为预制体命名
        GameObject obj;
        
             if (pool.ContainsKey(spawnName) && pool[spawnName].Count > 0)//当容器里有这个预制体并且容器里预制体的数量大于0
            {
                var list = pool[spawnName];//list=容器里相同名字的预制体
                // Taking and removing index 0 hands idle objects out first in, first out.
                obj = list[0] as GameObject;
                list.RemoveAt(0); ;//移除这个预制体
                obj.SetActive(true);//激活这个预制体
            Debug.Log("11...");
        }
        else
        {
            // Resources.Load takes a path inside a Resources folder. The new copy joins the pool
            // only when Return is later called on it.
            obj = Instantiate(Resources.Load(prefabName)) as GameObject;//生成新的预制体
            Debug.Log("22...");
        }
        return obj;
    }
}
