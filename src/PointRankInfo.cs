using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Holds the text and image fields of one ranking row.
/// </summary>
public class PointRankInfo : MonoBehaviour {
    public Text rankT;
    public Image rankTouxiang;
    public Text rankName;
    public Text rankScore;
    // Use this for initialization
    void Start () {
    }

	// Update is called once per frame
	void Update () {
	}
}
