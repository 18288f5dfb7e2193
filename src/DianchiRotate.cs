/*
 * Spins its object about the Y axis at 100 degrees per second.
 */
using UnityEngine;

public class DianchiRotate : MonoBehaviour {
    public DianchiRotate() {
    }

    private void Start() {

    }

    private void Update() {
        this.transform.Rotate(new Vector3(0, -1, 0) * 100 * Time.deltaTime);
    }


}
