using UnityEngine;

/// <summary>
/// Holds a letter number as a string that other scripts can read. The default value is "1".
/// </summary>
public class LetterNum : MonoBehaviour
{
    public string letterNum = "1";
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
