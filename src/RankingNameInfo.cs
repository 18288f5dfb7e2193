/*
 * Holds one ranking name and its ID, parsed from the first two string cells.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RankingNameInfo
{
	[Header("ID下标")]
	public int Index;
	[Header("名字")]
	public string Name;
	public static RankingNameInfo Parse(List<string> list)
	{
		RankingNameInfo info = new RankingNameInfo();
		int.TryParse(list[0], out info.Index);
		info.Name = list[1];
		return info;
	}
}
