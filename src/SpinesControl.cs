/*
 * Raises a child obstacle along local y by a fixed distance and lowers it again. It waits a fixed
 * interval before each move and flashes a spike object when each move starts. Nothing advances
 * while UIControl reports no game in progress. The two direction flags flip only when the obstacle
 * reaches or passes an end, and isMove gates both the wait and the motion, so each leg is one wait
 * followed by one move. With a 1.5 rise at 30 per second the climb takes 0.05 s, and the fall at 3
 * per second takes 0.5 s.
 */
using UnityEngine;

public class SpinesControl : MonoBehaviour
{
    [Header("锥形尖刺闪现的子物体")]
    public GameObject Obj;

    [Header("移动障碍物子物体")]
    public Transform moveObs;

    [Header("移动终点")]
    private Vector3 endPos;

    [Header("移动起点")]
    public Vector3 startPos;

    [Header("锥形尖刺闪现一下计时器")]
    public float _time = 0f;

    [Header("移动距离")]
    public float dis = 1.5f;

    [Header("移动的时间间隔")]
    public float timer = 5.0f;

    [Header("移动间隔计时器")]
    private float moveTimer = 0f;

    [Header("是否正在移动")]
    private bool isMove = false;

    [Header("速度")]
    public float speed = 30f;

    [Header("向下移动速度")]
    public float downSpeed = 3f;

    [Header("指向终点")]
    public bool toEnd = false;

    [Header("指向起点")]
    public bool toStart = false;

    private void OnEnable()
    {
        Obj.SetActive(false);
        moveTimer = 0f;
        isMove = false;

        downSpeed = gameObject.GetComponent<Obstem>().moveDownSpeed;
        downSpeed = 3f;

        dis = gameObject.GetComponent<Obstem>().moveDistance;
        dis = 1.5f;

        speed = gameObject.GetComponent<Obstem>().moveSpeed;
        speed = 30f;

        timer = gameObject.GetComponent<Obstem>().Timer;
        timer = 5.0f;

        startPos = moveObs.transform.localPosition;
        // endPos is the start raised by dis on local y; with dis 1.5 and a start y of 0 it sits at
        // y 1.5.
        endPos = new Vector3(startPos.x, startPos.y + dis, startPos.z);
    }

    // Update is called once per frame
    void Update()
    {
        if (!UIControl._instance.isGame)
            return;

        // The flash timer runs only while toEnd is set, so a spike shown at the start of a rise
        // hides after 0.5 s. A spike shown at the start of a fall stays through the descent and
        // hides 0.5 s after the obstacle is back at its start.
        if(toEnd && Obj.activeInHierarchy)
        {
            if(_time >= 0.5f)
            {
                Obj.SetActive(false);
                _time = 0f;
            }
            else
            {
                _time += Time.deltaTime;
            }
        }

        if (!toStart)
        {
            if(moveObs.transform.localPosition.y >= endPos.y)
            {
                moveObs.transform.localPosition = endPos;
                toEnd = false;
                toStart = true;
                isMove = false;
            }
        }

        if (!toEnd)
        {
            // On the first frame after enabling, both flags are false and the obstacle sits at
            // startPos, so this branch sets toEnd and the first move is upward.
            if(moveObs.transform.localPosition.y <= startPos.y)
            {
                moveObs.transform.localPosition = startPos;
                toEnd = true;
                toStart = false;
                isMove = false;
            }
        }

        if (!isMove)
        {
            moveTimer += Time.deltaTime;
            if(moveTimer >= timer)
            {
                moveTimer = 0f;
                isMove = true;
                Obj.SetActive(true);
            }
        }

        if(toEnd && isMove)
            moveObs.transform.localPosition = Vector3.MoveTowards(moveObs.transform.localPosition, endPos, Time.deltaTime * speed);

        if(toStart && isMove)
            moveObs.transform.localPosition = Vector3.MoveTowards(moveObs.transform.localPosition, startPos, Time.deltaTime * downSpeed);
    }

    /// <summary>
    /// Puts the obstacle back at its start with the spike hidden; the direction flags keep their
    /// values.
    /// </summary>
    private void OnDisable()
    {
        moveObs.transform.localPosition = startPos;
        Obj.SetActive(false);
    }
}
