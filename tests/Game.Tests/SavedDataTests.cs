using System.IO;
using Xunit;

public class SavedDataTests
{
    [Fact]
    public void GameDataValuesSurviveARestartAndAreNotStoredAsPlainText()
    {
        string folder = TestGame.NewFolder();
        TestGame.Start(new StringWriter(), folder);
        GameData._instance.SetInt("MaxPointID", 7);
        GameData._instance.SetString("nickName", "User_123456");
        GameData._instance.SetFloat("OnlineTime", 12.5f);

        TestGame.Start(new StringWriter(), folder);

        Assert.Equal(7, GameData._instance.GetInt("MaxPointID", 0));
        Assert.Equal("User_123456", GameData._instance.GetString("nickName", ""));
        Assert.Equal(12.5f, GameData._instance.GetFloat("OnlineTime", 0));
        string stored = File.ReadAllText(Path.Combine(folder, "PlayerPrefs.json"));
        Assert.Contains("GameData", stored);
        Assert.DoesNotContain("MaxPointID", stored);
        Assert.DoesNotContain("User_123456", stored);

        // cleared data reads as unset, and the next save does not write it back
        GameData._instance.ClearData();
        Assert.Equal(0, GameData._instance.GetInt("MaxPointID", 0));
        GameData._instance.SetInt("Music", 1);
        TestGame.Start(new StringWriter(), folder);
        Assert.Equal(0, GameData._instance.GetInt("MaxPointID", 0));
        Assert.Equal("", GameData._instance.GetString("nickName", ""));
        Assert.Equal(1, GameData._instance.GetInt("Music", 0));
    }

    [Fact]
    public void DataThatTheKeyCannotOpenStartsClean()
    {
        string blob = StringEncryption.EncryptDES("1|#|MaxPointID|#|7", "abcdefgh");
        Assert.Equal("1|#|MaxPointID|#|7", StringEncryption.DecryptDES(blob, "abcdefgh"));
        Assert.Equal("", StringEncryption.DecryptDES(blob, "12345678"));
        Assert.Equal("", StringEncryption.DecryptDES(null, "abcdefgh"));
    }
}
