using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIPlayerBoomControl : MonoBehaviour
{

    [Header("球炸裂动画")] public Animation boomAnima;

    /// <summary>
    /// Each activation replays the burst clip and deactivates the object once the clip stops, so
    /// the object can be pooled and re-enabled.
    /// </summary>
    void OnEnable()
    {
        boomAnima.Play("ballBoom");
        StartCoroutine(AnimListener(boomAnima, "ballBoom", () =>
        {
            gameObject.SetActive(false);
        }));
    }

    /// <summary>
    /// Polls once per frame until the clip stops playing, then runs the optional callback.
    /// </summary>
    IEnumerator AnimListener(Animation anim, string animName, Action act = null)
    {
        while (anim.IsPlaying(animName))
        {
            yield return null;
        }

        if (act != null)
        {
            act();
        }
    }

    void OnDisable()
    {
        // Clears any pending listener so a stale callback cannot fire later.
        StopAllCoroutines();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
