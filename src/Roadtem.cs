/*
 * Spawns obstacles through ObstacleControl at the marker children of obsT and keeps the spawned
 * obstacles so that restore can return them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Roadtem : JalveTia.Pool.Pooled_BehaviorUnit {

    [Header("障碍物位置点父节点")]
    public Transform obsT;
    [Header("障碍物位置点列表")]
    public List<Transform> obsTransList;
    [Header("障碍物列表")]
    public List<Obstem> obsList;
    protected override void OnInitFirst() {

    }

    protected override void OnInitSecond() {

    }

    protected override void OnUpdate() {

    }

    /// <summary>
    /// Restores the spawned obstacles first and then swaps in new point and obstacle lists so the
    /// next Info starts empty.
    /// </summary>
    public override void restore() {
        for (int i = 0; i < obsList.Count; i++) {
            obsList[i].restore();
        }
        obsTransList = new List<Transform>();
        obsList = new List<Obstem>();
        base.restore();
    }

    public void Info() {
        // Markers are appended, so calling Info again before restore adds the same points and
        // spawns their obstacles a second time.
        foreach (Transform child in obsT) {
            obsTransList.Add(child);
        }

        for (int i = 0; i < obsTransList.Count; i++) {
            // Every marker needs an ObsTypeChoose component, whose type, speeds, distance and
            // timer configure the obstacle. A marker without one makes GetComponent return null,
            // and the field access then throws.
            Obstem o = ObstacleControl._instance.CreateObs(obsTransList[i], obsTransList[i].GetComponent<ObsTypeChoose>().mType,
                 obsTransList[i].GetComponent<ObsTypeChoose>().obsMoveSpeed, obsTransList[i].GetComponent<ObsTypeChoose>().obsMoveDistance,
                 obsTransList[i].GetComponent<ObsTypeChoose>().Timer, obsTransList[i].GetComponent<ObsTypeChoose>().obsMoveDownSpeed);
            obsList.Add(o);
        }
    }
}
