using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class Oda2_2Tests
{
    const string C = "Oda2_2/Canvas/";

    /// <summary>Signs in, opens the station from Home (its download, then its scene) and enters
    /// its cover.</summary>
    static void Cover(World world)
    {
        world.SignIn();
        world.OpenStation("Oda2_2");
        Assert.Equal("Oda2_2", Engine.ActiveScene);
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

    [Fact]
    public void Reto2MatchesTheSixPairsThenBuildsTheConceptMapAndCarriesTheStars()
    {
        using var world = new World();
        Cover(world);
        PlayerPrefs.SetInt("od2_od2_estrellas", 14);
        Tap(world, "portada/Reto2", 2.4f);
        Tap(world, "Reto2/pantalla1/pop/btnAceptar");
        Tap(world, "Reto2/pantalla2/globo", 7.1f);
        Tap(world, "Reto2/pantalla3/pop/btnAceptar");
        for (int i = 1; i <= 6; i++)
        {
            Tap(world, "Reto2/pantalla3/juego/tarj" + i);
            Tap(world, "Reto2/pantalla3/juego/resp" + i);
            if (i == 1) Tap(world, "Reto2/pantalla3/popAvanza/btnAceptar");
            Assert.True(Shown(world, "Reto2/pantalla3/pregunta"));
            Tap(world, "Reto2/pantalla3/pregunta/btnSi");
        }
        Assert.True(Shown(world, "Reto2/pantalla4"));
        Assert.Equal("26", Text(world, "Reto2/pantalla4/estrellas/Text"));

        Tap(world, "Reto2/pantalla4/globo2", 5.1f);
        Tap(world, "Reto2/pantalla4/globo", 9.1f);
        Assert.True(Shown(world, "Reto2/pantalla5"));
        Tap(world, "Reto2/pantalla5/pop/btnAceptar");
        foreach (int i in new[] { 1, 2, 4, 5, 6, 7, 8 })
            world.Drag(C + "Reto2/pantalla5/opcion" + i, C + "Reto2/pantalla5/op" + i);
        Assert.True(Shown(world, "Reto2/pantalla5/popFinal"));
        Tap(world, "Reto2/pantalla5/popFinal/btnAceptar");
        Assert.Equal(40, PlayerPrefs.GetInt("od2_od2_estrellas"));
        Assert.True(Shown(world, "Reto3"));
    }

    [Fact]
    public void Reto3AnswersTheFiveMissionsWithRotationOrTranslationAndSavesTheStars()
    {
        using var world = new World();
        Cover(world);
        PlayerPrefs.SetInt("od2_od2_estrellas", 40);
        Tap(world, "portada/Reto3", 1.7f);
        Tap(world, "Reto3/pantalla1/globo1", 5.1f);
        Tap(world, "Reto3/pantalla1/globo2", 6.1f);
        Assert.True(Shown(world, "Reto3/pantalla2"));
        Tap(world, "Reto3/pantalla2/pop/btnAceptar");
        for (int m = 1; m <= 5; m++)
        {
            Tap(world, "Reto3/pantalla2/mision" + m);
            Assert.StartsWith("Presiona el movimiento", Text(world, "Reto3/pantalla2/popRetros/Text"));
            Tap(world, "Reto3/pantalla2/popRetros/btnAceptar");
            Tap(world, "Reto3/pantalla2/" + (m % 2 == 1 ? "rotacion" : "traslacion"));
            Assert.False(Shown(world, "Reto3/pantalla2/popUpMovCorrecto_1"));
        }
        Assert.Equal("50", Text(world, "Reto3/pantalla2/estrellas/Text"));
        world.Wait(2.1f);
        Tap(world, "Reto3/pantalla2/popFinal/btnAceptar");
        Assert.Equal(50, PlayerPrefs.GetInt("od2_od2_estrellas"));
        Assert.True(Shown(world, "Reto4"));
    }

    [Fact]
    public void ProyectoStepsThroughTheGuideAndEndsOnTheCover()
    {
        using var world = new World();
        Cover(world);
        Tap(world, "portada/Proyecto");
        Tap(world, "Proyecto/popInicio/btnAceptar");
        Assert.True(Shown(world, "Proyecto/pop"));
        Tap(world, "Proyecto/pop/btnSiguiente");
        Tap(world, "Proyecto/pop/btnSiguiente");
        Assert.Equal("Terminar", Text(world, "Proyecto/pop/btnSiguiente/Text"));
        Tap(world, "Proyecto/pop/btnAtras");
        Assert.StartsWith("-Dividir el grupo", Text(world, "Proyecto/pop/Text"));
        Tap(world, "Proyecto/pop/btnSiguiente");
        Tap(world, "Proyecto/pop/btnSiguiente");
        world.Frames(1);
        Assert.True(world.Find("Oda2_2(Clone)/Canvas/portada").activeInHierarchy);
        Assert.DoesNotContain(Engine.Roots, r => r.name == "Oda2_2");
    }

    [Fact]
    public void MenuOpensItsPanelsGoesHomeFromAChallengeAndLeavesFromTheCover()
    {
        using var world = new World();
        Cover(world);
        Assert.True(Shown(world, "Menu/desplegable/salir"));
        Assert.False(Shown(world, "Menu/desplegable/inicio"));
        Tap(world, "Menu/btnMenu");
        Assert.Equal("abrirMenu", world.Find(C + "Menu/desplegable").GetComponent<Animator>().state);
        Tap(world, "Menu/desplegable/glosario");
        Assert.True(Shown(world, "Menu/fondo/glosario"));
        Tap(world, "Menu/fondo/zona");
        Assert.False(Shown(world, "Menu/fondo"));

        Tap(world, "portada/Reto1");
        Tap(world, "Menu/desplegable/inicio");
        Assert.True(world.Find("Oda2_2(Clone)/Canvas/portada").activeInHierarchy);
        Assert.True(world.Press("Oda2_2(Clone)/Canvas/Menu/desplegable/salir"));
        world.Frames(1);
        Assert.True(world.Find("Oda2_2/Canvas/index").activeInHierarchy);
        Assert.DoesNotContain(Engine.Roots, r => r.name == "Oda2_2(Clone)");
    }

    [Fact]
    public void Reto1SendsBackAPlanetTheRouteToTheSunDoesNotNeed()
    {
        using var world = new World();
        Cover(world);
        Tap(world, "portada/Reto1", 2);
        Tap(world, "Reto1/pantalla1/globo", 5.1f);
        Tap(world, "Reto1/pantalla1/globo2", 6.1f);
        Tap(world, "Reto1/pantalla1/globo", 6.1f);
        Tap(world, "Reto1/pantalla2/popUp/btnAceptar");
        world.Drag(C + "Reto1/pantalla2/casco1", C + "Reto1/pantalla2/uniBase");
        Assert.Equal(new Vector3(-300, -200, 0), world.Find(C + "Reto1/pantalla2/casco1").transform.localPosition);
        world.Drag(C + "Reto1/pantalla2/casco1", C + "Reto1/pantalla2/cascoBase");
        world.Drag(C + "Reto1/pantalla2/uni1", C + "Reto1/pantalla2/uniBase");
        world.Wait(3.1f);
        Tap(world, "Reto1/pantalla3/globo", 6.1f);
        Tap(world, "Reto1/pantalla3/globo2", 6.1f);
        Tap(world, "Reto1/pantalla3/popUp/btnAceptar");

        world.Drag(C + "Reto1/pantalla3/planetas/marte", C + "Reto1/pantalla3/planetas/orbMarte");
        Assert.StartsWith("Mario y Luis quieren llegar al Sol", Text(world, "Reto1/pantalla3/popRetros/Text"));
        Assert.Equal(-300, world.Find(C + "Reto1/pantalla3/planetas/marte").transform.localPosition.y);
        Assert.Equal("2", Text(world, "Reto1/pantalla3/estrellas/#0"));
    }

    [Fact]
    public void Reto2FlipsBackAPairThatDoesNotMatch()
    {
        using var world = new World();
        Cover(world);
        Tap(world, "portada/Reto2", 2.4f);
        Tap(world, "Reto2/pantalla1/pop/btnAceptar");
        Tap(world, "Reto2/pantalla2/globo", 7.1f);
        Tap(world, "Reto2/pantalla3/pop/btnAceptar");
        Tap(world, "Reto2/pantalla3/juego/tarj1");
        Tap(world, "Reto2/pantalla3/juego/resp2");
        Tap(world, "Reto2/pantalla3/pregunta/btnSi");
        Assert.DoesNotContain(world.Find(C + "Reto2/pantalla3/juego").GetComponentsInChildren<Transform>(), t => t.name.StartsWith("v"));
        Assert.True(world.Find(C + "Reto2/pantalla3/juego/tarj1").GetComponent<Button>().enabled);
        var effects = world.Find("Oda2_2").GetComponents<AudioSource>()[1];
        world.Until(() => effects.played.Contains("Sound_error"));
    }

    [Fact]
    public void Reto3ShowsTheRightMovementWithoutStarsAfterAWrongAnswer()
    {
        using var world = new World();
        Cover(world);
        Tap(world, "portada/Reto3", 1.7f);
        Tap(world, "Reto3/pantalla1/globo1", 5.1f);
        Tap(world, "Reto3/pantalla1/globo2", 6.1f);
        Tap(world, "Reto3/pantalla2/pop/btnAceptar");
        Tap(world, "Reto3/pantalla2/mision1");
        Tap(world, "Reto3/pantalla2/popRetros/btnAceptar");
        Tap(world, "Reto3/pantalla2/traslacion");
        Assert.True(Shown(world, "Reto3/pantalla2/popUpMovCorrecto_1"));
        Tap(world, "Reto3/pantalla2/popUpMovCorrecto_1/#2", 0.6f);
        Assert.False(Shown(world, "Reto3/pantalla2/popUpMovCorrecto_1"));
        Assert.False(world.Find(C + "Reto3/pantalla2/mision1").GetComponent<Button>().enabled);
        Assert.True(world.Find(C + "Reto3/pantalla2/mision2").GetComponent<Button>().enabled);
        Assert.Equal("0", Text(world, "Reto3/pantalla2/estrellas/Text"));
    }


    /// <summary>Drags a planet onto its orbit and accepts the "well done" pop-up.</summary>
    static void Place(World world, string planet)
    {
        world.Drag(C + "Reto1/pantalla3/planetas/" + planet.ToLower(), C + "Reto1/pantalla3/planetas/orb" + planet);
        Assert.Equal("¡Bien hecho!", Text(world, "Reto1/pantalla3/popRetros/Text"));
        Tap(world, "Reto1/pantalla3/popRetros/btnAceptar");
    }
}
