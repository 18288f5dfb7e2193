/*
 * Serializable settings groups shown in the Unity inspector: ChangeColour holds colour timings and
 * palettes. DaTiao holds big-jump state, which PlayerCollision changes at run time through daTiao,
 * downNum and DaTiaoUpOrDown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class ChangeColour
{
    [Header("时间1")]
    public int ChangeTime1 = 0;//默认加速之间
    [Header("时间2")]
    public int ChangeTime2 = 0;//数据变化之间
    [Header("时间3")]
    public int ChangeTime3 = 20;//之后每隔20个
    [Header("颜色值1")]
    public List<Color> ColorNum1;
    [Header("颜色值2")]
    public List<Color> ColorNum2;
    public List<Material> MaterialTwo;
    [Header("科技主题障碍物的颜色值")]
    public List<Color> themeColorNum;
    [Header("无尽模式中障碍物的颜色")]
    public Color color3;
}
[Serializable]
public class DaTiao
{
    [Header("是否大跳")]
    public bool daTiao = false;
    [Header("大跳的速度")]
    public float daTiaoSpeed = 0.2f;
    [Header("大跳的距离")]
    public float daTiaoJuLl = 0.5f;
    [Header("角色下降或者上升多少米")]
    public float downNum = 0;
    [Header("上升或者下降false是下降,true是上升")]
    public bool DaTiaoUpOrDown = false;

}
