/*
 * Spawns pooled effects from the prefab list and can return them all at once. CreateOne uses one
 * pool per prefab, named Pool_ plus the prefab's name, and records each spawn in createEffectList
 * so DesObjAll can restore them.
 */
using System.Collections.Generic;
using JalveTia.Comp;
using JalveTia.Pool;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EffectControl : BaseBehavior
{
    [Header("特效预制")]
    public List<GameObject> effectList;

    [Tooltip("组件对象池")]
    private Pool_Comp effectPool;

    [Header("生产的特效列表")]
    public List<GameObject> createEffectList;




    public static EffectControl _instance;
    void OnEnable()
    {

    }

    protected override void OnInitFirst()
    {
        _instance = this;
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {
    }



    public void DesObjAll()
    {

        for (int i = 0; i < createEffectList.Count; i++)
        {
            createEffectList[i].GetComponent<Effecttem>().restore();
        }
        // A new list replaces the old one, so restored items are no longer tracked.
        createEffectList = new List<GameObject>();

    }

    public Effecttem CreateOne(Transform target, int index)
    {
        // index must be valid for effectList, and the same prefab always maps to the same pool.
        string name = "Pool_" + effectList[index].name;
        effectPool = Singletons.Get<Pool_Comp>(name);
        effectPool.getList<Effecttem>().setTemplate(effectList[index]);
        effectPool.transform.parent = transform;
        effectPool.transform.localPosition = new Vector3(0, 0, 0);
        effectPool.transform.localScale = new Vector3(1, 1, 1);

        Effecttem item = effectPool.takeUnit<Effecttem>();
        item.GetComponent<Effecttem>().Info();
        item.gameObject.SetActive(true);
        item.transform.position = target.position;
        item.transform.localScale = new Vector3(1, 1, 1);
        createEffectList.Add(item.gameObject);

        return item;


    }


}
