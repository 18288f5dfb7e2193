/*
 * Serializable plain data for one ranking entry, with public fields only.
 */
using System;

[Serializable]
public class RankData
{
    public string nickName;
    public int avatarID;
    public float score;
    public int level;
    public int starsNum;
    public int rankIndex;
}
