/*
 * Replays an effect on demand, skipped while Player.des is set, with a sound played either at once
 * or, on the laser layer, after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public CameraMove cameraMove;
    public GameObject Effect;



    // Use this for initialization
    void Start()
    {

    }


    void OnEnable()
    {
        Effect.SetActive(false);
    }

    public void ShowEffect()
    {
        if (Player._instance.des)
        {
            return;
        }
        // Switching off before on restarts the effect even when it is already showing.
        Effect.SetActive(false);

        Effect.SetActive(true);

        // Laser objects delay the sound by 2 s and hide the effect 1 s after that, counted from
        // the last start.
        if (this.gameObject.layer == Layer.jiguangdeng)
        {
            StopAllCoroutines();
            StartCoroutine(LoadSound());
        }
        else
        {
            AudioManager._instance.PlayAudioEffect("jinqiu", false);
        }

    }

    IEnumerator LoadSound()
    {

        yield return new WaitForSeconds(2);
        // The laser sound is skipped while Player.isPlayAudio is false, but the hide still
        // follows.
        if (Player._instance.isPlayAudio)
        {
            AudioManager._instance.PlayAudioEffect("jiguang", false);
        }


        yield return new WaitForSeconds(1);
        Effect.SetActive(false);

    }



    private void Update()
    {

    }


    private void OnDisable()
    {
        // Hiding here keeps the effect from showing again on re-enable, and stopping coroutines
        // drops any pending sound and hide.
        Effect.SetActive(false);
        this.StopAllCoroutines();
    }


}
