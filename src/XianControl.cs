using UnityEngine;

public class XianControl : MonoBehaviour
{

    public GameObject XianEffect;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void HideXian()
    {
        // Throws if XianEffect is unassigned in the Inspector.
        XianEffect.SetActive(false);
    }
}
