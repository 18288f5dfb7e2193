using UnityEngine;
using DG.Tweening;
/// <summary>
/// Only holds scene references, with no behaviour yet.
/// </summary>
public class CoinMove : MonoBehaviour
{

    public GameObject coinObj;
    public Transform coinTarget;


    // Update is called once per frame
    void Update()
    {
    }




}
