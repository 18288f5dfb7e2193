// A plain stand-in for the game's server (the real one is not rebuilt), on 127.0.0.1. It answers the
// posts of Net, ResultDlg, RankingsDlg, SetDlg and SetTip (body {"data":{...}}, the rpc number picks
// the call) in the shape their receivers read, and serves the images the recommended games name.
// Each reply is worked out from the request and from what the server was sent before, which it keeps
// in memory; the versions, the notice flag, the recommended games and the redeem codes with their
// goods come from server-data.json beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public class GameServer
{
    private readonly object gate = new object();
    private readonly string folder = Path.GetDirectoryName(typeof(GameServer).Assembly.Location);
    // The devices that have logged in: the nickname and avatar the server knows each by.
    private readonly Dictionary<string, (string nickName, int avatarID)> players = new Dictionary<string, (string nickName, int avatarID)>();
    // The boards by game mode (type): the last result each device uploaded, best first (the highest
    // score, or on a level's board the shortest time); a tie keeps the earlier upload ahead.
    private readonly Dictionary<int, List<(string deviceID, int level, int starsNum, int score)>> boards = new Dictionary<int, List<(string deviceID, int level, int starsNum, int score)>>();
    // "deviceId code" of each code a device has redeemed.
    private readonly HashSet<string> redeemed = new HashSet<string>();
    private readonly List<string> feedback = new List<string>();
    private JsonObject data;
    private HttpListener listener;

    /// <summary>
    /// Reads server-data.json and starts listening on a free port of 127.0.0.1; returns the base url
    /// (Net's url, tjURL and rcURL).
    /// </summary>
    public string Start()
    {
        data = JsonNode.Parse(File.ReadAllText(Path.Combine(folder, "server-data.json"))).AsObject();
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string url = "http://127.0.0.1:" + port + "/";
        listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(Listen);
        return url;
    }

    public void Stop()
    {
        listener.Close();
    }

    private async Task Listen()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                // Stopped.
                return;
            }
            _ = Task.Run(() => Answer(context));
        }
    }

    private void Answer(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        HttpListenerResponse response = context.Response;
        byte[] body;
        try
        {
            if (request.HttpMethod == "GET")
            {
                lock (gate)
                {
                    body = Image(request.Url.AbsolutePath);
                }
                response.ContentType = "image/png";
            }
            else
            {
                string text;
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    text = reader.ReadToEnd();
                }
                JsonObject call = JsonNode.Parse(text)["data"].AsObject();
                // The rankings request names no device, so each reply to a device's own request
                // leaves its id in a cookie, and the rankings read "my" rank from that cookie.
                string device = (string)(call["deviceID"] ?? call["deviceId"]);
                if (device != null)
                {
                    response.AppendCookie(new Cookie("deviceID", Uri.EscapeDataString(device), "/"));
                }
                Cookie cookie = request.Cookies["deviceID"];
                JsonObject reply;
                lock (gate)
                {
                    reply = Reply(call, cookie == null ? null : Uri.UnescapeDataString(cookie.Value));
                }
                body = reply == null ? null : Encoding.UTF8.GetBytes(reply.ToJsonString());
                response.ContentType = "application/json";
            }
            response.StatusCode = body == null ? 404 : 200;
        }
        catch (Exception)
        {
            // Not a {"data":{...}} body with the fields of its rpc.
            body = null;
            response.StatusCode = 400;
        }
        if (body != null)
        {
            response.OutputStream.Write(body, 0, body.Length);
        }
        response.Close();
    }

    /// <summary>
    /// The reply to one call, or null for an rpc the game does not send.
    /// </summary>
    private JsonObject Reply(JsonObject call, string me)
    {
        switch ((int)call["rpc"])
        {
            case 100:
                return Login(call);
            case 104:
                return UploadScore(call);
            case 105:
                return Rankings(call, me);
            case 106:
                return Avatar(call);
            case 107:
                return NickName(call);
            case 108:
                return Feedback(call);
            case 1000:
                return RecommendedGames(call);
            case 1001:
                return RedeemCode(call);
        }
        return null;
    }

    // rpc 100: a new device is kept under the nickname and avatar it sends; a known one gets back
    // what the server has for it, with its ladder (type 0) and its board of the sent type.
    private JsonObject Login(JsonObject call)
    {
        string device = (string)call["deviceID"];
        int type = (int)call["type"];
        if (!players.ContainsKey(device))
        {
            players[device] = ((string)call["nickName"], (int)call["avatarID"]);
        }
        var player = players[device];
        var ladder = Board(0).FirstOrDefault(s => s.deviceID == device);
        var mode = Board(type).FirstOrDefault(s => s.deviceID == device);
        return Msgs(100, new JsonObject
        {
            ["deviceID"] = device,
            ["avatarID"] = player.avatarID,
            ["nickName"] = player.nickName,
            ["level"] = ladder.deviceID == null ? null : ladder.level,
            ["starsNum"] = ladder.deviceID == null ? null : ladder.starsNum,
            ["myScore"] = ladder.deviceID == null ? null : ladder.score,
            ["rankIndexF"] = RankOf(0, device),
            ["type"] = type,
            ["score"] = mode.deviceID == null ? null : mode.score,
            ["rankIndexT"] = RankOf(type, device),
            ["version_ios"] = data["version_ios"]?.DeepClone(),
            ["version_adroid"] = data["version_adroid"]?.DeepClone(),
            ["notice"] = data["notice"]?.DeepClone(),
        });
    }

    // rpc 104: the device's result replaces its last one on the board of its type; the reply is its
    // place there, counted from 0. A level's board (type above 0) holds times, the shortest first.
    private JsonObject UploadScore(JsonObject call)
    {
        string device = (string)call["deviceID"];
        int type = (int)call["type"];
        var board = Board(type);
        board.RemoveAll(s => s.deviceID == device);
        board.Add((device, (int)call["level"], (int)call["startsNum"], (int)call["score"]));
        boards[type] = (type > 0 ? board.OrderBy(s => s.score) : board.OrderByDescending(s => s.score)).ToList();
        return Msgs(104, new JsonObject { ["rankIndex"] = RankOf(type, device) });
    }

    // rpc 105: rankCount lines of the board of the type from rankStart, and the asking device's own
    // place (-1 when it has none there).
    private JsonObject Rankings(JsonObject call, string me)
    {
        int type = (int)call["type"];
        var board = Board(type);
        JsonArray lists = new JsonArray();
        foreach (var score in board.Skip((int)call["rankStart"]).Take((int)call["rankCount"]))
        {
            // A device that uploaded without logging in has no nickname or avatar here.
            bool known = players.ContainsKey(score.deviceID);
            lists.Add(new JsonObject
            {
                ["nickName"] = known ? players[score.deviceID].nickName : null,
                ["avatarID"] = known ? players[score.deviceID].avatarID : null,
                ["score"] = score.score,
                ["level"] = score.level,
                ["starsNum"] = score.starsNum,
                ["rankIndex"] = board.IndexOf(score),
            });
        }
        int myRank = me == null ? -1 : RankOf(type, me) ?? -1;
        return Msgs(105, new JsonObject { ["myRank"] = myRank, ["rankLists"] = lists });
    }

    // rpc 106: result 1 when the device is known and its avatar is changed, else 0.
    private JsonObject Avatar(JsonObject call)
    {
        string device = (string)call["deviceID"];
        if (!players.ContainsKey(device))
        {
            return Msgs(106, new JsonObject { ["result"] = 0 });
        }
        players[device] = (players[device].nickName, (int)call["avatarID"]);
        return Msgs(106, new JsonObject { ["result"] = 1 });
    }

    // rpc 107: result 1 when the device is known and its nickname is changed; else 0 and the error.
    private JsonObject NickName(JsonObject call)
    {
        string device = (string)call["deviceID"];
        if (!players.ContainsKey(device))
        {
            return Msgs(107, new JsonObject { ["result"] = 0, ["error"] = "设备未登录" });
        }
        players[device] = ((string)call["nickName"], players[device].avatarID);
        return Msgs(107, new JsonObject { ["result"] = 1, ["error"] = null });
    }

    // rpc 108: the feedback of a known device is kept, result 1; else 0.
    private JsonObject Feedback(JsonObject call)
    {
        string device = (string)call["deviceID"];
        if (!players.ContainsKey(device))
        {
            return Msgs(108, new JsonObject { ["result"] = 0 });
        }
        feedback.Add(device + " " + (string)call["nickName"] + ": " + (string)call["content"]);
        return Msgs(108, new JsonObject { ["result"] = 1 });
    }

    // rpc 1000: the recommended games of server-data.json for the app type sent.
    private JsonObject RecommendedGames(JsonObject call)
    {
        string type = (string)call["type"];
        JsonArray lists = new JsonArray();
        foreach (JsonNode game in data["recommendedGames"].AsArray().Where(g => (string)g["type"] == type))
        {
            lists.Add(new JsonObject
            {
                ["smallimages"] = game["smallimages"].DeepClone(),
                ["gameURL"] = game["gameURL"].DeepClone(),
                ["showT"] = game["showT"].DeepClone(),
            });
        }
        return Msgs(1000, new JsonObject { ["lists"] = lists });
    }

    // rpc 1001: the goods of a code of server-data.json, once per device; error 1 for a code the
    // device has redeemed already, error 2 for a code the file does not have.
    private JsonObject RedeemCode(JsonObject call)
    {
        string code = (string)call["code"];
        JsonNode goods = data["redeemCodes"][code];
        if (goods == null)
        {
            return new JsonObject { ["error"] = 2 };
        }
        if (!redeemed.Add((string)call["deviceId"] + " " + code))
        {
            return new JsonObject { ["error"] = 1 };
        }
        return Msgs(1001, new JsonObject { ["goods"] = goods.DeepClone() });
    }

    // The bytes of an image a recommended game names by this path, or null.
    private byte[] Image(string path)
    {
        if (!data["recommendedGames"].AsArray().Any(g => (string)g["smallimages"] == path))
        {
            return null;
        }
        return File.ReadAllBytes(Path.Combine(folder, path.TrimStart('/')));
    }

    private static JsonObject Msgs(int rpc, JsonObject msgs)
    {
        return new JsonObject { ["rpc"] = rpc, ["msgs"] = msgs };
    }

    private List<(string deviceID, int level, int starsNum, int score)> Board(int type)
    {
        if (!boards.ContainsKey(type))
        {
            boards[type] = new List<(string deviceID, int level, int starsNum, int score)>();
        }
        return boards[type];
    }

    // The device's place on the board of the type, counted from 0; null when it has none there.
    private int? RankOf(int type, string device)
    {
        int index = Board(type).FindIndex(s => s.deviceID == device);
        return index < 0 ? (int?)null : index;
    }
}
