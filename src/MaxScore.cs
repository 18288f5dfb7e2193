/*
 * Serializable pair of a score display object and its 3D text.
 */
using UnityEngine;

[System.Serializable]
public class MaxScore {
    public GameObject MaxScoreObj;
    public TextMesh MaxScoreText;
}
