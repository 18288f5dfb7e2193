/*
 * Makes an image appear at a random spot, grow and fade in, then shrink and fade out and reappear
 * elsewhere, looping while enabled. T drives both alpha and scale and steps by 0.01 per frame, so
 * a full fade takes 100 frames whatever the frame time.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelShake : MonoBehaviour
{
    public Image shake;

    public float x1;
    public float x2;
    public float y1;
    public float y2;

    float X;
    float Y;

    bool isRandom = false;
    bool isChange = false;

    float T = 0;
    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnEnable()
    {
        isRandom = false;
        isChange = true;
        // Starts at a random T. For example, 0.4 reaches full size after 60 frames and then takes
        // 100 frames to vanish.
        T = Random.Range(0f, 1f);
        X = Random.Range(x1, x2);
        Y = Random.Range(y1, y2);
        transform.localPosition = new Vector3(X, Y, transform.localPosition.z);
        shake.color = new Color(1, 1, 1, T);
        shake.transform.localScale = new Vector3(0, 0, 1);
    }

    // Update is called once per frame
    void Update()
    {
        // Set when T reaches 0, so the move to a new random spot happens one frame later, while
        // the image is invisible.
        if (isRandom) 
        {
            isRandom = false;

            X = Random.Range(x1, x2);
            Y = Random.Range(y1, y2);
            transform.localPosition = new Vector3(X, Y, transform.localPosition.z);

            shake.transform.localScale = new Vector3(T, T, 1);
        }
        if (isChange)
        {
            T += 0.01f;
            if (T >= 1)
            {
                shake.color = new Color(1, 1, 1, 1);
                shake.transform.localScale = new Vector3(1, 1, 1);
                isChange = false;
            }
            else 
            {
                shake.color = new Color(1, 1, 1, T);
                shake.transform.localScale = new Vector3(T, T, 1);
            }
        }
        else 
        {
            T -= 0.01f;
            if (T <= 0)
            {
                shake.color = new Color(1, 1, 1, 0);
                shake.transform.localScale = new Vector3(0, 0, 1);
                isChange = true;
                isRandom = true;
            }
            else
            {
                shake.color = new Color(1, 1, 1, T);
                shake.transform.localScale = new Vector3(T, T, 1);
            }
        }    
    }
}
