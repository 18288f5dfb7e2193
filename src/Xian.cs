using UnityEngine;

public class Xian : MonoBehaviour
{
    public GameObject xian2;


    private void OnEnable()
    {
        // Every enable hides xian2 again, so Play2 must run after enabling to show it.
        xian2.SetActive(false); 
    }
    // Start is called before the first frame update
    void Start()
    {
 
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Play2()
    {
        xian2.SetActive(true);
    }
}
