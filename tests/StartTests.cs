/*
 * Starts the game from its splash scene and, through the host's printed output, checks for a
 * loading percentage, billing ready and no exception, then checks that the menu scene ends up
 * loaded.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheSplashLoadsTheMenuThroughTheLoadingScene()
    {
        Host.Start();
        Assert.Equal("Splash", Application.loadedLevelName);
        string printed = Host.Run("wait 0.3", "show completion") + Host.Run("wait 8", "show btnPlay");
        Assert.Matches("completion: active, text \" [1-8]0 %\"", printed);
        Assert.Contains("onBillerReady:SUCCESS", printed);
        Assert.DoesNotContain("Exception", printed);
        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.Contains("btnPlay: active", printed);
        Assert.NotNull(GameObject.Find("PelroVex"));
    }
}
