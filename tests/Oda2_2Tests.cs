using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class Oda2_2Tests
{
    const string C = "Oda2_2/Canvas/";

    /// <summary>Opens the ODA and enters its cover.</summary>
    static void Cover(World world)
    {
        world.Start();
        Engine.LoadScene("Oda2_2");
        world.Frames(2);
        Assert.True(world.Press(C + "index/btnEntrar"));
    }

    static void Tap(World world, string path, float seconds = 0)
    {
        Assert.True(world.Press(C + path), path);
        if (seconds > 0) world.Wait(seconds);
    }

    static bool Shown(World world, string path) { return world.Find(C + path).activeInHierarchy; }

    static string Text(World world, string path) { return world.Find(C + path).GetComponent<Text>().text; }

    [Fact]
    public void Reto1PlacesTheSuitThenThePlanetsOfTheRouteAndSavesTheStars()
    {
        using var world = new World();
        Cover(world);
        Tap(world, "portada/Reto1", 2);
        Assert.True(Shown(world, "Reto1/pantalla1/globo"));
        Tap(world, "Reto1/pantalla1/globo", 5.1f);
        Tap(world, "Reto1/pantalla1/globo2", 6.1f);
        Tap(world, "Reto1/pantalla1/globo", 6.1f);

        Assert.True(Shown(world, "Reto1/pantalla2"));
        Tap(world, "Reto1/pantalla2/popUp/btnAceptar");
        world.Drag(C + "Reto1/pantalla2/casco1", C + "Reto1/pantalla2/cascoBase");
        world.Drag(C + "Reto1/pantalla2/uni1", C + "Reto1/pantalla2/uniBase");
        world.Wait(3.1f);

        Assert.True(Shown(world, "Reto1/pantalla3"));
        Assert.Equal("2", Text(world, "Reto1/pantalla3/estrellas/#0"));
        Tap(world, "Reto1/pantalla3/globo", 6.1f);
        Tap(world, "Reto1/pantalla3/globo2", 6.1f);
        Tap(world, "Reto1/pantalla3/popUp/btnAceptar");
        foreach (string planet in new[] { "Mercurio", "Venus" }) Place(world, planet);
        world.Wait(1.5f);
        Assert.Equal("animSol", world.Find(C + "Reto1/pantalla3/nave").GetComponent<Animator>().state);

        Tap(world, "Reto1/pantalla3/popDef/btnAceptar");
        bool neptune = Text(world, "Reto1/pantalla3/popParte3/Text").Contains("Neptuno");
        Tap(world, "Reto1/pantalla3/popParte3/btnAceptar");
        var route = new[] { "Marte", "Jupiter", "Saturno", "Urano", "Neptuno" }.Take(neptune ? 5 : 4);
        foreach (string planet in route) Place(world, planet);
        Assert.Equal(neptune ? "animNep" : "animUra", world.Find(C + "Reto1/pantalla3/nave").GetComponent<Animator>().state);
        world.Wait(2.1f);

        Assert.True(Shown(world, "Reto1/pantalla3/popFinal"));
        Tap(world, "Reto1/pantalla3/popFinal/btnAceptar");
        Assert.Equal(neptune ? 16 : 14, PlayerPrefs.GetInt("od2_od2_estrellas"));
        Assert.False(Shown(world, "Reto1"));
        Assert.True(Shown(world, "Reto2"));
    }

    /// <summary>Drags a planet onto its orbit and accepts the "well done" pop-up.</summary>
    static void Place(World world, string planet)
    {
        world.Drag(C + "Reto1/pantalla3/planetas/" + planet.ToLower(), C + "Reto1/pantalla3/planetas/orb" + planet);
        Assert.Equal("¡Bien hecho!", Text(world, "Reto1/pantalla3/popRetros/Text"));
        Tap(world, "Reto1/pantalla3/popRetros/btnAceptar");
    }
}
