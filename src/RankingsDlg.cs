/*
 * Ranking panel that, each time it is enabled, reads the current and highest unlocked level from
 * GameData and requests the current level's ranking. GetloadRank sends a WorldRankings request
 * wrapped under the key data through Net's coroutine. GetrankInfo parses the reply: myRank fills
 * the player's own row and is saved to GameData. rankLists is rebuilt into _rankList, each field
 * is range-checked, and the first three entries fill the top-three slots.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关卡排行榜界面：显示所选关卡排行的前三名和自己的名次，拖动 ScrollbarHelper 换关卡时重新请求。
/// </summary>
public class RankingsDlg : MonoBehaviour
{
    /// <summary>
    /// GetrankInfo builds its GameData keys from this value when the reply arrives, not from the
    /// pointId that was requested.
    /// </summary>
    [Header("当前查看排行的关卡")]
    public int currentPointID = 0;
    [Header("解锁的最大关卡，更高的关卡不能查看")]
    public int maxPointID = 0;

    [Header("排行榜第一的数据信息")]
    public Image FirstT;
    public Text FirstName;
    public Text FirstScore;
    [Header("排行榜第二的数据信息")]
    public Image SecondT;
    public Text SecondName;
    public Text SecondScore;
    [Header("排行榜第三的数据信息")]
    public Image ThirdT;
    public Text ThirdName;
    public Text ThirdScore;
    [Header("玩家的排行数据信息")]
    public Text MyRank;
    public Image MyT;
    public Text MyName;
    public Text MyScore;

    [Header("排行数据列表")]
    public List<RankData> _rankList = new List<RankData>();

    /// <summary>
    /// 打开时从存档读取当前关卡和解锁的最大关卡（ScrollbarHelper 的 OnEnable 再从这里复制），
    /// 并请求当前关卡的排行。
    /// </summary>
    private void OnEnable()
    {
        currentPointID = GameData._instance.GetInt("currentPointID", 0);
        maxPointID = GameData._instance.GetInt("MaxPointID", 0);
        _rankList = new List<RankData>();
        // 0 是教学关，没有排行
        if (currentPointID > 0)
        {
            // Requests the first 20 entries, though only the top three are shown.
            GetloadRank(0, 20, currentPointID);
        }
    }

    /// <summary>
    /// 请求排行榜数据：
    /// 起始位置：start，获取的排行个数：count，关卡参数：pointId
    /// 例：GetloadRank(0, 20, 2) 请求关卡2排行榜的前二十名
    /// </summary>
    public void GetloadRank(int start, int count, int pointId)
    {
        // 和结算界面一样以 {"data": {...}} 发送 rpc 105，返回由 GetrankInfo 处理
        WorldRankings worldData = new WorldRankings();
        worldData.rpc = 105;
        worldData.rankStart = start;
        worldData.rankCount = count;
        worldData.type = pointId;

        Dictionary<string, WorldRankings> data = new Dictionary<string, WorldRankings>();
        data.Add("data", worldData);
        // JsonMapper serialises the dictionary, so the request's fields end up under the key data.
        string str = JsonMapper.ToJson(data);
        // The coroutine runs on this component, and Unity stops it when the panel's GameObject is
        // deactivated.
        StartCoroutine(Net._Instance.Send(str, GetrankInfo));
    }

    public void GetrankInfo(string str)
    {
        // Logs the raw reply at error level so it stands out in the console.
        Debug.LogError("获取排行后返回来的数据.." + str);
        // Net 请求失败时返回 "error"，这时排行榜保持原样
        if (str == "error")
        {
            Debug.Log("连接网络出错,读取本地数据...");
        }
        else
        {
            JsonData o = JsonMapper.ToObject(str);
            //解析玩家排名
            JsonData n = o["msgs"]["myRank"];
            if (n != null)
            {
                string rankIndex = "pointrankIndex_" + currentPointID.ToString();
                string result = "point_" + currentPointID.ToString();
                // 服务器的名次从0开始，显示时加1；0及以下显示为无
                int rankIndex1 = int.Parse(n.ToString()) + 1;
                // The rank is stored before the display check, so a missing rank is saved as a
                // value of 0 or less.
                GameData._instance.SetInt(rankIndex, rankIndex1);

                // Display buckets: 1 to 99 are shown exactly, 100 to 199 as 100~200, 200 to 499 as
                // 200~500, and 500 or more as 500+. Example: rank 150 shows 100~200.
                if (rankIndex1 <= 0)
                {
                    MyRank.text = "无";
                }
                else if (rankIndex1 < 100)
                {
                    MyRank.text = rankIndex1.ToString();
                }
                else if (rankIndex1 < 200)
                {
                    MyRank.text = "100~200";
                }
                else if (rankIndex1 < 500)
                {
                    MyRank.text = "200~500";
                }
                else
                {
                    MyRank.text = "500+";
                }

                // 没有存过用时的关卡默认是10000，表示还没有通关
                if (GameData._instance.GetFloat(result, 10000) >= 10000)
                {
                    MyScore.text = "未通关暂无纪录";
                }
                else
                {
                    // Shows the best time saved for this level under the key point_ plus the level
                    // id.
                    MyScore.text = GameData._instance.GetFloat(result, 10000).ToString() + "`S";
                }

                MyName.text = GameData._instance.GetString("PlayerID", "");
                // The saved avatar id is used directly as an index into _touxiangSprites.
                MyT.sprite = UserData._instance._touxiangSprites[GameData._instance.GetInt("TouxiangID", 0)];
            }

            //解析
            JsonData r = o["msgs"]["rankLists"];
            if (r != null)
            {
                // 空列表直接返回，下面才不会取 _rankList[0]
                if (r.Count == 0)
                    return;
                // Rebuilt from scratch, so entries from the previously viewed level do not remain.
                _rankList = new List<RankData>();
                for (int i = 0; i < r.Count; i++)
                {
                    RankData data = new RankData();
                    // Each field falls back to a default when it is missing or out of range; here
                    // a missing name becomes an empty string.
                    if (r[i]["nickName"] != null)
                    {
                        data.nickName = r[i]["nickName"].ToString();
                    }
                    else
                    {
                        data.nickName = "";
                    }

                    // 头像下标超出头像列表时用0号头像
                    if (r[i]["avatarID"] != null && int.Parse(r[i]["avatarID"].ToString()) < UserData._instance._touxiangSprites.Count)
                    {
                        data.avatarID = int.Parse(r[i]["avatarID"].ToString());
                    }
                    else
                    {
                        data.avatarID = 0;
                    }

                    // Negative or missing scores become 0.
                    if (r[i]["score"] != null && float.Parse(r[i]["score"].ToString()) >= 0)
                    {
                        data.score = float.Parse(r[i]["score"].ToString());
                    }
                    else
                    {
                        data.score = 0;
                    }

                    // Levels at or above _LevelInfoList.Count - 1 become 0. Example: with 10
                    // entries, level 8 is kept and level 9 becomes 0.
                    if (r[i]["level"] != null && int.Parse(r[i]["level"].ToString()) < UserData._instance._LevelInfoList.Count - 1)
                    {
                        data.level = int.Parse(r[i]["level"].ToString());
                    }
                    else
                    {
                        data.level = 0;
                    }

                    // Star counts of 4 or more become 0, which keeps them in the range 0 to 3.
                    if (r[i]["starsNum"] != null && int.Parse(r[i]["starsNum"].ToString()) < 4)
                    {
                        data.starsNum = int.Parse(r[i]["starsNum"].ToString());
                    }
                    else
                    {
                        data.starsNum = 0;
                    }

                    // Negative or missing rank indices become 0.
                    if (r[i]["rankIndex"] != null && int.Parse(r[i]["rankIndex"].ToString()) >= 0)
                    {
                        data.rankIndex = int.Parse(r[i]["rankIndex"].ToString());
                    }
                    else
                    {
                        data.rankIndex = 0;
                    }

                    _rankList.Add(data);
                }

                // Entries are shown in the order the server sent them with no sorting here, so
                // entry 0 fills the first place. avatarID was checked against the list's size
                // above.
                FirstT.sprite = UserData._instance._touxiangSprites[_rankList[0].avatarID];
                FirstName.text = _rankList[0].nickName;
                FirstScore.text = _rankList[0].score.ToString() + "M";

                // 不足三名时，空着的名次保持原来的显示
                if (_rankList.Count > 1)
                {
                    SecondT.sprite = UserData._instance._touxiangSprites[_rankList[1].avatarID];
                    SecondName.text = _rankList[1].nickName;
                    SecondScore.text = _rankList[1].score.ToString() + "M";
                }

                if (_rankList.Count > 2)
                {
                    ThirdT.sprite = UserData._instance._touxiangSprites[_rankList[2].avatarID];
                    ThirdName.text = _rankList[2].nickName;
                    ThirdScore.text = _rankList[2].score.ToString() + "M";
                }
            }
        }
    }
}
