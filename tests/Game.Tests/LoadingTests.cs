using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void TheTextClimbsAndGame5IsLoadedAtTheEnd()
    {
        Host host = TestGame.Start(new StringWriter());
        Loading loading = EngineHost.Roots[0].GetComponent<Loading>();
        List<int> shown = new List<int>();
        host.Execute("frames 1");
        for (int frame = 0; frame < 400 && EngineHost.ActiveScene == "Loading"; frame++)
        {
            Match m = Regex.Match(loading.percent.text, @"^玩命加载中(\d+)%\.\.\.$");
            Assert.True(m.Success, loading.percent.text);
            shown.Add(int.Parse(m.Groups[1].Value));
            host.Execute("frames 1");
        }
        Assert.Equal("Game5", EngineHost.ActiveScene);
        Assert.InRange(shown[0], 10, 29);
        for (int i = 1; i < shown.Count; i++)
        {
            Assert.True(shown[i] >= shown[i - 1]);
        }
        Assert.Equal(99, shown[shown.Count - 1]);
    }
}
