/*
 * Flashes through propSprites for half a second after each enable, changing the shown sprite every
 * frame, then deactivates its own object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PropShow : MonoBehaviour {
    public Image propImage;
    public List<Sprite> propSprites;
    float cTime = 0f;
    int index = 0; 
    // Use this for initialization
    void Start () {
		
	}
    void OnEnable()
    {
        cTime = 0;
        index = 0;
        // An empty propSprites list makes this index throw.
        propImage.sprite = propSprites[index];
    }
	// Update is called once per frame
	void Update () {
        cTime += Time.deltaTime;
        // Deactivating ends the cycle; the next OnEnable restarts the timer and the first sprite.
        if (cTime >= 0.5f)
        {
            gameObject.SetActive(false);
        }
        else
        {
        
            if (++index >= propSprites.Count)
            {
                index = 0;
            }
            propImage.sprite = propSprites[index++];
        }

    }
}
