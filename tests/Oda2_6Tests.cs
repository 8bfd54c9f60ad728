using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class Oda2_6Tests
{
    const string C = "Oda2_6/Canvas/";

    /// <summary>Opens the ODA and enters its challenge menu.</summary>
    static void Menu(World world)
    {
        world.Start();
        Engine.LoadScene("Oda2_6");
        world.Frames(2);
        Assert.True(world.Press(C + "Index/entrar"));
    }

    static void Tap(World world, string path, float seconds = 0)
    {
        Assert.True(world.Press(C + path), path);
        if (seconds > 0) world.Wait(seconds);
    }

    static void Drag(World world, string from, string to) { world.Drag(C + from, C + to); }

    static bool Shown(World world, string path) { return world.Find(C + path).activeInHierarchy; }

    static string Text(World world, string path) { return world.Find(C + path).GetComponent<Text>().text; }

    /// <summary>The variant ("1" or "2") a screen shows.</summary>
    static string Variant(World world, string screen) { return Shown(world, screen + "/1") ? "1" : "2"; }

    /// <summary>From the challenge menu to the first puzzle of Reto 1; returns its variant.</summary>
    static string Puzzles(World world)
    {
        Tap(world, "Retos/reto1/#0", 1.1f);
        Assert.True(Shown(world, "Reto1/pantalla3/globo"));
        Tap(world, "Reto1/pantalla3/globo", 4.1f);
        Assert.Equal("risaMono", world.Find(C + "Reto1/pantalla3/mono").GetComponent<Animator>().state);
        world.Wait(2.1f);
        Tap(world, "Reto1/pantalla3/pop/aceptar");
        return Variant(world, "Reto1/pantalla4");
    }

    [Fact]
    public void Reto1OrdersTheFourPuzzlesSeatsTheMonkeysAndSavesTheBananas()
    {
        using var world = new World();
        Menu(world);
        string v = Puzzles(world), p4 = "Reto1/pantalla4/" + v + "/";
        int[] pieces = v == "1" ? new[] { 5, 7, 7, 10 } : new[] { 10, 5, 7, 10 };
        for (int j = 0; j < 4; j++)
        {
            for (int k = 0; k < pieces[j]; k++) Drag(world, p4 + "papeles/" + j + "/" + k, p4 + "posiciones/" + k);
            Tap(world, p4 + "aceptar");
            Assert.True(Shown(world, p4 + "correcto"), "puzzle " + j);
            Tap(world, p4 + "correcto/aceptar");
        }
        Assert.Equal("8", Text(world, p4 + "bananas/#0"));
        Tap(world, p4 + "terminar/aceptar");

        string p5 = "Reto1/pantalla5/" + v + "/";
        int[] bench = v == "1" ? new[] { 2, 3, 0, 1 } : new[] { 3, 2, 1, 0 };
        for (int m = 0; m < 4; m++)
        {
            Drag(world, p5 + "changos/" + m, p5 + "bancas/" + bench[m]);
            Assert.Equal("globo", world.Find(C + p5 + "bancas/" + bench[m]).GetComponent<Animator>().state);
            world.Wait(0.6f);
            Assert.True(Shown(world, p5 + "correcto/retro/" + m));
            Tap(world, p5 + "correcto/aceptar");
        }
        Assert.Equal("16", Text(world, p5 + "bananas/#0"));
        Tap(world, p5 + "terminar/aceptar");
        Assert.Equal(16, PlayerPrefs.GetInt("oda2_oda6_platanos"));
        Assert.False(Shown(world, "Reto1"));
        Assert.True(Shown(world, "Reto2/pantalla6"));
    }
}
