/*
 * Makes a road section flash and then sink, or rise, once the player or an AI runner comes within
 * 65 units along z. OnEnable records the start position and the material colour. Update advances a
 * timer only while someone is in range and picks the phase from that timer. OnDisable puts the
 * position, colour and timer back, so a reused section starts fresh.
 */
using UnityEngine;
using DG.Tweening;
public class RoadMove : MonoBehaviour
{
    [Header("初始位置坐标点")]
    private Vector3 startPos;

    [Header("该段跑道材质")]
    public Material dimianMaterial;
    private Color startColor;
    private Color endColor;
    [Header("道路是否为塌陷道路，塌陷为true，上升为false")]
    public bool isDown = false;
    [Header("检测距离")]
    private float distance = 65f;
    private bool isPlayed = false;
    private float _time = 0;
    // Use this for initialization
    void OnEnable()
    {
        startPos = this.transform.localPosition;
        _time = 0;
        isPlayed = false;
        startColor = dimianMaterial.color;
        endColor = Color.red;
    }

    void Update()
    {
        // With no AI players the loop body never runs, so the section stays still even when the
        // player is close.
        for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)//更新玩家和ai距离
        {
            // The first runner found in range advances _time once and ends the loop, so the flash
            // and fall keep their timing however many runners are in range.
            if (Mathf.Abs(this.transform.position.z - Player._instance.transform.position.z) <= distance || Mathf.Abs(this.transform.position.z - UIControl._instance.AIPlayers[i].transform.position.z) <= distance)
            {
                _time += Time.deltaTime;
                // Flash schedule for a collapsing section: red up to 0.2 s, the original colour to
                // 0.5 s, red to 0.75 s, and the original colour to 1 s. A rising section does
                // nothing during this first second.
                if (_time <= 0.2f)
                {
                    if (isDown)
                    {
                        dimianMaterial.color = endColor;
                    }
                    else//上升目前不需要
                    {
                        break;
                    }
                }
                else if (_time <= 0.5f)
                {
                    if (isDown)
                    {
                        dimianMaterial.color = startColor;
                    }
                    else
                    {
                        break;
                    }
                }
                else if (_time <= 0.75f)
                {
                    if (isDown)
                    {
                        dimianMaterial.color = endColor;
                    }
                    else
                    {
                        break;
                    }
                }
                else if (_time <= 1f)
                {
                    if (isDown)
                    {
                        dimianMaterial.color = startColor;
                    }
                    else
                    {
                        break;
                    }
                }
                else//颤抖结束
                {
                    // isPlayed makes the collapse sound play once per enable, not on every frame
                    // of the fall.
                    if (isDown && !isPlayed)
                    {
                        AudioManager._instance.PlayAudioEffect("taxian", false);
                        isPlayed = true;
                    }
                    if (isDown)
                    {
                        // Sinks at 20 units per second along the object's own down axis until
                        // local y reaches -10, where it is clamped; starting from 0 this takes
                        // about half a second.
                        if (this.transform.localPosition.y <= -10)
                        {
                            this.transform.localPosition = new Vector3(this.transform.localPosition.x, -10, this.transform.localPosition.z);
                            break;
                        }
                        else
                        {
                            this.transform.Translate(Vector3.down * 20 * Time.deltaTime);
                        }
                    }
                    else
                    {
                        // A rising section mirrors this, climbing at 20 units per second until
                        // local y reaches 0, where it is clamped.
                        if (this.transform.localPosition.y >= 0)
                        {
                            this.transform.localPosition = new Vector3(this.transform.localPosition.x, 0, this.transform.localPosition.z);
                            break;
                        }
                        else
                        {
                            this.transform.Translate(Vector3.up * 20 * Time.deltaTime);
                        }
                    }
                }
                break;
            }
        }
    }

    void OnDisable()
    {
        // Runs on every disable, so the next OnEnable reads the original colour as startColor
        // rather than red.
        this.transform.localPosition = startPos;
        dimianMaterial.color = startColor;
        _time = 0;
        isPlayed = false;
    }
}
