// Part of the console host (a plain stand-in for the Unity player): stands in for the "Play
// Automatically" setting a scene file gives an Animation: each time its object is enabled, the
// Animation on it plays its first clip from the start.
using UnityEngine;

public class PlayAutomatically : MonoBehaviour
{
    private void OnEnable()
    {
        Animation animation = GetComponent<Animation>();
        foreach (string clip in animation)
        {
            animation.Play(clip);
            break;
        }
    }
}
