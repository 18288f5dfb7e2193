/*
 * Holds how many road segments of each of four difficulty levels a row uses. It is parsed from
 * five cells, and any non-integer cell becomes 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class RoadInfo
{
	public int Index;

	[Header("难度1路段数量")]
	public int Road1;
	[Header("难度2路段数量")]
	public int Road2;
	[Header("难度3路段数量")]
	public int Road3;
	[Header("难度4路段数量")]
	public int Road4;
	public static RoadInfo Parse(List<string> list)
	{
		RoadInfo info = new RoadInfo();
		int.TryParse(list[0], out info.Index);
		int.TryParse(list[1], out info.Road1);
		int.TryParse(list[2], out info.Road2);
		int.TryParse(list[3], out info.Road3);
		int.TryParse(list[4], out info.Road4);

		return info;
	}
}
