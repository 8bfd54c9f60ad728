using UnityEngine;
using Xunit;

[Collection("engine")]
public class SplashTests
{
    [Fact]
    public void UnknownUserGoesToLoginWithPrefsWipedAndKnownUserGoesHome()
    {
        using var world = new World();
        PlayerPrefs.SetString("Server", "http://old/");
        world.Start();
        Assert.Equal("Login", Engine.ActiveScene);
        Assert.False(PlayerPrefs.HasKey("Server"));

        PlayerPrefs.SetInt("IdUsuario", 3);
        world.Start();
        Assert.Equal("Home", Engine.ActiveScene);
        Assert.True(PlayerPrefs.HasKey("IdUsuario"));
    }
}
