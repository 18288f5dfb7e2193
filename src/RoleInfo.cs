/*
 * Holds one player skin row. Have and Skin are 1/0 flags parsed as integers, so a non-numeric cell
 * reads as 0, meaning not owned and not buyable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


//PlayerSkin
[Serializable]
public class RoleInfo
{
	public int Index;
	[Header("名字")]
	public string Name;
	[Header("价格")]
	public int Price;
	[Header("是否已经拥有1--拥有；0--尚未拥有")]
	public int Have;
	[Header("是否可以通过碎片购买1--可以；0--不可以")]
	public int Skin;

	public static RoleInfo Parse(List<string> list)
	{
		RoleInfo Info = new RoleInfo();
		int.TryParse(list[0], out Info.Index);
		Info.Name = list[1];
		int.TryParse(list[2], out Info.Price);
		int.TryParse(list[3], out Info.Have);
		int.TryParse(list[4], out Info.Skin);

		return Info;
	}
}
