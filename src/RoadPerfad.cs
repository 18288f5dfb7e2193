/*
 * Prepares a pooled road segment whenever it becomes active. The ground, wall, stone and water
 * decorations are shown only for theme 0 and hidden for any other theme. Every direct child of the
 * obstacle parent is switched back on. CreateCoin and Info are separate calls: one spawns coins
 * and the other resets the collectables.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadPerfad : JalveTia.Pool.Pooled_BehaviorUnit {
    [Header("障碍物的父节点")]
    public Transform Obstacles;
    [Header("道路上球的父节点")]
    public Transform collectObj;
    [Header("道路上的字母")]
    public Transform letters;
    [Header("地面的父节点----------------------")]
    public Transform groundParent;
    [Header("侧墙的父节点")]
    public Transform wallsParent;
    [Header("障碍物的父节点")]
    public Transform obstaclesParent;
    [Header("水的父节点")]
    public Transform waterParent;
    [Header("石头的父节点")]
    public Transform stoneParent;
    [Header("金币父节点")]
    public Transform coin_F;
    [Header("金币组")]
    public List<Transform> coinTranList;
    [Header("下降或者上升多少米，负数是下降，正数的上升")]
    public float decline = 0;

    public void CreateCoin() {
        // No coins are spawned when the coin parent is missing or inactive in the hierarchy.
        if (coin_F == null || !coin_F.gameObject.activeInHierarchy) {
            return;
        }
        // Each child coin point is added to coinTranList and passed to OtherPool.Create with id 7.
        // The list is only ever appended to here, so a second call lists the same children twice.
        foreach (Transform child in coin_F) {
            coinTranList.Add(child);
            OtherPool._instance.Create(7, child, false);
        }
    }

    protected override void OnInitFirst() {

    }

    protected override void OnInitSecond() {

    }

    protected override void OnUpdate() {

    }

    void OnEnable() {
        if (UserData._instance.themeId == 0) {
            if (groundParent != null) {
                groundParent.gameObject.SetActive(true);
            }
            if (wallsParent != null) {
                wallsParent.gameObject.SetActive(true);
            }
            if (stoneParent != null) {
                stoneParent.gameObject.SetActive(true);
            }
            if (waterParent != null) {
                waterParent.gameObject.SetActive(true);
            }
        } else {
            if (groundParent != null) {
                groundParent.gameObject.SetActive(false);
            }
            if (wallsParent != null) {
                wallsParent.gameObject.SetActive(false);
            }
            if (stoneParent != null) {
                stoneParent.gameObject.SetActive(false);
            }
            if (waterParent != null) {
                waterParent.gameObject.SetActive(false);
            }
        }

        if (Obstacles != null) {
            // Reactivates each direct child, whatever state it was left in.
            if (Obstacles.childCount != 0) {
                for (int i = 0; i < Obstacles.childCount; i++) {
                    Obstacles.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
    }

    public void Info() {
        // Forwards to the CollectObj component on collectObj when both exist; otherwise does
        // nothing.
        if (collectObj != null) {
            if (collectObj.GetComponent<CollectObj>() != null) {
                collectObj.GetComponent<CollectObj>().Info();
            }
        }
    }
}
