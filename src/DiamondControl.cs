using UnityEngine;

/// <summary>
/// Plays the pickup sound and the move animation when the player enters the trigger.
/// </summary>
public class DiamondControl : MonoBehaviour
{
    public Animator diamondAnima;

    // Use this for initialization
    void Start()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        // Compares the layer index, not a layer mask.
        if (other.gameObject.layer == Layer.player)
        {
            AudioManager._instance.PlayAudioEffect("zuanshi", false);
            diamondAnima.SetTrigger("move");
        }

    }

    // Update is called once per frame
    void Update()
    {

    }



}
