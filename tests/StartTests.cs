using UnityEngine;
using Xunit;

public class StartTests
{
    // The splash opens the menu 2 seconds after it starts, not before.
    [Fact]
    public void SplashOpensTheMenuAfterTwoSeconds()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        Host.Execute("load StartScene");
        Host.Execute("frames 59");
        Assert.Equal("StartScene", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Splash"));
        Host.Execute("frames 3");
        Assert.Equal("MenuScene", Application.loadedLevelName);
        Assert.Null(GameObject.Find("Splash"));
    }
}
