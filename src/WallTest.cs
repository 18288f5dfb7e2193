/*
 * Moves the object up and down between its starting height and that height plus the distance from
 * ori to des, at five units per second.
 */
using UnityEngine;

public class WallTest : MonoBehaviour
{
    public Transform ori;
    public Transform des;
    private float y = 0;
    private void OnEnable()
    {
        Debug.LogError(transform.position.y);
    }
    void Start()
    {
        Debug.Log(transform.position.y);
      
        y = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        float z = Mathf.PingPong(Time.time * 5, Vector3.Distance(ori.position, des.position));
        transform.position = new Vector3(transform.position.x, y + z, transform.position.z);

    }
}
