/*
 * Moves a child obstacle back and forth along local z, between its position at enable time and a
 * point dis further on. A second child spins about its x axis by speed degrees each frame, one way
 * on the outward leg and the other way on the return. The flags flip only when z reaches or passes
 * an end, so the first frame, at the start, sets toEnd. With dis 10 and speed 3, each leg takes
 * about 3.3 s.
 */
using UnityEngine;

public class SpinesobsControl : MonoBehaviour
{
    [Header("移动障碍物子物体")]
    public Transform moveObs;

    [Header("旋转障碍物子物体")]
    public Transform rotateObs;

    [Header("移动终点")]
    private Vector3 endPos;

    [Header("移动起点")]
    public Vector3 startPos;

    [Header("移动距离")]
    public float dis = 10f;

    [Header("速度")]
    public float speed = 3f;

    [Header("指向终点")]
    public bool toEnd = false;

    [Header("指向起点")]
    public bool toStart = false;

    private void OnEnable()
    {
        dis = gameObject.GetComponent<Obstem>().moveDistance;
        dis = 10f;

        speed = gameObject.GetComponent<Obstem>().moveSpeed;
        speed = 3f;

        startPos = moveObs.transform.localPosition;
        endPos = new Vector3(startPos.x, startPos.y, startPos.z + dis);
    }

    // Update is called once per frame
    void Update()
    {
        if(moveObs.transform.localPosition.z >= endPos.z)
        {
            toEnd = false;
            toStart = true;
        }

        if(moveObs.transform.localPosition.z <= startPos.z)
        {
            toEnd = true;
            toStart = false;
        }

        if (toEnd)
        {
            moveObs.transform.localPosition = Vector3.MoveTowards(moveObs.transform.localPosition, endPos, Time.deltaTime * speed);
            rotateObs.Rotate(-Vector3.left * speed);
        }
        if (toStart)
        {
            moveObs.transform.localPosition = Vector3.MoveTowards(moveObs.transform.localPosition, startPos, Time.deltaTime * speed);
            rotateObs.Rotate(Vector3.left * speed);
        }
    }

    private void OnDisable()
    {
        // Returns the obstacle to its start; the direction flags are left as they are.
        moveObs.transform.localPosition = startPos;
    }
}
