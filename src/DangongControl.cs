using UnityEngine;

/// <summary>
/// Slingshot obstacle. The owner type is copied from the Obstem component in Start, replacing the
/// inspector value.
/// </summary>
public class DangongControl : MonoBehaviour
{
    /// <summary>
    /// 触发弹弓动画的位置点
    /// </summary>
    [Header("触发弹弓攻击动画的位置点")]
    public Transform attackTrans;

    /// <summary>
    /// 小球后退的位置点
    /// </summary>
    [Header("触发小球后退的位置点")]
    public Transform ballBackTrans;

    /// <summary>
    /// 弹弓攻击动画
    /// </summary>
    [Header("弹弓攻击动画")]
    public Animation attackAnima;

    /// <summary>
    /// 此道具的归属类型  为默认AI
    /// </summary>
    [Header("此道具的归属类型")]
    public _propType _prop = _propType.def;

    // Use this for initialization
    void Start()
    {
        _prop = this.GetComponent<Obstem>()._prop;
    }

    private void OnEnable()
    {
       // Resets the attack animation to "Idle" each time a pooled slingshot is enabled again.
       attackAnima.Play("Idle");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
