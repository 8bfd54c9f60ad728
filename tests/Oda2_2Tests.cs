/*
 * Drives the Oda2_2 station end to end through a shared World. Each test signs in, opens the
 * station and enters its cover through Cover. It then taps, drags and waits through one part of
 * the station, checking what is shown, the star counter, animator states and the total stored
 * under od2_od2_estrellas. Tests that start past Reto 1 preset that key to what the earlier
 * challenge leaves, so each test can run alone. Suit, ToThePlanets and Place share the Reto 1
 * steps and must be called in that order from the cover.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests in one xUnit collection do not run in parallel, so these never overlap others in "engine"
/// that also touch Engine and PlayerPrefs.
/// </summary>
[Collection("engine")]
public class Oda2_2Tests
{
    /// <summary>
    /// Canvas prefix that Find, Drag and Press calls add themselves, while Tap, Shown and Text are
    /// given paths without it. After a reload the root becomes Oda2_2(Clone), so those checks spell
    /// the full path out instead.
    /// </summary>
    const string C = "Oda2_2/Canvas/";

    /// <summary>Signs in, opens the station from Home (its download, then its scene) and enters
    /// its cover.</summary>
    static void Cover(World world)
    {
        // Set before the station opens so every relative path later in the test resolves under
        // this canvas.
        world.Root = C;
        world.SignIn();
        world.OpenStation("Oda2_2");
        // Confirms the download and scene load switched scenes before any cover button is tried.
        Assert.Equal("Oda2_2", Engine.ActiveScene);
        Assert.True(world.Press(C + "index/btnEntrar"));
    }

    [Fact]
    public void Reto1PlacesTheSuitThenThePlanetsOfTheRouteAndSavesTheStars()
    {
        using var world = new World();
        Cover(world);
        world.Tap("portada/Reto1", 2);
        Assert.True(world.Shown("Reto1/pantalla1/globo"));
        world.Tap("Reto1/pantalla1/globo", 5.1f);
        world.Tap("Reto1/pantalla1/globo2", 6.1f);
        world.Tap("Reto1/pantalla1/globo", 6.1f);

        // The three talk balloons lead to the suit screen, whose pop-up must be accepted before
        // the helmet and suit can be dragged.
        Assert.True(world.Shown("Reto1/pantalla2"));
        world.Tap("Reto1/pantalla2/popUp/btnAceptar");
        world.Drag(C + "Reto1/pantalla2/casco1", C + "Reto1/pantalla2/cascoBase");
        world.Drag(C + "Reto1/pantalla2/uni1", C + "Reto1/pantalla2/uniBase");
        world.Wait(3.1f);

        Assert.True(world.Shown("Reto1/pantalla3"));
        // Dressing the two suit pieces gives the 2 shown here, and every later Reto 1 count builds
        // on it.
        Assert.Equal("2", world.Text("Reto1/pantalla3/estrellas/#0"));
        world.Tap("Reto1/pantalla3/globo", 6.1f);
        world.Tap("Reto1/pantalla3/globo2", 6.1f);
        world.Tap("Reto1/pantalla3/popUp/btnAceptar");
        // Mercurio and Venus come first, and the ship's animSol state after them is the first
        // route check.
        foreach (string planet in new[] { "Mercurio", "Venus" }) Place(world, planet);
        world.Wait(1.5f);
        Assert.Equal("animSol", world.Find(C + "Reto1/pantalla3/nave").GetComponent<Animator>().state);

        world.Tap("Reto1/pantalla3/popDef/btnAceptar");
        // The third part's text names the route's end, which decides whether the ship must reach
        // Neptuno or stop at Urano.
        bool neptune = world.Text("Reto1/pantalla3/popParte3/Text").Contains("Neptuno");
        world.Tap("Reto1/pantalla3/popParte3/btnAceptar");
        // Take(5) includes Neptuno and Take(4) stops at Urano, so four or five more planets are
        // placed.
        var route = new[] { "Marte", "Jupiter", "Saturno", "Urano", "Neptuno" }.Take(neptune ? 5 : 4);
        foreach (string planet in route) Place(world, planet);
        Assert.Equal(neptune ? "animNep" : "animUra", world.Find(C + "Reto1/pantalla3/nave").GetComponent<Animator>().state);
        world.Wait(2.1f);

        Assert.True(world.Shown("Reto1/pantalla3/popFinal"));
        world.Tap("Reto1/pantalla3/popFinal/btnAceptar");
        // Each placed planet adds 2 to the suit's 2. With Neptuno that is 2 + 7 × 2 = 16, and
        // without it 2 + 6 × 2 = 14.
        Assert.Equal(neptune ? 16 : 14, PlayerPrefs.GetInt("od2_od2_estrellas"));
        Assert.False(world.Shown("Reto1"));
        Assert.True(world.Shown("Reto2"));
    }

    [Fact]
    public void Reto2MatchesTheSixPairsThenBuildsTheConceptMapAndCarriesTheStars()
    {
        using var world = new World();
        Cover(world);
        // Presets the 14 that a Reto 1 run ending at Urano leaves.
        PlayerPrefs.SetInt("od2_od2_estrellas", 14);
        world.Tap("portada/Reto2", 2.4f);
        world.Tap("Reto2/pantalla1/pop/btnAceptar");
        world.Tap("Reto2/pantalla2/globo", 7.1f);
        world.Tap("Reto2/pantalla3/pop/btnAceptar");
        // Tapping tarj i then resp i makes a matching pair. Only the first match brings up
        // popAvanza, and every match asks a question that btnSi answers.
        for (int i = 1; i <= 6; i++)
        {
            world.Tap("Reto2/pantalla3/juego/tarj" + i);
            world.Tap("Reto2/pantalla3/juego/resp" + i);
            if (i == 1) world.Tap("Reto2/pantalla3/popAvanza/btnAceptar");
            Assert.True(world.Shown("Reto2/pantalla3/pregunta"));
            world.Tap("Reto2/pantalla3/pregunta/btnSi");
        }
        Assert.True(world.Shown("Reto2/pantalla4"));
        // Six pairs take the total from 14 to 26, which is 2 per pair.
        Assert.Equal("26", world.Text("Reto2/pantalla4/estrellas/Text"));

        world.Tap("Reto2/pantalla4/globo2", 5.1f);
        world.Tap("Reto2/pantalla4/globo", 9.1f);
        Assert.True(world.Shown("Reto2/pantalla5"));
        world.Tap("Reto2/pantalla5/pop/btnAceptar");
        // Option 3 is not dragged; the seven listed options dropped on their slots complete the
        // map.
        foreach (int i in new[] { 1, 2, 4, 5, 6, 7, 8 })
            world.Drag(C + "Reto2/pantalla5/opcion" + i, C + "Reto2/pantalla5/op" + i);
        Assert.True(world.Shown("Reto2/pantalla5/popFinal"));
        world.Tap("Reto2/pantalla5/popFinal/btnAceptar");
        // The map raises 26 to 40, the value the Reto 3 test presets.
        Assert.Equal(40, PlayerPrefs.GetInt("od2_od2_estrellas"));
        Assert.True(world.Shown("Reto3"));
    }

    [Fact]
    public void Reto3AnswersTheFiveMissionsWithRotationOrTranslationAndSavesTheStars()
    {
        using var world = new World();
        Cover(world);
        PlayerPrefs.SetInt("od2_od2_estrellas", 40);
        world.Tap("portada/Reto3", 1.7f);
        world.Tap("Reto3/pantalla1/globo1", 5.1f);
        world.Tap("Reto3/pantalla1/globo2", 6.1f);
        Assert.True(world.Shown("Reto3/pantalla2"));
        world.Tap("Reto3/pantalla2/pop/btnAceptar");
        // Odd missions take rotacion and even ones traslacion: 1 rotacion, 2 traslacion, 3
        // rotacion, 4 traslacion, 5 rotacion.
        for (int m = 1; m <= 5; m++)
        {
            world.Tap("Reto3/pantalla2/mision" + m);
            // Each mission first shows its prompt, which is accepted before the movement is
            // tapped.
            Assert.StartsWith("Presiona el movimiento", world.Text("Reto3/pantalla2/popRetros/Text"));
            world.Tap("Reto3/pantalla2/popRetros/btnAceptar");
            world.Tap("Reto3/pantalla2/" + (m % 2 == 1 ? "rotacion" : "traslacion"));
            // A right answer does not bring up the correction pop-up that a wrong one shows.
            Assert.False(world.Shown("Reto3/pantalla2/popUpMovCorrecto_1"));
        }
        // Five missions raise 40 to 50, which is 2 each.
        Assert.Equal("50", world.Text("Reto3/pantalla2/estrellas/Text"));
        world.Wait(2.1f);
        world.Tap("Reto3/pantalla2/popFinal/btnAceptar");
        Assert.Equal(50, PlayerPrefs.GetInt("od2_od2_estrellas"));
        Assert.True(world.Shown("Reto4"));
    }

    [Fact]
    public void ProyectoStepsThroughTheGuideAndEndsOnTheCover()
    {
        using var world = new World();
        Cover(world);
        world.Tap("portada/Proyecto");
        world.Tap("Proyecto/popInicio/btnAceptar");
        Assert.True(world.Shown("Proyecto/pop"));
        // Two steps reach the guide's last page, whose button reads Terminar. Stepping back and
        // then forward twice passes that page and ends the guide.
        world.Tap("Proyecto/pop/btnSiguiente");
        world.Tap("Proyecto/pop/btnSiguiente");
        Assert.Equal("Terminar", world.Text("Proyecto/pop/btnSiguiente/Text"));
        world.Tap("Proyecto/pop/btnAtras");
        Assert.StartsWith("-Dividir el grupo", world.Text("Proyecto/pop/Text"));
        world.Tap("Proyecto/pop/btnSiguiente");
        world.Tap("Proyecto/pop/btnSiguiente");
        // One frame lets the reload happen. The cover is then found under Oda2_2(Clone), and no
        // Oda2_2 root is left.
        world.Frames(1);
        Assert.True(world.Find("Oda2_2(Clone)/Canvas/portada").activeInHierarchy);
        Assert.DoesNotContain(Engine.Roots, r => r.name == "Oda2_2");
    }

    [Fact]
    public void MenuOpensItsPanelsGoesHomeFromAChallengeAndLeavesFromTheCover()
    {
        using var world = new World();
        Cover(world);
        // On the cover the menu offers salir but not inicio.
        Assert.True(world.Shown("Menu/desplegable/salir"));
        Assert.False(world.Shown("Menu/desplegable/inicio"));
        world.Tap("Menu/btnMenu");
        Assert.Equal("abrirMenu", world.Find(C + "Menu/desplegable").GetComponent<Animator>().state);
        world.Tap("Menu/desplegable/glosario");
        Assert.True(world.Shown("Menu/fondo/glosario"));
        // Tapping zona closes the whole fondo panel, not only the glossary.
        world.Tap("Menu/fondo/zona");
        Assert.False(world.Shown("Menu/fondo"));

        world.Tap("portada/Reto1");
        // From inside a challenge, inicio returns to the cover of a reloaded station under
        // Oda2_2(Clone).
        world.Tap("Menu/desplegable/inicio");
        Assert.True(world.Find("Oda2_2(Clone)/Canvas/portada").activeInHierarchy);
        // A full path is needed because world.Root still names the Oda2_2 root, which is gone at
        // this point.
        Assert.True(world.Press("Oda2_2(Clone)/Canvas/Menu/desplegable/salir"));
        world.Frames(1);
        // Leaving from the reloaded cover brings the Oda2_2 root back with its index showing, and
        // removes the clone.
        Assert.True(world.Find("Oda2_2/Canvas/index").activeInHierarchy);
        Assert.DoesNotContain(Engine.Roots, r => r.name == "Oda2_2(Clone)");
    }

    [Fact]
    public void Reto1SendsBackAPlanetTheRouteToTheSunDoesNotNeed()
    {
        using var world = new World();
        Cover(world);
        Suit(world);
        // The helmet dropped on the suit's base is sent back to its start position (-300, -200,
        // 0).
        world.Drag(C + "Reto1/pantalla2/casco1", C + "Reto1/pantalla2/uniBase");
        Assert.Equal(new Vector3(-300, -200, 0), world.Find(C + "Reto1/pantalla2/casco1").transform.localPosition);
        ToThePlanets(world);

        // Marte is dragged before Mercurio and Venus are placed, so the route to the Sol rejects
        // it. A retro message shows, Marte returns to y -300, and the stars stay at the suit's 2.
        world.Drag(C + "Reto1/pantalla3/planetas/marte", C + "Reto1/pantalla3/planetas/orbMarte");
        Assert.StartsWith("Mario y Luis quieren llegar al Sol", world.Text("Reto1/pantalla3/popRetros/Text"));
        Assert.Equal(-300, world.Find(C + "Reto1/pantalla3/planetas/marte").transform.localPosition.y);
        Assert.Equal("2", world.Text("Reto1/pantalla3/estrellas/#0"));
    }

    /// <summary>From the cover through Reto 1's opening talk to the suit.</summary>
    static void Suit(World world)
    {
        // Same opening as the full Reto 1 test, ending with the suit pop-up accepted.
        world.Tap("portada/Reto1", 2);
        world.Tap("Reto1/pantalla1/globo", 5.1f);
        world.Tap("Reto1/pantalla1/globo2", 6.1f);
        world.Tap("Reto1/pantalla1/globo", 6.1f);
        world.Tap("Reto1/pantalla2/popUp/btnAceptar");
    }

    /// <summary>Dresses the suit and talks on to the planets.</summary>
    static void ToThePlanets(World world)
    {
        // Expects the suit pop-up already accepted, as Suit leaves it.
        world.Drag(C + "Reto1/pantalla2/casco1", C + "Reto1/pantalla2/cascoBase");
        world.Drag(C + "Reto1/pantalla2/uni1", C + "Reto1/pantalla2/uniBase");
        world.Wait(3.1f);
        world.Tap("Reto1/pantalla3/globo", 6.1f);
        world.Tap("Reto1/pantalla3/globo2", 6.1f);
        world.Tap("Reto1/pantalla3/popUp/btnAceptar");
    }

    [Fact]
    public void Reto1HelpPlacesTheRoutesLastPlanetForGoodAndTheShipSetsOff()
    {
        using var world = new World();
        Cover(world);
        Suit(world);
        ToThePlanets(world);
        foreach (string planet in new[] { "Mercurio", "Venus" }) Place(world, planet);
        world.Wait(1.5f);
        world.Tap("Reto1/pantalla3/popDef/btnAceptar");
        bool neptune = world.Text("Reto1/pantalla3/popParte3/Text").Contains("Neptuno");
        world.Tap("Reto1/pantalla3/popParte3/btnAceptar");
        // Marte is left out so btnAyuda has one planet of the route still to place. Take(4)
        // includes Neptuno, and Take(3) ends at Urano.
        foreach (string planet in new[] { "Jupiter", "Saturno", "Urano", "Neptuno" }.Take(neptune ? 4 : 3)) Place(world, planet);
        // Kept to check that help earns no stars.
        string stars = world.Text("Reto1/pantalla3/estrellas/#0");

        // Help puts Marte exactly on its orbit, and the ship starts as if the route were done.
        world.Tap("Reto1/pantalla3/btnAyuda");
        Assert.Equal(world.Find(C + "Reto1/pantalla3/planetas/orbMarte").transform.localPosition, world.Find(C + "Reto1/pantalla3/planetas/marte").transform.localPosition);
        Assert.Equal(neptune ? "animNep" : "animUra", world.Find(C + "Reto1/pantalla3/nave").GetComponent<Animator>().state);
        // Dragging the helped planet again shows no retro and changes no stars.
        world.Drag(C + "Reto1/pantalla3/planetas/marte", C + "Reto1/pantalla3/planetas/orbMarte");
        Assert.False(world.Shown("Reto1/pantalla3/popRetros"));
        Assert.Equal(stars, world.Text("Reto1/pantalla3/estrellas/#0"));
        world.Wait(2.1f);
        Assert.True(world.Shown("Reto1/pantalla3/popFinal"));
    }

    [Fact]
    public void Reto2FlipsBackAPairThatDoesNotMatch()
    {
        using var world = new World();
        Cover(world);
        world.Tap("portada/Reto2", 2.4f);
        world.Tap("Reto2/pantalla1/pop/btnAceptar");
        world.Tap("Reto2/pantalla2/globo", 7.1f);
        world.Tap("Reto2/pantalla3/pop/btnAceptar");
        // tarj1 with resp2 is not a pair.
        world.Tap("Reto2/pantalla3/juego/tarj1");
        world.Tap("Reto2/pantalla3/juego/resp2");
        world.Tap("Reto2/pantalla3/pregunta/btnSi");
        // After a mismatch no child of the board has a name beginning with v, and tarj1 can be
        // tapped again.
        Assert.DoesNotContain(world.Find(C + "Reto2/pantalla3/juego").GetComponentsInChildren<Transform>(), t => t.name.StartsWith("v"));
        Assert.True(world.Find(C + "Reto2/pantalla3/juego/tarj1").GetComponent<Button>().enabled);
        // The second AudioSource on the station root is checked, and Until waits until Sound_error
        // appears among what it played.
        var effects = world.Find("Oda2_2").GetComponents<AudioSource>()[1];
        world.Until(() => effects.played.Contains("Sound_error"));
    }

    [Fact]
    public void Reto3ShowsTheRightMovementWithoutStarsAfterAWrongAnswer()
    {
        using var world = new World();
        Cover(world);
        world.Tap("portada/Reto3", 1.7f);
        world.Tap("Reto3/pantalla1/globo1", 5.1f);
        world.Tap("Reto3/pantalla1/globo2", 6.1f);
        world.Tap("Reto3/pantalla2/pop/btnAceptar");
        world.Tap("Reto3/pantalla2/mision1");
        world.Tap("Reto3/pantalla2/popRetros/btnAceptar");
        // Mission 1 needs rotacion, so traslacion is wrong and the correction pop-up shows.
        world.Tap("Reto3/pantalla2/traslacion");
        Assert.True(world.Shown("Reto3/pantalla2/popUpMovCorrecto_1"));
        // Closing it leaves mission 1 disabled and mission 2 enabled. With no preset total, the
        // counter stays 0.
        world.Tap("Reto3/pantalla2/popUpMovCorrecto_1/#2", 0.6f);
        Assert.False(world.Shown("Reto3/pantalla2/popUpMovCorrecto_1"));
        Assert.False(world.Find(C + "Reto3/pantalla2/mision1").GetComponent<Button>().enabled);
        Assert.True(world.Find(C + "Reto3/pantalla2/mision2").GetComponent<Button>().enabled);
        Assert.Equal("0", world.Text("Reto3/pantalla2/estrellas/Text"));
    }

    /// <summary>Drags a planet onto its orbit and accepts the "well done" pop-up.</summary>
    static void Place(World world, string planet)
    {
        // The planet object uses the lower-cased name but the orbit keeps it as given, so Marte
        // drags marte onto orbMarte.
        world.Drag(C + "Reto1/pantalla3/planetas/" + planet.ToLower(), C + "Reto1/pantalla3/planetas/orb" + planet);
        Assert.Equal("¡Bien hecho!", world.Text("Reto1/pantalla3/popRetros/Text"));
        world.Tap("Reto1/pantalla3/popRetros/btnAceptar");
    }
}
