using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Shows the currently selected ball model and turns it. Awake stores the instance in a static
/// field, which ScrollHelper uses to call CheckInfo after the current ball changes, and Start hides
/// the merge effect and runs CheckInfo once. CheckInfo keeps active only the allBalls entry whose
/// 1-based position equals AppData.curTank. OnRotate turns the model by a single touch's horizontal
/// drag.
/// </summary>
public class ShowBallInfo : MonoBehaviour
{
    public static ShowBallInfo _instance;
    [Header("合成特效")]
    public GameObject mergeEffect;
    public List<GameObject> allBalls;
    public Transform showPlayer;
    [Header("是否旋转")]
    public bool rotateBool = true;
    float speed = 0.5f;
    public Animator animator;

    private void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        mergeEffect.SetActive(false);
        CheckInfo();
    }

    public void CheckInfo()
    {
        for (int i = 0; i < allBalls.Count; i++)
        {
            // With curTank 3 only allBalls[2] stays active; a curTank outside 1..Count hides them
            // all.
            if (i + 1 == AppData.Instance.curTank)
            {
                allBalls[i].SetActive(true);
            }
            else
            {
                allBalls[i].SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Turns one degree a frame while rotateBool is on, so the speed follows the frame rate.
        if (rotateBool)
        {
            showPlayer.gameObject.transform.Rotate(Vector3.up * 1f);
        }
    }
    void OnRotate()
    {
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            //检测触摸状态
            if (touch.phase == TouchPhase.Moved) //移动
            {
                //绕Y轴旋转
                Vector2 detalPos = Input.GetTouch(0).deltaPosition;

                var i = detalPos.x;

                if (i > 0)
                {
                    Debug.Log("向左...");
                    // Turns -deltaX * speed degrees about Y, e.g. a 10 pixel drag gives -5
                    // degrees; zero movement turns nothing.
                    showPlayer.transform.Rotate(-Vector3.up * i * speed);

                }
                if (i < 0)
                {
                    Debug.Log("向右...");
                    showPlayer.transform.Rotate(-Vector3.up * i * speed);

                }
            }
        }
    }
}
