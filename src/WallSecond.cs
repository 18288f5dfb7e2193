/*
 * Same vertical cosine motion as WallFirst, with the phase step written as speed/100. It runs only
 * at timeScale 1, and the step is added per frame, so the rate follows the frame rate.
 */
using UnityEngine;

public class WallSecond : MonoBehaviour {

    private float radian = 0;//弧度

    private Vector3 oldPos;

    [Header("上下运动的速度,正数开始时候向上，负数开始时候向下")]
    public float speed = 0;
    [Header("上下运动的距离")]
    public float distance = 10;

    // Use this for initialization
    void Start () {
        oldPos = transform.localPosition;
    }
	
	// Update is called once per frame
	void Update () {
        if (Time.timeScale == 1)
        {
            Move();
        }
	}


    void Move()
    {
        radian += speed/100;
        // With speed 0 the phase stays at 0 and the object stays still, one swing (distance*0.1)
        // below oldPos.
        float offsetSpeed = Mathf.Cos(radian)*(distance*0.1f);

        if (speed <= 0)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, oldPos.y - offsetSpeed, transform.localPosition.z);
        }
        else
        {
            transform.localPosition = new Vector3(transform.localPosition.x, oldPos.y + offsetSpeed, transform.localPosition.z);
        }
    }

}
