/*
 * Slides an obstacle along its local forward axis after it is hit, slowing by a fixed amount per
 * frame until its speed is no longer positive. Two motions exist: change starts the rebound, which
 * moves only when reboundBool is set, and change2, called by another Rebound whose trigger touches
 * an Item_Obs object, starts a push at speed3. ballObj flips the direction of each motion. Start
 * records the starting speeds and position, and OnEnable restores them on every later enable so a
 * reused obstacle starts fresh.
 */
using UnityEngine;

public class Rebound : MonoBehaviour {
    [Header("是否反弹")]
    public bool reboundBool = false;
    [Header("碰撞后设置为true")]
    bool reboundBool2 = false;
    [Header("反弹的速度")]
    public float speed = 10f;
    [Header("用于复位用的速度")]
    float speed2 = 0f;
    [Header("每针减少的值,值越大，物体的速度减的越快")]
    public float reduce = 0.2f;
    Vector3 startV3 = Vector3.zero;
    [Header("物体复位用,第一次不赋值")]
    int time = 0;
    [Header("障碍物是球的时候勾选上")]
    public bool ballObj = false;

    [Header("另外一个障碍物碰撞到自己，然后自己反弹的速度")]
    public float speed3 = 5f;
    bool reboundBool3 = false;
    [Header("用于复位用的速度")]
    float speed4 = 0f;
    [Header("每针减少的值,用于被障碍物碰到")]
    public float reduce2 = 0.1f;

    void OnEnable()
    {
        reboundBool3 = false;
        reboundBool2 = false;
        // time counts enables; the first OnEnable runs before Start has stored the defaults, so
        // restoring is skipped then.
        if (time != 0)
        {
            speed = speed2;
            speed3 = speed4;
            transform.localPosition = startV3;
        }
        time++;
    }
    // Use this for initialization
    void Start () {
        speed2 = speed;
        speed4 = speed3;
        startV3 = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
        if (reboundBool && reboundBool2)
        {
            // Decay is per frame, not per second: speed 10 with reduce 0.2 reaches about zero
            // after 50 frames, after which the rebound stops moving.
            if (speed >0)
            {
                speed -= reduce;
                // While a push from another obstacle is active, the rebound moves the opposite way
                // from its usual direction.
                if (reboundBool3==false)
                {
                    if (ballObj)
                    {
                        if (speed != 0)
                        {
                            transform.Translate(Vector3.forward * speed * Time.deltaTime);
                        }
                    }
                    else
                    {
                        if (speed != 0)
                        {
                            transform.Translate(-Vector3.forward * speed * Time.deltaTime);
                        }
                    }

                }
                else
                {
                    if (ballObj)
                    {
                        if (speed != 0)
                        {
                            transform.Translate(new Vector3(0, 0, -1) * speed * Time.deltaTime);
                        }
                    }
                    else
                    {
                        if (speed != 0)
                        {
                            transform.Translate(Vector3.forward * speed * Time.deltaTime);
                        }
                    }
                }
            }
        }

        // The push runs apart from reboundBool and change, once change2 has set reboundBool3.
        if(speed3 > 0)
        {
            if (reboundBool3 == true)
            {
                speed3 -=reduce2;
                if (ballObj)
                {
                    if (speed3 != 0)
                    {
                        transform.Translate(Vector3.forward * speed3 * Time.deltaTime);
                    }
                }
                else
                {
                    if (speed3 != 0)
                    {
                        transform.Translate(-Vector3.forward * speed3 * Time.deltaTime);
                    }
                }
            }
        }
    }

    public void change()
    {
        reboundBool2 = true;
    }
    public void change2()
    {
        reboundBool3 = true;
    }
    /// <summary>
    /// Passes the hit on: another Item_Obs obstacle carrying Rebound starts its own push.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Item_Obs")
        {
            if (other.gameObject.GetComponent<Rebound>() != null)
            {
                other.gameObject.GetComponent<Rebound>().change2();
            }
        }
    }
}
