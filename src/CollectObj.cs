/*
 * Prepares a group of collectable and obstacle balls each time it is enabled. It reactivates
 * children tagged SamePlayerObj and Item_Obs and tints every Item_Obs child with one colour chosen
 * at random. Info later hides the SamePlayerObj children and spawns an OtherPool object at each
 * one.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectObj : MonoBehaviour
{

    [Header("障碍物的球的预置")]
    public GameObject ObstaclePlayerObj;
    [Header("相同的球的预置")]
    public GameObject samePlayerObj;
    
    [Header("障碍物的球")]
    List<GameObject> ObstaclePlayer;
    [Header("相同的球")]
    List<GameObject> samePlayer;

    List<int> objListId = new List<int>();

    [Header("当前跑动的球的皮肤ID")]
    int nowMaterialID = 0;




    void OnEnable()
    {
        // Integer Range gives 0, 1 or 2, so ObsPlayerColor needs at least three entries; all
        // obstacles in this group share the chosen colour.
        int random = Random.Range(0, 3);

        // Both lists are rebuilt on every enable, so Info must run after OnEnable, and its
        // additions last only until the next enable.
        ObstaclePlayer = new List<GameObject>();
        samePlayer = new List<GameObject>();



        if (transform.childCount != 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.tag == "SamePlayerObj")
                {
                    transform.GetChild(i).gameObject.SetActive(true);

                }

                if (transform.GetChild(i).gameObject.tag == "Item_Obs")
                {
                   
                  
                    ObstaclePlayer.Add(transform.GetChild(i).gameObject);
                    transform.GetChild(i).gameObject.SetActive(true);

                }


            }
        }

        if (samePlayer.Count != 0)
        {
            for (int i = 0; i < samePlayer.Count; i++)
            {
                samePlayer[i].GetComponent<Renderer>().material.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
            }

        }

        if (ObstaclePlayer.Count != 0)
        {
            for (int i = 0; i < ObstaclePlayer.Count; i++)
            {
                ObstaclePlayer[i].GetComponent<Renderer>().material.color = UserData._instance.ObsPlayerColor[random];
            }

        }

    }



    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }




    public void Info()
    {

        if (transform.childCount != 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.tag == "SamePlayerObj")
                {
                    // The collider and renderer are switched off rather than the object, so the
                    // child stays active as the anchor for the spawned OtherPool object.
                    transform.GetChild(i).gameObject.GetComponent<SphereCollider>().enabled=false;
                    transform.GetChild(i).gameObject.GetComponent<MeshRenderer>().enabled = false;
                    samePlayer.Add(transform.GetChild(i).gameObject);
                    

                   OtherPool._instance.Create(0, transform.GetChild(i).transform, false);
                }


            }
        }
    }





}
