using UnityEngine;

public class Park : MonoBehaviour
{
    [Header("球球父节点")]
    public Transform ballParent;
    [Header("是否可以合成")]
    public GameObject isMerge;
    /// <summary>
    /// Position in AppData.Instance.ballLv where this slot's level is stored.
    /// </summary>
    [Header("该车位下标")]
    public int index = 0;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // A slot with no ball under it resets its stored level to 0 each frame.
        if(ballParent.childCount == 0)
        {
            AppData.Instance.ballLv[index] = 0;
        }
    }
}
