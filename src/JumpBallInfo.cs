/*
 * Drives the jump-mode ball. Info works out a launch velocity so that a ballistic arc reaches
 * endPoint in a set time. Update then steps along that arc each frame while jumpIng is set,
 * pulling the PlayerControl object along on z. Between jumps Move bobs the ball up and down. Once
 * the ball falls to y -1, death is triggered a single time and DowmMove sinks it further. Revive
 * moves everything back to the start and calls Info for a new arc.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JumpBallInfo : MonoBehaviour
{
    public static JumpBallInfo _instance;
    [Header("球球皮肤组")]
    public List<GameObject> _players;
    [Header("起始点")]
    public Transform StartPoint;
    [Header("终点")]
    public Transform endPoint;
    [Header("初速度向量")]
    private Vector3 speed;
    [Header("重力向量")]
    private Vector3 Gravity;

    [Header("球")]
    public GameObject player;

    [Header("球的拖尾特效")]
    public GameObject qiutexiao;

    [Header("跳跃模式的起始点的跳板")]
    public GameObject tiaoBanObj;

    [Header("从起始点到终点的时间")]
    public float time = 3;
    [Header("重力加速度")]
    public float g = -10;
    private float dTime = 0;

    [Header("停止跳")]
    public bool jumpIng = false;

    [Header("死亡")]
    public bool die = false;
    private float dis = 0;

    [Header("结束后开始向前移动一段距离")]
    public bool moveDes = false;
    [Header("起始点")]
    public Vector3 startV3 = Vector3.zero;
    [Header("移动到的点")]
    public Vector3 endV3 = Vector3.zero;
    [Header("速度")]
    public float playerSpeed = 30;

    [Header("球时是否上下运动")]
    public bool moveUpDown = false;
    public float upDownSpeed = 0.2f;
    private int fangXiang = 1;
    public bool up = false;
    public bool down = false;

    [Header("死亡后往下掉")]
    public bool moveDowm = false;
    private float speedDowm = 10;

    /// <summary>
    /// The z at which Revive places the PlayerControl object; Info1 resets it to -16.
    /// </summary>
    [Header("保存碰撞的时候Player2的Z值")]
    public float player2_Z = -16f;

    private void Awake()
    {
        _instance = this;
    }

    private void OnEnable()
    {
        for (int i = 0; i < _players.Count; i++)
        {
            // curTank is 1-based. For example, curTank 2 activates _players[1] and hides the rest,
            // and a value outside 1..Count hides every skin.
            if (i == AppData.Instance.curTank - 1)
            {
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }
    }
    private void Start()
    {
        for (int i = 0; i < _players.Count; i++)
        {
            if (i == AppData.Instance.curTank - 1)
            {
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }
    }

    public void Info1()
    {
        for (int i = 0; i < _players.Count; i++)
        {
            if (i == AppData.Instance.curTank - 1)
            {
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }
        player2_Z = -16;
        tiaoBanObj.transform.localPosition = Vector3.zero;
        moveDowm = false;
        step = 0;
        moveUpDown = true;
        up = true;
        down = false;
    }

    Vector3 v3Start = Vector3.zero;
    Vector3 v3 = new Vector3(1f, 0f, 0f);
    public void Info()
    {
        tiaoBanObj.SetActive(true);
        qiutexiao.SetActive(true);
        // The arc starts from this object's current position, so it must be placed before Info is
        // called.
        v3Start = transform.position;
        if (endPoint == null)
        {
            return;
        }

        if (StartPoint != null)
        {
            dis = Mathf.Abs(StartPoint.localPosition.z - endPoint.localPosition.z);
            // Longer gaps get more time and weaker gravity. A gap of 10 or more uses 0.8 s and g
            // -20; a shorter gap uses 0.55 s and g -30.
            if (dis >= 10)
            {
                time = 0.8f;
                g = -20;
            }
            else
            {
                time = 0.55f;
                g = -30f;
            }

            dTime = 0;
            // Solves end = start + v·t + ½·g·t² for v. The horizontal parts are distance over
            // time, and the vertical part adds -½·g·t to offset the drop. For example, at equal
            // heights with t 0.8 and g -20, vy is 8.
            speed = new Vector3(
                (endPoint.position.x - v3Start.x) / time,
                (endPoint.position.y - v3Start.y) / time - 0.5f * g * time,
                (endPoint.position.z - v3Start.z) / time);
            Gravity = Vector3.zero;
        }
    }

    private void Update()
    {
        DowmMove();
        Move();
        if (jumpIng && Time.timeScale == 1)
        {
            moveUpDown = false;
            PlayerControl._instance.transform.position = new Vector3(PlayerControl._instance.transform.position.x, PlayerControl._instance.transform.position.y, transform.position.z);
            player.transform.Rotate(v3 * 10);
            // Each frame moves by (speed + g·elapsed)·deltaTime, an Euler step along the parabola
            // Info solved for.
            Gravity.y = g * (dTime += Time.deltaTime);
            transform.Translate(speed * Time.deltaTime);
            transform.Translate(Gravity * Time.deltaTime);
        }

        if (transform.position.y <= -1)
        {
            // die latches, so the death call and the sinking coroutine each run only once.
            if (!die)
            {
                StartCoroutine(GoDowm());
                PlayerControl._instance.Death();
            }
            die = true;
            jumpIng = false;
        }

        if (transform.position.y <= -8)
        {
            jumpIng = false;
        }
    }


    /// <summary>
    /// 球球上下移动
    /// </summary>
    public void Move()
    {
        if (moveUpDown)
        {
            y = player.transform.localPosition.y;
            if (up)
            {
                fangXiang = 1;
                // Up phase: speed drops by 0.01 per frame from 0.2 to 0, for a total rise of about
                // 1.9. On the frame it reaches 0, the down block below also runs.
                upDownSpeed -= 0.01f;
                if (upDownSpeed <= 0)
                {
                    upDownSpeed = 0;
                    up = false;
                    down = true;
                }
                y1 = player.transform.localPosition.y + upDownSpeed * fangXiang;
                player.transform.localPosition = new Vector3(player.transform.localPosition.x, y1, player.transform.localPosition.z);
            }

            if (down)
            {
                fangXiang = -1;
                upDownSpeed += 0.01f;
                // Down phase: speed grows each frame until the local y goes below 0. The landing
                // sound then plays and the up phase restarts at 0.2.
                if (y < 0)
                {
                    AudioManager._instance.PlayAudioEffect("Down", false);
                    upDownSpeed = 0.2f;
                    up = true;
                    down = false;
                }
                y1 = player.transform.localPosition.y + upDownSpeed * fangXiang;
                player.transform.localPosition = new Vector3(player.transform.localPosition.x, y1, player.transform.localPosition.z);
            }
        }
    }

    IEnumerator GoDowm()
    {
        yield return new WaitForSeconds(0.2f);
        moveDowm = true;
    }

    float y = 0;
    float y1 = 0;

    float step = 0;
    /// <summary>
    /// 死亡，球球下落
    /// </summary>
    private void DowmMove()
    {
        if (moveDowm)
        {
            // step grows each frame, so the fall speeds up until the local y reaches -10.
            step += 0.01f;
            player.transform.localPosition = new Vector3(player.transform.localPosition.x, player.transform.localPosition.y - step, player.transform.localPosition.z);
            if (player.transform.localPosition.y <= -10)
            {
                moveDowm = false;
            }
        }
    }

    public void Revive()
    {
        // Uses the previous StartPoint's z, before the next line switches StartPoint to the
        // PlayerControl jump start point.
        tiaoBanObj.transform.position = new Vector3(0, -0.5f, StartPoint.position.z);
        StartPoint = PlayerControl._instance.jumpStartPoint.transform;
        PlayerControl._instance.transform.position = new Vector3(PlayerControl._instance.transform.position.x, PlayerControl._instance.transform.position.y, transform.position.z);
        player.transform.Rotate(v3 * 10);
        PlayerControl._instance.transform.position = new Vector3(0, 0, player2_Z);
        PlayerControl._instance.Ball.transform.localPosition = Vector3.zero;
        player.transform.localPosition = Vector3.zero;
        // This object is moved to the ball's reset z before Info runs, because Info launches from
        // this object's position.
        transform.position = new Vector3(0, 0, PlayerControl._instance.Ball.transform.position.z);
        moveDowm = false;
        step = 0;
        moveUpDown = true;
        up = true;
        down = false;
        RunIngDlg2._instance.daojishi.gameObject.SetActive(true);

        Info();
    }
}
