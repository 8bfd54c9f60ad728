using UnityEngine;
using Xunit;

[Collection("engine")]
public class Oda1_9Tests
{
    [Fact]
    public void IntroEntersTheMenuAndTheSharedInterface()
    {
        using var world = new World();
        world.SignIn();
        world.OpenStation("Oda1_9");
        Assert.True(world.Press("ODA9/inicio/btnEntrar"));
        Assert.False(world.Find("ODA9/inicio").activeSelf);
        Assert.True(world.Find("ODA9/menu").activeSelf);
        Assert.True(world.Find("ODA9/genericUI").activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("IdOda"));
    }
}
