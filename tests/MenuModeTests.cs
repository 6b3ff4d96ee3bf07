using UnityEngine;
using Xunit;

// The mode screen of the level's type, Back to the garage, Start through Loading to the level;
// the level's start asks for an interstitial.
public class MenuModeTests
{
    [Fact]
    public void ModeShowsTheLevelTypeAndStartLoadsTheLevelThroughLoading()
    {
        Play.Fresh();
        Play.Record<GameDataEditor.GDELevelDataData>("level2").isUnlock = true;
        Menu.Garage(2);
        Menu.Go("Garage/Canvas/StartGame");
        Assert.Equal("Mode", Application.loadedLevelName);
        Assert.True(Play.Shown("Canvas/Mode1/Name"));
        Assert.False(Play.Shown("Canvas/Mode0") || Play.Shown("Canvas/Mode2") || Play.Shown("Canvas/Mode3"));
        Menu.Go("Canvas/Back");
        Assert.Equal("Grage", Application.loadedLevelName);

        Menu.Go("Garage/Canvas/StartGame");
        Play.Click("Canvas/StartGame");
        while (Application.loadedLevelName == "Mode" && Time.time < 30) Engine.Frame();
        Assert.Equal("Loading", Application.loadedLevelName);
        Engine.Run(1);
        Assert.Equal("scene2", Application.loadedLevelName);
        Assert.Equal("scene2", Main.Sington().sceneName);
        Assert.Equal(1, ZallalinSDK.Instance().interstitialRequests);
    }
}
