/*
 * Fades the road, piece and collapse-section materials and the scene backdrop (camera background,
 * UI background image and fog) from one palette entry to another. Start and InitColor put every
 * target back to the inspector defaults. RandomColor picks one index and takes the material
 * colour, emission and scene colour from the same position in three parallel lists. Update then
 * calls ChangeColor once per frame, only in Classic mode, until all three tracked colours reach
 * their targets. The three materials share one current colour and one current emission, so each
 * step writes the same values to all of them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MaterialControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if more than one copy exists in a scene, the last one to wake is the one
    /// stored here.
    /// </summary>
    public static MaterialControl _instance;

    [Header("需要修改颜色的道路材质球")]
    public Material roadMaterial;
    [Header("需要修改颜色的片材质球")]
    public Material pianMaterial;
    [Header("在塌陷路段需要改变颜色的材质球")]
    public Material taxianMaterial;
    [Header("材质球初始的颜色值")]
    public Color defaultColor;
    [Header("材质球初始的自发光值")]
    public Color emissionColor;

    /// <summary>
    /// Parallel to emissionList and sceneColorList: RandomColor uses one index into all three, so
    /// those two lists need at least as many entries as this one.
    /// </summary>
    [Header("材质球需要修改为的颜色值数组")]
    public List<Color> colorList;
    [Header("材质球需要修改为的自发光值数组")]
    public List<Color> emissionList;

    [Header("需要进行颜色改变的摄像机")]
    public Camera mainCamera;
    [Header("需要进行颜色改变的BG")]
    public Image Bg_color;
    [Header("场景初始颜色值")]
    public Color sceneDefaultColor;
    [Header("场景颜色变化的颜色值数组")]
    public List<Color> sceneColorList;

    private Color currentSceneColor;//场景当前颜色值
    private Color changeSceneColor;//场景当前通过的颜色值
    private Color currentColor;//材质球当前颜色值
    private Color changeColor;//材质球通过的颜色值
    private Color currentEmission;//材质球当前自发光颜色值
    private Color changeEmission;//材质球当前通过的颜色值

    [Header("是否进行了颜色转换")]
    public bool toChangeColor = false;//是否进行了颜色转换
    [Header("是否正在进行颜色变换")]
    public bool isChangeColor = false;//是否正在进行颜色变换

    /// <summary>
    /// Added to or taken from each channel once per frame and not scaled by time: a channel going
    /// from 0 to 1 needs 50 frames, so the fade lasts longer at lower frame rates.
    /// </summary>
    private float changeValue = 0.02f;//变换步长

    private void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // Same reset as InitColor. Clearing isChangeColor stops Update from stepping any fade, and
        // each current field is set to what was just written, so the next fade starts from the
        // colour on screen.
        toChangeColor = false;
        isChangeColor = false;

        // The camera background, the UI background image and the fog are kept on the same scene
        // colour here and in ChangeColor.
        mainCamera.backgroundColor = sceneDefaultColor;
        Bg_color.color = sceneDefaultColor;
        RenderSettings.fogColor = sceneDefaultColor;
        currentSceneColor = sceneDefaultColor;

        roadMaterial.color = defaultColor;
        currentColor = roadMaterial.color;
        // Material.color covers only the main colour, so emission is written by shader property
        // name.
        roadMaterial.SetColor("_EmissionColor", emissionColor);
        currentEmission = emissionColor;

        pianMaterial.color = defaultColor;
        currentColor = pianMaterial.color;
        pianMaterial.SetColor("_EmissionColor", emissionColor);
        currentEmission = emissionColor;

        taxianMaterial.color = defaultColor;
        currentColor = taxianMaterial.color;
        taxianMaterial.SetColor("_EmissionColor", emissionColor);
        currentEmission = emissionColor;
    }

    /// <summary>
    /// 初始化颜色
    /// </summary>
    public void InitColor()
    {
            // Can be called at any time to cancel a fade midway and snap every target back to the
            // defaults, the same reset Start does at launch.
            toChangeColor = false;
            isChangeColor = false;
        
            mainCamera.backgroundColor = sceneDefaultColor;
            Bg_color.color = sceneDefaultColor;
            RenderSettings.fogColor = sceneDefaultColor;
            currentSceneColor = sceneDefaultColor;

            roadMaterial.color = defaultColor;
            currentColor = roadMaterial.color;
            roadMaterial.SetColor("_EmissionColor", emissionColor);
            currentEmission = emissionColor;

            pianMaterial.color = defaultColor;
            currentColor = pianMaterial.color;
            pianMaterial.SetColor("_EmissionColor", emissionColor);
            currentEmission = emissionColor;

            taxianMaterial.color = defaultColor;
            currentColor = taxianMaterial.color;
            taxianMaterial.SetColor("_EmissionColor", emissionColor);
            currentEmission = emissionColor;
    }

    /// <summary>
    /// 随机颜色
    /// </summary>
    public void RandomColor()
    {
        // Random.Range with int arguments excludes the upper bound, so index runs from 0 to
        // colorList.Count - 1. An empty colorList gives 0, and the indexing below then throws. The
        // same index picks the emission and scene colour, keeping the three targets as one matched
        // set.
        int index = UnityEngine.Random.Range(0, colorList.Count);
        changeColor = colorList[index];
        changeEmission = emissionList[index];
        changeSceneColor = sceneColorList[index];
        // Only arms the fade. The stepping happens frame by frame from Update, and nothing moves
        // while the game mode is not Classic.
        isChangeColor = true;
    }

    /// <summary>
    /// 进行颜色改变
    /// </summary>
    public void ChangeColor()
    {
        // Each channel steps by a fixed amount and stops at the target instead of passing it;
        // alpha takes the target's at once. The fade ends when all three colours have arrived.
        if (isChangeColor)
        {
            //进行场景颜色变化
            if (currentSceneColor != changeSceneColor)
            {
                if (currentSceneColor.r < changeSceneColor.r)
                {
                    // Worked step: r at 0.99 heading for 1.0 gives 1.01, and the clamp range
                    // [0.99, 1.0] returns exactly 1.0. Landing exactly on the target is what lets
                    // the equality check at the end succeed.
                    currentSceneColor.r = Mathf.Clamp(currentSceneColor.r + changeValue, currentSceneColor.r, changeSceneColor.r);
                }
                else if (currentSceneColor.r > changeSceneColor.r)
                {
                    // Going down, the clamp bounds are swapped so the target becomes the floor:
                    // 0.50 heading for 0.49 gives 0.48, which is returned as 0.49.
                    currentSceneColor.r = Mathf.Clamp(currentSceneColor.r - changeValue, changeSceneColor.r, currentSceneColor.r);
                }
                else
                {
                    // Reached when this channel already equals its target while another channel
                    // still differs; the channel is held where it is.
                    currentSceneColor.r = changeSceneColor.r;
                }

                if (currentSceneColor.g < changeSceneColor.g)
                {
                    currentSceneColor.g = Mathf.Clamp(currentSceneColor.g + changeValue, currentSceneColor.g, changeSceneColor.g);
                }
                else if (currentSceneColor.g > changeSceneColor.g)
                {
                    currentSceneColor.g = Mathf.Clamp(currentSceneColor.g - changeValue, changeSceneColor.g, currentSceneColor.g);
                }
                else
                {
                    currentSceneColor.g = changeSceneColor.g;
                }

                if (currentSceneColor.b < changeSceneColor.b)
                {
                    currentSceneColor.b = Mathf.Clamp(currentSceneColor.b + changeValue, currentSceneColor.b, changeSceneColor.b);
                }
                else if (currentSceneColor.b > changeSceneColor.b)
                {
                    currentSceneColor.b = Mathf.Clamp(currentSceneColor.b - changeValue, changeSceneColor.b, currentSceneColor.b);
                }
                else
                {
                    currentSceneColor.b = changeSceneColor.b;
                }
                currentSceneColor.a = changeSceneColor.a;

                // Inside the inequality check, so a scene colour that has already arrived is not
                // written again on later frames.
                mainCamera.backgroundColor = currentSceneColor;
                Bg_color.color = currentSceneColor;
                RenderSettings.fogColor = currentSceneColor;
            }


            //判断当前颜色值与目标颜色值是否相同
            if (currentColor != changeColor)
            {
                // Same per-channel stepping as the scene colour, applied to the single colour
                // shared by all three materials.
                if (currentColor.r < changeColor.r)
                {
                    currentColor.r = Mathf.Clamp(currentColor.r + changeValue, currentColor.r, changeColor.r);
                }
                else if (currentColor.r > changeColor.r)
                {
                    currentColor.r = Mathf.Clamp(currentColor.r - changeValue, changeColor.r, currentColor.r);
                }
                else
                {
                    currentColor.r = changeColor.r;
                }

                if (currentColor.g < changeColor.g)
                {
                    currentColor.g = Mathf.Clamp(currentColor.g + changeValue, currentColor.g, changeColor.g);
                }
                else if (currentColor.g > changeColor.g)
                {
                    currentColor.g = Mathf.Clamp(currentColor.g - changeValue, changeColor.g, currentColor.g);
                }
                else
                {
                    currentColor.g = changeColor.g;
                }

                if (currentColor.b < changeColor.b)
                {
                    currentColor.b = Mathf.Clamp(currentColor.b + changeValue, currentColor.b, changeColor.b);
                }
                else if (currentColor.b > changeColor.b)
                {
                    currentColor.b = Mathf.Clamp(currentColor.b - changeValue, changeColor.b, currentColor.b);
                }
                else
                {
                    currentColor.b = changeColor.b;
                }
                currentColor.a = changeColor.a;

                // Every renderer that uses these material objects shows the new colour.
                roadMaterial.color = currentColor;
                pianMaterial.color = currentColor;
                taxianMaterial.color = currentColor;
            }

            //判断当前自发光颜色值与目标颜色值是否相同
            if (currentEmission != changeEmission)
            {
                // Emission has its own current value, so it can arrive on a different frame than
                // the main colour.
                if (currentEmission.r < changeEmission.r)
                {
                    currentEmission.r = Mathf.Clamp(currentEmission.r + changeValue, currentEmission.r, changeEmission.r);
                }
                else if (currentEmission.r > changeEmission.r)
                {
                    currentEmission.r = Mathf.Clamp(currentEmission.r - changeValue, changeEmission.r, currentEmission.r);
                }
                else
                {
                    currentEmission.r = changeEmission.r;
                }

                if (currentEmission.g < changeEmission.g)
                {
                    currentEmission.g = Mathf.Clamp(currentEmission.g + changeValue, currentEmission.g, changeEmission.g);
                }
                else if (currentEmission.g > changeEmission.g)
                {
                    currentEmission.g = Mathf.Clamp(currentEmission.g - changeValue, changeEmission.g, currentEmission.g);
                }
                else
                {
                    currentEmission.g = changeEmission.g;
                }

                if (currentEmission.b < changeEmission.b)
                {
                    currentEmission.b = Mathf.Clamp(currentEmission.b + changeValue, currentEmission.b, changeEmission.b);
                }
                else if (currentEmission.b > changeEmission.b)
                {
                    currentEmission.b = Mathf.Clamp(currentEmission.b - changeValue, changeEmission.b, currentEmission.b);
                }
                else
                {
                    currentEmission.b = changeEmission.b;
                }
                currentEmission.a = changeEmission.a;

                // The same emission property that Start and InitColor write.
                roadMaterial.SetColor("_EmissionColor", currentEmission);
                pianMaterial.SetColor("_EmissionColor", currentEmission);
                taxianMaterial.SetColor("_EmissionColor", currentEmission);
            }


            //都改变完成后
            if (currentSceneColor == changeSceneColor
                && currentColor == changeColor
                && currentEmission == changeEmission)
            {
                // Clearing isChangeColor here is the only point where a running fade stops on its
                // own; Update then stops calling ChangeColor.
                isChangeColor = false;
                toChangeColor = false;
            }
        }
    }


    void Update()
    {
        // If the mode is not Classic, isChangeColor stays set and the targets are kept, so the
        // fade resumes once the mode is Classic again.
        if (isChangeColor)
        {
            if (UIControl._instance.gameMode == GameMode.Classic)
            {
                ChangeColor();
            }
        }       
    }
}
