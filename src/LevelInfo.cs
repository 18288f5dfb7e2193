/*
 * Holds one rank row and builds it from at least five string cells. int.TryParse turns any
 * non-numeric cell into 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


//段位题库
[Serializable]
public class LevelInfo
{
	public int Index;
	[Header("名字")]
	public string Name;
	[Header("分数")]
	public int Score;
	[Header("星星数量")]
	public int StartNum;
	[Header("段位下标")]
	public int LevelIndex;

	public static LevelInfo Parse(List<string> list)
	{
		LevelInfo info = new LevelInfo();
		int.TryParse(list[0], out info.Index);
		// The name cell is kept as given, with no trimming or checking.
		info.Name = list[1];
		int.TryParse(list[2], out info.Score);
		int.TryParse(list[3], out info.StartNum);
		int.TryParse(list[4], out info.LevelIndex);

		return info;
	}
}
