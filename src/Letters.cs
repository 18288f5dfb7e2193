using UnityEngine;

/// <summary>
/// Turns all child letters back on whenever this object is enabled, so letters hidden during play
/// reappear.
/// </summary>
public class Letters : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnEnable()
    {
        if (transform.childCount != 0)
        {
            for (int i = 0; i < transform.childCount ; i ++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
