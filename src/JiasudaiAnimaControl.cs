using UnityEngine;

/// <summary>
/// Scrolls the speed-strip texture by moving its horizontal offset.
/// </summary>
public class JiasudaiAnimaControl : MonoBehaviour
{
    public Material jiasudaiMaterial;

    private float X = 0;
    // Start is called before the first frame update
    void Start()
    {
        jiasudaiMaterial.mainTextureOffset = new Vector2(X, 0);
    }

    private void OnEnable()
    {
        jiasudaiMaterial.mainTextureOffset = new Vector2(X, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // The offset moves 0.01 every frame, so the scrolling speed depends on frame rate; at 60
        // fps that is 0.6 per second. The material is shared, so this change affects every
        // renderer that uses it.
        jiasudaiMaterial.mainTextureOffset = new Vector2(X-=0.01f, 0); 
    }

    private void OnDisable()
    {
        jiasudaiMaterial.mainTextureOffset = new Vector2(X, 0);
    }
}
