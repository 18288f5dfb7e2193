/*
 * Shakes the camera on request by jittering its local position for a random number of steps, and
 * holds it at the origin at all other times. Start and Init set the step count, SetShake starts
 * the shake, and Update runs the steps.
 */
using UnityEngine;
using DG.Tweening;
public class CameraMove : MonoBehaviour
{
    public static CameraMove _instance;

    /// <summary>
    /// 初始化完成的位置记录
    /// </summary>
    private Vector3 _currentPosition;

    /// <summary>
    /// 计算抖动时间
    /// </summary>
    private float _shakeTime;

    /// <summary>
    /// 抖动延长时间
    /// </summary>
    private float _shakeCD = 0.002f;

    /// <summary>
    /// 震动数量
    /// </summary>
    private int _shakeCount = -1;

    /// <summary>
    /// 是否震动
    /// </summary>
    private bool _isShake = false;

    void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
        _isShake = false;
        _currentPosition = transform.localPosition;
        _shakeCount = Random.Range(50, 60);
    }

    public void Init()
    {
        _isShake = false;
        transform.localPosition = new Vector3(0, 0, 0);
        _currentPosition = transform.localPosition;
        _shakeCount = Random.Range(50, 60);
    }

    public void SetShake()
    {
        _isShake = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!_isShake)
        {
            transform.localPosition = new Vector3(0, 0, 0);
            return;
        }

        // A step runs at most once per frame once 0.002 s have passed, so a count of 50 to 59
        // lasts about as many frames; the same random offset goes on all three axes.
        if (_shakeTime + _shakeCD < Time.time && _shakeCount > 0)
        {
            _shakeCount--;
            float y = UnityEngine.Random.Range(-0.1f, 0.1f);

            // 特效结束摄像机还原
            if (_shakeCount <= 1)
            {
                y = 0f;
                _isShake = false;
            }

            _shakeTime = Time.time;
            transform.localPosition = _currentPosition + Vector3.one * y;
        }

    }

}
