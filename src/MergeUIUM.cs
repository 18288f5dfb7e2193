/*
 * On each enable, sends a statistics event for the ball level after MaxBallLv, with event ID equal
 * to that level plus 79 (MaxBallLv 3 gives 83).
 */
using UnityEngine;
using UnityEngine.UI;
public class MergeUIUM : MonoBehaviour
{
    int id1 = 0;
    int id2 = 0;
    string _name = "";
    private void OnEnable()
    {
        id1 = AppData.Instance.MaxBallLv + 1;
        id2 = id1 + 79;
        _name = "解锁等级" + id1 + "球";
        SDKTool._instan.UMStatistics(id2, _name);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
