/*
 * Handles trigger contacts during the jump stage. A gold egg adds coins and spawns pool item 8. A
 * center hit raises a streak counter, and the particle turns red once it reaches 2. Landing on a
 * board settles the streak and advances Road.jumpPointList: the front point sinks and is removed,
 * and the next one is created. On the last board the stage is marked passed, and End waits two
 * seconds, possibly unlocks the next level, and opens the result dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JumpTrigger : MonoBehaviour
{
    [Header("连击特效颜色更换")]
    public ParticleSystem particle;
    int time1 = 0;
    bool onffo = true;
    [Header("是否触发中心点")]
    public bool isCenter = false;
    [Header("连续击中中心次数")]
    public int _Num = 0;

    bool isJindan = false;

    /// <summary>
    /// Clears the streak and egg state each time the object is enabled, so a new run starts with a
    /// white particle.
    /// </summary>
    private void OnEnable()
    {
        isJindan = false;
        particle.startColor = Color.white;

        _Num = 0;
        isCenter = false;

        time1 = 0;
        onffo = true;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!onffo)
        {
            time1 += 1;
            if (time1 % 20 == 0)
            {
                time1 = 0;
                onffo = true;
            }
        } 
    }

    void OnTriggerEnter(Collider other)
    {
        // Vibrates on every trigger contact, before any tag is checked.
        SDKTool._instan.Vibrations(50, true);
        if (other.gameObject.tag == "jindan")
        {
            AppData.Instance.getGoldeggNum_100++;
            isJindan = true;
            // The division is integer division. With getSpeed 3, 5 * 3 / 2 gives 7.
            UserData._instance.getCoinNumOnce += 5 * (int)AppData.Instance.getSpeed /2;
            AudioManager._instance.PlayAudioEffect("jindan", false);
            other.gameObject.SetActive(false);

            OtherPool._instance.Create(8, other.transform);
        }

        if (other.gameObject.tag == "jump_xin")
        {
            isCenter = true;
            _Num++;
            // A second consecutive center landing turns the effect red.
            if (_Num >= 2)
            {
                particle.startColor = Color.red;
            }

            other.gameObject.GetComponent<Animation>().Play("guangboAnima");
            // The center effect is skipped if an egg was taken since the last board landing.
            if (!isJindan)
            {
                EffectControl._instance.CreateOne(other.transform, 3);

            }
        }

        if (other.gameObject.tag == "TiaoBan")
        {
            JumpBallInfo._instance.player2_Z = PlayerControl._instance.transform.position.z;
            if (isJindan)
            {
                isJindan = false;
            }
            // If the center was not hit since the previous landing, the streak resets. _Num
            // therefore counts consecutive boards with a center hit.
            if (isCenter == false)
            {
                _Num = 0;
                particle.startColor = Color.white;
            }
            if (isCenter)
            {
                isCenter = false;
            }

            AudioManager._instance.PlayAudioEffect("Down", false);

            RunIngDlg2._instance.RunIngCheckpointInfo.jumpNum++;
            RunIngDlg2._instance.RunIngCheckpointInfo.jumpNumT.GetComponent<Animation>().Play("numChange");

            // With two or more points left, the first two become the current jump. The first is
            // told to sink and then removed, and a new point is requested. With one point left,
            // this landing was on the final board.
            if (Road.Instance.jumpPointList.Count > 1)
            {
                JumpBallInfo._instance.StartPoint = (Road.Instance.jumpPointList[0]);
                JumpBallInfo._instance.endPoint = (Road.Instance.jumpPointList[1]);

                JumpBallInfo._instance.Info();

                Road.Instance.jumpPointList[0].GetComponent<JumpObj>().PlayAnim();

                Road.Instance.jumpPointList.Remove(Road.Instance.jumpPointList[0]);

                Road.Instance.JumpCreateNext();
            }
            else
            {
                UserData._instance.isPass = true;
                JumpBallInfo._instance.jumpIng = false;

                // The board collider's grandparent is expected to carry JumpObj. Fireworks and
                // their sound play only when it does.
                if (other.transform.parent.parent.gameObject.GetComponent<JumpObj>() != null)
                {
                    other.transform.parent.parent.gameObject.GetComponent<JumpObj>().yanhua.SetActive(true);
                    AudioManager._instance.PlayAudioEffect("caidai", false);
                }
                
                StartCoroutine(End());
            }
        }
    }
    /// <summary>
    /// Waits 2 seconds. It unlocks and saves the next level only when this level is the highest
    /// unlocked one and not the last config entry. With 5 levels (0 to 4), max 3 becomes 4, and 4
    /// stays 4.
    /// </summary>
    IEnumerator End()
    {
        yield return new WaitForSeconds(2f);
        if (UserData._instance.jumpCheckpointId == UserData._instance.jumpMaxID)
        {
            if (UserData._instance.jumpMaxID < ConfigList._instance.JumpConfig._JumpInfo.Count - 1)
            {
                UserData._instance.jumpMaxID++;
                GameData._instance.SetInt("JumpMaxID", UserData._instance.jumpMaxID);
                Debug.Log("解锁下一关...");
                UserData._instance.isJiesuo = true;
            }
            else
            {
                Debug.Log("当前已是最大关卡...");
            }
        }

        UIControl._instance.ShowDlg(DlgId.ResultDlg2);
    }

}
