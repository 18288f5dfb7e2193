/*
 * Every frame, switches one level marker between its highlighted and plain objects by whether the
 * scroll control's nowindex equals myPoint, and shows the lock object when myPoint exceeds the
 * saved highest unlocked level.
 */
using UnityEngine;

public class PointInfoControl : MonoBehaviour {
    public ScrollRectPointControl currentPoint;
    public GameObject toShow;
    public GameObject toHide;
    public GameObject toLock;

    public int myPoint = 0;
    int MaxPointID = 0;

    // Use this for initialization
    void Start () {
        toShow.SetActive(false);
    }

    private void OnEnable()
    {
        // Read on each enable, so the lock reflects progress made since the marker was last shown.
        MaxPointID  = GameData._instance.GetInt("MaxPointID",0);   
    }

    // Update is called once per frame
    void Update () {
        if (currentPoint.nowindex == myPoint)
        {
            toShow.SetActive(true);
            toHide.SetActive(false);
        }
        else
        {
            toShow.SetActive(false);
            toHide.SetActive(true);
        }

        if (myPoint > MaxPointID)
        {
            toLock.SetActive(true);
        }
        else
        {
            toLock.SetActive(false);
        }
    }
}
