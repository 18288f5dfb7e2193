/*
 * Reacts to the player's trigger contacts by tag, with each tag driving changes on shared
 * singletons such as PlayerControl, RunIngDlg2, AudioManager and the object pools. UseR starts
 * power mode by setting PlayerControl's speed, _isR flag and timer, and the obstacle branch reads
 * _isR to destroy obstacles instead of calling Death. The big-ramp branch starts DelayTime, which
 * half a second later advances gearIndex and looks up the next gearPosition in
 * IncreaseSpeedConfig. Hide hides obstacles, collectibles and letters lying within 50 units along
 * z of the ball on every listed road.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
    public Transform ObjParent;
    public Transform Obj;
    int id = 0;
    [Header("撞击到相同球的声音")]
     List<string> toHitSound = new List<string> { "ToHit1", "ToHit2", "ToHit3", "ToHit4" };
    [Header("飞走的声音")]
    List<string> flySound = new List<string> { "Fly1", "Fly2", "Fly3", "Fly4" , "Fly5"};
    static System.Action ft;

    void Start()
    {
   
    }
    void Update()
    {

    }
    /// <summary>
    /// Waits 0.1 s so the fly sound follows the hit sound started in the same contact; the int
    /// Random.Range excludes its upper bound, so the index covers 0 to Count-1 (0 to 4 here).
    /// </summary>
    IEnumerator PlayFlySound()
    {
        yield return new WaitForSeconds(0.1f);
        AudioManager._instance.PlayAudioEffect(flySound[UnityEngine.Random.Range(0, flySound.Count)],false);
    }
    /// <summary>
    /// 触发大招：特殊机关 Prop_R 和游戏界面的大招按钮（RunIngDlg2）都从这里放大招
    /// </summary>
    public void UseR()
    {
        AudioManager._instance.PlayAudioEffect("R_prop", false);
        RunIngDlg2._instance.R_propAnima.gameObject.SetActive(true);
        RunIngDlg2._instance.R_propAnima.Play("R_propAnima");
        // The callback given to AnimListener stops and hides the animation object again.
        StartCoroutine(UserData._instance.AnimListener(RunIngDlg2._instance.R_propAnima, "R_propAnima", () =>
        {
            RunIngDlg2._instance.R_propAnima.Stop();
            RunIngDlg2._instance.R_propAnima.gameObject.SetActive(false);
        }));
        // _isR is what the Item_Obs branch checks, and _rTimer is reset to 0 so the count restarts
        // even if power mode is already running.
        PlayerControl._instance.playerSpeed = 50;
        PlayerControl._instance._isR = true;
        PlayerControl._instance.PropCollision.SetActive(true);
        PlayerControl._instance.R_Effect.transform.localPosition = Vector3.zero;
        PlayerControl._instance.R_Effect.SetActive(true);
        PlayerControl._instance.R_suduxian.SetActive(true);
        PlayerControl._instance._rTimer = 0;
        Debug.Log("触发大招。。。");
        PlayerControl._instance.R_camera.gameObject.SetActive(true);
        // Alpha is set to 0 before activation so the overlay starts fully transparent.
        RunIngDlg2._instance.Mengban.color = new Color(0, 0, 0, 0);
        RunIngDlg2._instance.Mengban.gameObject.SetActive(true);
    }

    private void OnTriggerEnter(Collider other)
    {
        //碰到特殊机关
        if (other.gameObject.tag == "Prop_R")
        {
            UseR();
        }
        //碰到一级跳
        if (other.gameObject.tag == "Item_Jump")
        {
            SDKTool._instan.Vibrations(50, true);
            AudioManager._instance.PlayAudioEffect("jump", false);
            // Clears the big-jump flag that the DaTiaoBan branch sets, before the normal jump
            // starts.
            PlayerControl._instance.daTiaoInfo.daTiao = false;
            if (other.gameObject.GetComponent<Animation>() != null)
            {
                other.gameObject.GetComponent<Animation>().Play("Item_JumpAnim");

            }
            PlayerControl._instance.BallJump2();
        }
        //碰到障碍物
        if (other.gameObject.tag == "Item_Obs")
        {
            // Rebound is triggered even when the player is invincible.
            if (other.gameObject.GetComponent<Rebound>() != null)
            {
                other.gameObject.GetComponent<Rebound>().change();
            }
            if (!PlayerControl._instance.invincible)
            {
                // Records the last obstacle hit and its parent.
                ObjParent = other.transform.parent;
                Obj = other.transform;

                
                // In power mode the obstacle is hidden; if its grandparent is also tagged
                // Item_Obs, that grandparent is hidden too. The branch needs the obstacle to have
                // a grandparent.
                if (PlayerControl._instance._isR)
                {
                    AudioManager._instance.PlayAudioEffect("R_des", false);
                    Effecttem eff =  EffectControl._instance.CreateOne(other.transform, EnumEffect.PowerDestroy);
                    if (other.transform.parent.parent.tag == "Item_Obs")
                    {
                        other.transform.parent.parent.gameObject.SetActive(false);
                    }
                    other.gameObject.SetActive(false);
                }
                else if(!PlayerControl._instance.huzhao.activeInHierarchy) PlayerControl._instance.Death();
                else
                {
                    return;
                }
            }
        }
        //碰到金蛋
        if (other.gameObject.tag == "jindan")
        {          
            AppData.Instance.getGoldeggNum_100++;

            SDKTool._instan.Vibrations(50, true);
            // The cast binds to getSpeed before the multiply, and the division is integer. For
            // example, getSpeed 3.7 gives (int) 3, then 5*3 = 15, then 15/2 = 7 coins.
            UserData._instance.getCoinNumOnce =UserData._instance.getCoinNumOnce +5*(int)AppData.Instance.getSpeed/2;
            AudioManager._instance.PlayAudioEffect("jindan", false);
            // The egg is restored before pool entry 6 is created at its transform.
            other.GetComponent<OtherItem>().restore();
            OtherPool._instance.Create(6, other.gameObject.transform,false); 
        }

        if(other.gameObject.tag == "IncreaseSpeed")
        {
            PlayerControl._instance.IncreaseSpeed2();
        }

        //大跳板
        if (other.gameObject.tag == "DaTiaoBan")
        {
            // Reads decline from the RoadPerfad on the trigger's grandparent and adds it to
            // downNum. Zero or negative marks the jump as going down (false) and positive as going
            // up. For example, -2 gives false and 3 gives true.
            float num = other.transform.parent.parent.gameObject.GetComponent<RoadPerfad>().decline;
            PlayerControl._instance.daTiaoInfo.downNum += num;
            if (num<0 || num==0)
            {
                PlayerControl._instance.daTiaoInfo.DaTiaoUpOrDown = false;
            }
            if (num > 0)
            {
                PlayerControl._instance.daTiaoInfo.DaTiaoUpOrDown = true;
            }
            // Sets the jump parameters before btnJum runs; DelayTime then changes colour and gear
            // 0.5 s later.
            PlayerControl._instance.daTiaoInfo.daTiao = true;
            PlayerControl._instance.jumpSpeed1 = 0.2f;
            PlayerControl._instance.acceleration = 0.331f;
            PlayerControl._instance.btnJum();
            StartCoroutine(DelayTime());
        }

        //碰到相同球
        if (other.gameObject.tag == "SamePlayerObj")
        {
            OtherPool._instance.Create(3, this.transform, false);
            //震动
            SDKTool._instan.Vibrations(50, true);
            AudioManager._instance.PlayAudioEffect(toHitSound[UnityEngine.Random.Range(0, toHitSound.Count)],false);
            StartCoroutine(PlayFlySound());
            // Increments the collected count and plays its counter animation.
            RunIngDlg2._instance.collectHaveNum += 1;
            RunIngDlg2._instance.RunIngCheckpointInfo.collectHaveNum.GetComponent<Animation>().Play("numChange");

            if (other.GetComponent<OtherItem>() != null)
            {
                // moveOut is set only when the ball has an OtherItem component.
                other.GetComponent<OtherItem>().moveOut = true;
            }
        }
        //碰到绿色转珠
        if (other.gameObject.tag == "LvSe")
        {
            OtherPool._instance.Create(4, this.transform, false);
            //震动
            SDKTool._instan.Vibrations(50, true);

            AudioManager._instance.PlayAudioEffect("Same",false);
            // Needs a LetterNum component on the bead; its letter goes to AddWords before the bead
            // is hidden.
            string letterNum = other.gameObject.GetComponent<LetterNum>().letterNum;
            RunIngDlg2._instance.AddWords(letterNum);      //收集单词
            other.gameObject.SetActive(false);
        }
        //碰到跳板
        if (other.gameObject.tag == "TiaoBan")
        {
        }
    }
    IEnumerator DelayAddDiamonds()
    {
        yield return new WaitForSeconds(0.1f);
    }
    IEnumerator DelayTime()
    {
        yield return new WaitForSeconds(0.5f);
        PlayerControl._instance.ChangeColourIng2();
        PlayerControl._instance.changeIng = true;
        IncreaseSpeedConfig cfg = ConfigList._instance.IncreaseSpeedConfig;
        // gearIndex is read before it is incremented. Indices below 13 pick the Distance column by
        // speedId (0, 1, otherwise Distance2). Higher indices reuse row 12's Distance2. For
        // example, index 4 with speedId 1 sets gearPosition to row 4's Distance1 and gearIndex to
        // 5; index 13 uses row 12's Distance2.
        int index = PlayerControl._instance.gearIndex;
        PlayerControl._instance.gearIndex = index + 1;
        if (index < 13)
        {
            int dis = 0;
            if (UserData._instance.speedId == 0)
            {
                dis = cfg.GetInfo(index).Distance;
            }
            else if (UserData._instance.speedId == 1)
            {
                dis = cfg.GetInfo(index).Distance1;
            }
            else
            {
                dis = cfg.GetInfo(index).Distance2;
            }
            PlayerControl._instance.gearPosition = dis;
        }
        else
        {
            PlayerControl._instance.gearPosition = cfg.GetInfo(12).Distance2;
        }
    }
    public void Hide()
    {
        //隐藏出现的障碍物
        if (Road.Instance != null)
        {
            //隐藏之后如果之后还有这种类型的障碍物是不会出现的
            if (Road.Instance.roadList.Count != 0)
            {
                List<GameObject> roadsList = new List<GameObject>();
                // A copy of road5List, so adding the roadList entries below leaves road5List as
                // it is.
                roadsList.AddRange(Road.Instance.road5List);
                // Roads from roadList are appended after road5List's, so both sets are scanned in
                // one pass.
                for (int i = 0; i < Road.Instance.roadList.Count; i++)
                {
                    roadsList.Add(Road.Instance.roadList[i]);
                }
                for (int j = 0; j < roadsList.Count; j++)
                {
                    // Obstacles is used without a null check, unlike collectObj and letters below,
                    // so each listed road needs a RoadPerfad with Obstacles set.
                    Transform Obstacles = roadsList[j].GetComponent<RoadPerfad>().Obstacles;
                    for (int i = 0; i < Obstacles.childCount; i++)
                    {
                        float obsZ = Obstacles.GetChild(i).position.z;
                        float ballZ = PlayerControl._instance.Ball.transform.position.z;
                        float num = obsZ - ballZ;
                        // Abs covers both ahead of and behind the ball. For example, with the ball
                        // at z 100, an object at z 130 (30 away) is hidden and one at z 160 (60
                        // away) is kept. Only Item_Obs-tagged children are hidden here.
                        if (Mathf.Abs(num) <= 50)
                        {
                            if (Obstacles.GetChild(i).gameObject.tag == "Item_Obs")  //障碍物不显示
                            {
                                Obstacles.GetChild(i).gameObject.SetActive(false);
                            }
                        }
                    }
                    //金蛋或障碍物
                    if (roadsList[j].GetComponent<RoadPerfad>().collectObj != null)
                    {
                        Transform collectObj = roadsList[j].GetComponent<RoadPerfad>().collectObj;
                        for (int k = 0; k < collectObj.childCount; k++)
                        {
                            float obsZ = collectObj.GetChild(k).position.z;
                            float ballZ = PlayerControl._instance.Ball.transform.position.z;
                            float num = obsZ - ballZ;
                            if (Mathf.Abs(num) <= 50)
                            {
                                // Collectible children within range are hidden whatever their tag.
                                collectObj.GetChild(k).gameObject.SetActive(false);
                            }
                        }
                    }
                    //转珠
                    if (roadsList[j].GetComponent<RoadPerfad>().letters != null)
                    {
                        Transform letters = roadsList[j].GetComponent< RoadPerfad>().letters;
                        for (int k = 0; k< letters.childCount; k++)
                        {
                            float obsZ = letters.GetChild(k).position.z;
                            float ballZ = PlayerControl._instance.Ball.transform.position.z;
                            float num = obsZ - ballZ;
                            if (Mathf.Abs(num) <= 50)
                            {
                                // Letter children within range are hidden the same way.
                                letters.GetChild(k).gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }
}
