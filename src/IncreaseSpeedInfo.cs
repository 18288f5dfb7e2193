/*
 * Holds one row of speed-up settings and builds it from a list of string cells with Parse.
 * Whole-number cells go through int.TryParse, while JumpSpeed, Acceleration and TriggerDistance
 * are kept as raw strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//每隔多少米加速
[Serializable]
public class IncreaseSpeedInfo
{
	public int Index;
	[Header("速度")]
	public int PlayerSpeed;
	[Header("跳跃速度")]
	public string JumpSpeed;
	[Header("球跳越的高度，数值越小，越高")]
	public string Acceleration;
	[Header("多少米内跑这个速度")]
	public int Distance;
	[Header("调整触发距离")]
	public string TriggerDistance;
	[Header("多少米内跑这个速度")]
	public int Distance1;
	[Header("多少米内跑这个速度")]
	public int Distance2;
	public static IncreaseSpeedInfo Parse(List<string> list)
	{
		IncreaseSpeedInfo info = new IncreaseSpeedInfo();
		// A cell that is not an integer leaves its field at 0, and a list with fewer than eight
		// cells throws on indexing.
		int.TryParse(list[0], out info.Index);
		int.TryParse(list[1], out info.PlayerSpeed);
		info.JumpSpeed = list[2];
		info.Acceleration = list[3];
		int.TryParse(list[4], out info.Distance);
		info.TriggerDistance = list[5];
		int.TryParse(list[6], out info.Distance1);
		int.TryParse(list[7], out info.Distance2);
		return info;
	}
}
