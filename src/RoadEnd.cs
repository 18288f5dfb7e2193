/*
 * Calls Road.Instance.desObj a single time once this marker comes within 50 units along z of the
 * player's ball; enabling or disabling re-arms it.
 */
using UnityEngine;

public class RoadEnd : MonoBehaviour
{
    public bool createBool = false;

    private void OnEnable()
    {
        createBool = true;
    }

    private void OnDisable()
    {
        createBool = true;
    }
    // Use this for initialization
    void Start()
    {

    }

    void LateUpdate()//更新完位置之后再加载道路
    {
        Check();
    }

    void Check()
    {
        if (PlayerControl._instance != null)
        {
            if (createBool)
            {
                float distance = this.transform.position.z - PlayerControl._instance.Ball.transform.position.z;
                if (Mathf.Abs(distance) <= 50)
                {
                    Road.Instance.desObj();
                    // Clearing the flag stops later frames that are still in range from calling
                    // desObj again.
                    createBool = false;
                }
            }
        }
    }
}
