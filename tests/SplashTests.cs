/*
 * Checks start-up routing: with no remembered user the app opens Login and clears stored prefs,
 * and after a sign-in it opens Home.
 */
using UnityEngine;
using Xunit;

public class SplashTests
{
    [Fact]
    public void UnknownUserGoesToLoginWithPrefsWipedAndRememberedUserGoesHome()
    {
        using var world = new World();
        // A leftover key that the first start must delete.
        PlayerPrefs.SetInt("IdOda", 6);
        world.Start();
        Assert.Equal("Login", Engine.ActiveScene);
        Assert.False(PlayerPrefs.HasKey("IdOda"));

        world.SignIn();
        world.Start();
        Assert.Equal("Home", Engine.ActiveScene);
        Assert.Equal(1, PlayerPrefs.GetInt("IdUsuario"));
    }
}
