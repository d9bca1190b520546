using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheSplashLoadsTheMenuThroughTheLoadingScene()
    {
        Host.Start();
        Assert.Equal("Splash", Application.loadedLevelName);
        string printed = Host.Run("wait 8", "show btnPlay");
        Assert.Contains("onBillerReady:SUCCESS", printed);
        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.Contains("btnPlay: active", printed);
        Assert.NotNull(GameObject.Find("PelroVex"));
    }
}
