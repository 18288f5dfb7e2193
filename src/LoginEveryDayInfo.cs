/*
 * Holds one daily-login reward row, parsed from four string cells. Number means a role ID when the
 * reward is a role.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LoginEveryDayInfo
{
	public int Index;
	[Header("送的东西的类型")]
	public string Type;
	[Header("数量，当送的是角色的时候该值为角色ID")]
	public int Number;
	[Header("是否已经领取了")]
	public bool Have;
	public static LoginEveryDayInfo Parse(List<string> list)
	{
		LoginEveryDayInfo info = new LoginEveryDayInfo();
		int.TryParse(list[0], out info.Index);
		info.Type = list[1];
		int.TryParse(list[2], out info.Number);
		// Only the exact text "True" counts as claimed, so "true" or "1" gives false.
		if (list[3] == "True")
		{
			info.Have = true;
		}
		else
		{
			info.Have = false;
		}
		return info;
	}
}
