using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class SkinInfo : MonoBehaviour
{
    /// <summary>
    /// Transform scaled up when this skin is centred in the list.
    /// </summary>
    [Header("子节点大小")]
    public Transform info;
    [Header("皮肤")]
    public Image skin;
    /// <summary>
    /// Mark that stays active while this skin is the chosen one.
    /// </summary>
    [Header("是否选择")]
    public GameObject choose;
    [Header("是否解锁")]
    public GameObject suo;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    
}
