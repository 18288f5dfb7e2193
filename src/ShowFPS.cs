/*
 * Shows the average frame rate, recomputed every UpdateInterval seconds of real time; for example,
 * 30 frames over 0.5 s gives 60.00. The value is written with two decimals every frame.
 */
using UnityEngine;

using Random = UnityEngine.Random;
using Array = System.Array;
using UnityEngine.UI;

public class ShowFPS : MonoBehaviour
{
    private float _lastInterval;
    private float _fps;
    public Text FPS;
    public float UpdateInterval = 0.5f;
    private int _frames = 0;

    // Use this for initialization
    void Start()
    {
        _frames = 0;
    }

    void Update()
    {
        ++_frames;
        if (Time.realtimeSinceStartup > _lastInterval + UpdateInterval)
        {
            _fps = _frames / (Time.realtimeSinceStartup - _lastInterval);
            _frames = 0;
            _lastInterval = Time.realtimeSinceStartup;
        }
        FPS.text = _fps.ToString("f2");
    }
}
