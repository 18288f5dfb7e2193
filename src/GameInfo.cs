/*
 * Sets up the scene for the current UIControl game mode. Awake publishes the instance, and Start
 * runs ShowGameTypeInfn once. That method first hides every mode-specific object, then turns on
 * only what the mode needs and sets the skybox, fog, ground texture and camera far plane. ChangeBg
 * is a separate jump-mode call that picks one random palette index and applies it to the pillar
 * material, background sprite and fog together. Both methods write to shared material assets and
 * global RenderSettings, so whichever runs last decides the look.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameInfo : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can read it from their Start onward; a second GameInfo in the
    /// scene would overwrite it.
    /// </summary>
    public static GameInfo _instance;
    [Header("前面两种玩法")]
    public GameObject player;
    [Header("后续玩法")]
    public GameObject player2;
    [Header("天空的材质球")]
    public List<Material> skyList;
    [Header("摄像机")]
    public Camera mainCamera;
    [Header("颜色")]
    public List<Color> colorList;
    [Header("跳跃模式的柱子颜色1")]
    public List<Color> jumpColor1;
    [Header("跳跃模式的雾效的颜色")]
    public List<Color> fogColorList;
    [Header("跳跃模式中的柱子的材质球")]
    public Material jumpMaterial;
    [Header("跳跃模式中的背景")]
    public Image jumpBg;
    [Header("跳跃模式中的背景图片")]
    public List<Sprite> jumpBgSprite;
    [Header("单词模式的背景图片")]
    public GameObject wordBg;
    [Header("地面的材质球")]
    public Material materialGround;
    [Header("地面的图片")]
    public List<Texture> groundSprite;
    [Header("无尽模式的背景")]
    public GameObject endlessBeiJing;
    [Header("无尽模式竹叶特效显示")]
    public GameObject Zhuye;
    [Header("其他模式雪花特效显示")]
    public GameObject Xuehua;
    [Header("跳跃模式的背景颜色id")]
    public int jumpColorID = 0;

    private void Awake()
    {
        _instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        ShowGameTypeInfn();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 根据游戏模式更改游戏内容
    /// </summary>
    public void ShowGameTypeInfn() 
    {
        // Everything is switched off first, so objects from a previous mode do not stay visible;
        // the branches below only switch things on.
        Xuehua.SetActive(false);
        Zhuye.SetActive(false);
        Road.Instance.wordStartRoad.SetActive(false);
        Road.Instance.thermeStartRoad.SetActive(false);
        Road.Instance.startRoad.SetActive(false);
        wordBg.SetActive(false);
        endlessBeiJing.SetActive(false);
        jumpBg.gameObject.SetActive(false);
        // Normal and War modes use the first player rig, and every other mode uses player2.
        if (UIControl._instance.gameMode == GameMode.NormalGame || UIControl._instance.gameMode == GameMode.WarMode)
        {
            player.SetActive(true);
            player2.SetActive(false);
            if (PlayerControl._instance != null)
            {
                PlayerControl._instance.Hide();
                PlayerControl._instance.jumpStartPoint.SetActive(false);
                PlayerControl._instance.jumpBall.SetActive(false);
            }
        }
        else
        {
            player.SetActive(false);
            player2.SetActive(true);
            if (UIControl._instance.gameMode == GameMode.JumpGame)
            {
                Xuehua.SetActive(true);
                jumpBg.gameObject.SetActive(true);
                // Jump mode uses the first skybox and a 100-unit far plane, which is shorter than
                // the 1000 used by the other player2 modes.
                RenderSettings.skybox = skyList[0];
                mainCamera.clearFlags = CameraClearFlags.Skybox;
                mainCamera.farClipPlane = 100;
            }
            else
            {
                mainCamera.farClipPlane = 1000;
                if (UIControl._instance.gameMode == GameMode.WordGame)
                {
                    Xuehua.SetActive(true);
                    // Word mode needs groundSprite to hold at least 2 textures and fogColorList at
                    // least 7 colors, since it reads index 6.
                    materialGround.mainTexture = groundSprite[1];
                    RenderSettings.fogDensity = 0.015f;
                    wordBg.SetActive(true);
                    RenderSettings.fogColor = fogColorList[6];
                    Road.Instance.wordStartRoad.SetActive(true);
                }
                else
                {
                    // Endless and any remaining mode share ground texture 0 and fog colorList[0];
                    // they differ only in the leaf or snow effect and in which start road is
                    // shown.
                    materialGround.mainTexture = groundSprite[0];
                    mainCamera.clearFlags = CameraClearFlags.Skybox;
                    RenderSettings.fogColor = colorList[0];
                    if (UIControl._instance.gameMode == GameMode.EndlessGame)
                    {
                        Zhuye.SetActive(true);
                        endlessBeiJing.SetActive(true);
                        Road.Instance.thermeStartRoad.SetActive(true);
                    }
                    else 
                    {
                        Xuehua.SetActive(true);
                        endlessBeiJing.SetActive(true);
                        Road.Instance.startRoad.SetActive(true);
                    }

                }
            }
        }
    }

    /// <summary>
    /// 开启跳跃模式中的颜色
    /// </summary>
    public void ChangeBg() 
    {
        jumpBg.gameObject.SetActive(true);
        // The integer Random.Range excludes its maximum, so the index lies in 0..Count-1.
        // jumpBgSprite and fogColorList must hold at least as many entries as jumpColor1. For
        // example, with 4 colors an index of 2 picks color 2, sprite 2 and fog color 2.
        jumpColorID = Random.Range(0, jumpColor1.Count);
        jumpMaterial.color = jumpColor1[jumpColorID];
        jumpBg.sprite = jumpBgSprite[jumpColorID];
        RenderSettings.fogColor = fogColorList[jumpColorID];
    }
}
