using UnityEngine;

/// <summary>
/// Spinning pickup that hides on player contact and returns after three seconds.
/// </summary>
public class PropControl : MonoBehaviour {
    public GameObject prop;
    float timer = 0;
    bool isHide=false;
    // Use this for initialization
    void Start () {

	}

    private void OnEnable()
    {
        prop.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update () {
        transform.Rotate(new Vector3(0, 1, 0) * 100 * Time.deltaTime);
        if (isHide)
        {
            timer += Time.deltaTime;
            // The collider comes back together with the model, so it cannot be picked up again
            // while hidden.
            if (timer >=3) { timer = 0; isHide = false; prop.gameObject.SetActive(true);gameObject.GetComponent<BoxCollider>().enabled=true; }
        }
	}

    void OnTriggerEnter(Collider other)
    {
        // Guards against a second trigger in the same frame before the collider is disabled.
        if (isHide)
        {
            return;
        }

        if (other.gameObject.layer == Layer.player)
        { 
            prop.gameObject.SetActive(false);
            isHide = true;
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }
    /// <summary>
    /// Shows the model and turns the collider back on at disable, so a reused pickup starts
    /// visible and can be picked up.
    /// </summary>
    void OnDisable()
    {
        prop.gameObject.SetActive(true);
        timer = 0;
        isHide = false;
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }
}
