/*
 * Plays ODA 1.1 through the World harness, using absolute paths under "ODA1". PopUp, the shared
 * info popup, must be accepted between most steps. Progress is kept in one PlayerPrefs integer
 * flag per tool, and Reto 4 stays locked until Reto 1's and Reto 2's flags are all won. Each
 * challenge appears as an instanciaReto object that is destroyed when play moves on. Reto 3 and
 * the final quiz decide at run time which phrases or questions are shown, so the tests look these
 * up and answer from Basura and Correctas.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests in the same xUnit collection run one after another, never in parallel.
/// </summary>
[Collection("engine")]
public class Oda1_1Tests
{
    const string PopUp = "ODA1/GenericUI/imgBlockScreen/popUpInfo";
    // Reto 3's unhealthy phrases (Oda1_1Reto3.asignarRespuestas) and the final quiz's right
    // buttons for pregunta1..8 (Oda1_1RetoFinal.crearCuestionario).
    static readonly int[] Basura = { 2, 3, 7, 9, 10 };
    /// <summary>
    /// Entry n-1 holds the right button, 1 to 3, for preguntan.
    /// </summary>
    static readonly int[] Correctas = { 3, 2, 3, 3, 3, 1, 2, 2 };

    /// <summary>
    /// Stops on the intro; ToMenu then enters the menu and accepts its first popup.
    /// </summary>
    static World Open()
    {
        var world = new World();
        world.SignIn();
        world.OpenStation("Oda1_1");
        return world;
    }

    static void ToMenu(World world)
    {
        world.Press("ODA1/Inicio/btnEntrar");
        world.Press("ODA1/Menu/popUpInicio/btnAceptar");
    }

    /// <summary>
    /// Asserting the press makes a test fail at the first missing popup instead of further on.
    /// </summary>
    static void Accept(World world) { Assert.True(world.Press(PopUp + "/btnAceptar")); }

    static void PlayReto1(World world)
    {
        world.Press("ODA1/Menu/btnReto1");
        world.Wait(1.1f);
        Accept(world);
        // Avanzar is refused until every tool has been found.
        Assert.False(world.Press("ODA1/instanciaReto1/btnAvanzar"));
        foreach (Transform tool in world.Find("ODA1/instanciaReto1/herramientas").transform)
            Assert.True(world.Press("ODA1/instanciaReto1/herramientas/" + tool.name));
        world.Wait(2.6f);
        Accept(world);
        Assert.True(world.Press("ODA1/instanciaReto1/btnAvanzar"));
    }

    /// <summary>
    /// Starts from the Reto 2 instance that Reto 1's Avanzar opens, not from the menu. Each piece
    /// is dragged onto its own numbered slot.
    /// </summary>
    static void PlayReto2(World world)
    {
        world.Wait(1.1f);
        Accept(world);
        world.Drag("ODA1/instanciaReto2/piezas/eslogan1", "ODA1/instanciaReto2/espacios/1");
        world.Drag("ODA1/instanciaReto2/piezas/eslogan2", "ODA1/instanciaReto2/espacios/2");
        world.Drag("ODA1/instanciaReto2/piezas/titulo1", "ODA1/instanciaReto2/espacios/3");
        world.Wait(2.6f);
        Accept(world);
    }

    static void PlayReto3(World world)
    {
        // Seeding before the press makes Reto 3's phrase layout repeat from run to run.
        Random.InitState(3);
        world.Press("ODA1/Menu/btnReto3");
        world.Wait(1.9f);
        Accept(world);
        world.Wait(1.1f);
        // Only the unhealthy phrases that are on screen can be dragged, and at least one must be
        // shown.
        int[] chosen = Basura.Where(i => world.Shown("ODA1/instanciaReto3/Escena2/frases/frase" + i)).ToArray();
        Assert.NotEmpty(chosen);
        foreach (int i in chosen)
        {
            // The popup must stay closed until the last unhealthy phrase is in the vortex, since
            // that drop is what wins the round.
            Assert.False(world.Shown(PopUp));
            world.Drag("ODA1/instanciaReto3/Escena2/frases/frase" + i, "ODA1/instanciaReto3/Escena2/vortex");
        }
        world.Wait(0.8f);
        Accept(world);
    }

    [Fact]
    public void IntroPlaysItsMusicAndOpensTheMenuWithTheBackpackHidden()
    {
        using var world = Open();
        world.Until(() => world.Find("ODA1").GetComponents<AudioSource>()[0].played.Count > 0);
        Assert.Equal("Sound_aventuraviajereto2", world.Find("ODA1").GetComponents<AudioSource>()[0].played.Single());
        Assert.True(world.Press("ODA1/Inicio/btnEntrar"));
        Assert.False(world.Shown("ODA1/Inicio"));
        Assert.True(world.Shown("ODA1/Menu"));
        Assert.True(world.Shown("ODA1/GenericUI"));
        Assert.False(world.Shown("ODA1/GenericUI/gameUI"));
    }

    [Fact]
    public void Reto1FindingItsToolsWinsThemAndAdvancesToReto2()
    {
        using var world = Open();
        ToMenu(world);
        PlayReto1(world);
        foreach (string tool in new[] { "pinceles", "vaso", "godete", "pinturas", "lapiz" })
        {
            Assert.Equal(1, PlayerPrefs.GetInt(tool));
            // Each won tool's "_act" icon is present in the backpack UI, while the Reto 2 tool
            // "letras" stays at 0.
            Assert.Equal(tool + "_act", world.Find("ODA1/GenericUI/gameUI/herramientas/" + tool + "_act").name);
        }
        Assert.Equal(0, PlayerPrefs.GetInt("letras"));
        // Destroy in Unity takes effect at the end of the frame, so one frame passes before
        // checking that the Reto 1 instance is gone.
        world.Frames(1);
        Assert.DoesNotContain(world.Find("ODA1").transform.Cast<Transform>(), t => t.name == "instanciaReto1");
        Assert.True(world.Shown("ODA1/instanciaReto2"));
    }

    [Fact]
    public void Reto2RefusesAWrongSlotAndFillingEverySlotWinsItsToolsThenReto3()
    {
        using var world = Open();
        ToMenu(world);
        world.Press("ODA1/Menu/btnReto2");
        world.Wait(1.1f);
        Accept(world);
        world.Drag("ODA1/instanciaReto2/piezas/eslogan2", "ODA1/instanciaReto2/espacios/1");
        // A piece dropped on the wrong slot stays visible and leaves the slot's sprite null. The
        // right piece is hidden and its sprite moves into the slot.
        Assert.True(world.Shown("ODA1/instanciaReto2/piezas/eslogan2"));
        Assert.Null(world.Find("ODA1/instanciaReto2/espacios/1").GetComponent<Image>().sprite);
        world.Drag("ODA1/instanciaReto2/piezas/eslogan1", "ODA1/instanciaReto2/espacios/1");
        Assert.False(world.Shown("ODA1/instanciaReto2/piezas/eslogan1"));
        Assert.Equal("eslogan1", world.Find("ODA1/instanciaReto2/espacios/1").GetComponent<Image>().sprite.name);
        world.Drag("ODA1/instanciaReto2/piezas/eslogan2", "ODA1/instanciaReto2/espacios/2");
        world.Drag("ODA1/instanciaReto2/piezas/titulo1", "ODA1/instanciaReto2/espacios/3");
        world.Wait(2.6f);
        Assert.True(world.Shown(PopUp));
        // Filling all three slots sets the four Reto 2 tool flags to 1.
        foreach (string tool in new[] { "letras", "goma", "sacapuntas", "libreta" }) Assert.Equal(1, PlayerPrefs.GetInt(tool));
        Accept(world);
        Assert.True(world.Shown("ODA1/instanciaReto3"));
    }

    [Fact]
    public void Reto3UnhealthyPhrasesIntoTheVortexWinAndOpenReto4()
    {
        using var world = Open();
        ToMenu(world);
        PlayReto3(world);
        Assert.True(world.Shown("ODA1/instanciaReto4"));
        Assert.False(world.Shown("ODA1/GenericUI/gameUI"));
    }

    [Fact]
    public void Reto3SecondHealthyPhraseInTheVortexRestartsTheRound()
    {
        using var world = Open();
        ToMenu(world);
        Random.InitState(3);
        world.Press("ODA1/Menu/btnReto3");
        world.Wait(1.9f);
        Accept(world);
        world.Wait(1.1f);
        // The indices 0 to 10 minus Basura leave the healthy phrases 0, 1, 4, 5, 6 and 8. The test
        // takes the first of these that is shown.
        int healthy = Enumerable.Range(0, 11).Except(Basura).First(i => world.Shown("ODA1/instanciaReto3/Escena2/frases/frase" + i));
        world.Drag("ODA1/instanciaReto3/Escena2/frases/frase" + healthy, "ODA1/instanciaReto3/Escena2/vortex");
        world.Wait(0.6f);
        // The first healthy drop raises no popup. The second brings up the "Analiza
        // cuidadosamente" message and resets the round, leaving five phrases shown.
        Assert.False(world.Shown(PopUp));
        world.Drag("ODA1/instanciaReto3/Escena2/frases/frase" + healthy, "ODA1/instanciaReto3/Escena2/vortex");
        world.Wait(0.6f);
        Assert.StartsWith("Analiza cuidadosamente", world.Find(PopUp + "/txtInfo").GetComponent<Text>().text);
        Assert.Equal(5, Enumerable.Range(0, 11).Count(i => world.Shown("ODA1/instanciaReto3/Escena2/frases/frase" + i)));
    }

    [Fact]
    public void Reto4IsLockedUntilReto1AndReto2HaveWonEveryTool()
    {
        using var world = Open();
        ToMenu(world);
        world.Press("ODA1/Menu/btnReto4");
        // Before the tools are won, Reto 4 shows PopUpNoReto4 and creates no instance.
        Assert.True(world.Shown("ODA1/GenericUI/imgBlockScreen/PopUpNoReto4"));
        Assert.DoesNotContain(world.Find("ODA1").transform.Cast<Transform>(), t => t.name == "instanciaReto4");
        world.Press("ODA1/GenericUI/imgBlockScreen/PopUpNoReto4/#1");

        PlayReto1(world);
        PlayReto2(world);
        world.Wait(1.9f);
        // After Reto 2 is won, the drop-down entry leads back to the menu, where Reto 4 now opens.
        world.Press("ODA1/GenericUI/dropDownMenu/#0/#0/#3");
        Assert.True(world.Shown("ODA1/Menu"));
        world.Press("ODA1/Menu/btnReto4");
        Assert.True(world.Shown("ODA1/instanciaReto4"));
    }

    [Fact]
    public void Reto4TitleAndImageMakeTheAdvertisementThenTheMenu()
    {
        using var world = Open();
        ToMenu(world);
        // PlayReto3 ends with the Reto 4 instance up, so only its intro popup has to be accepted.
        PlayReto3(world);
        world.Wait(1.1f);
        Accept(world);
        // The image card on the title slot is refused, and the right title there alone raises no
        // popup. The image then fills the advertisement slot, and the win popup leads back to the
        // menu.
        world.Drag("ODA1/instanciaReto4/tarjetas/imagen1", "ODA1/instanciaReto4/espacios/titulo");
        world.Drag("ODA1/instanciaReto4/tarjetas/titulo1", "ODA1/instanciaReto4/espacios/titulo");
        world.Wait(1f);
        Assert.False(world.Shown(PopUp));
        world.Drag("ODA1/instanciaReto4/tarjetas/imagen1", "ODA1/instanciaReto4/espacios/anuncio");
        Assert.Equal("imagen1", world.Find("ODA1/instanciaReto4/espacios/anuncio").GetComponent<Image>().sprite.name);
        world.Wait(1f);
        Accept(world);
        Assert.True(world.Shown("ODA1/Menu"));
        Assert.DoesNotContain(world.Find("ODA1").transform.Cast<Transform>(), t => t.name == "instanciaReto4");
    }

    [Fact]
    public void FinalQuizScoresPostsTheResultResetsTheToolsAndGoesBackToTheMenu()
    {
        using var world = Open();
        // Seeds one tool flag so the later check of 0 shows that finishing the quiz resets the
        // tools.
        PlayerPrefs.SetInt("lapiz", 1);
        ToMenu(world);
        world.Press("ODA1/Menu/btnRetoFinal");
        const string quiz = "ODA1/instanciaReto5/preguntas";
        for (int q = 0; q < 5; q++)
        {
            // Exactly one of the eight questions is shown at each step, and its number is found by
            // search.
            int n = Enumerable.Range(1, 8).Single(i => world.Shown(quiz + "/pregunta" + i));
            // Right on the first four, wrong on the last.
            int button = q < 4 ? Correctas[n - 1] : Correctas[n - 1] % 3 + 1;
            world.Press(quiz + "/pregunta" + n + "/btnRespuesta" + button);
            world.Press(quiz + "/btnSiguiente");
        }
        world.Wait(0.2f);
        // Four right answers out of five give "8 / 10".
        Assert.Equal("8 / 10", world.Find("ODA1/instanciaReto5/resultados/txtCalificacion").GetComponent<Text>().text);
        world.Press("ODA1/instanciaReto5/resultados/btnSalir");
        world.Until(() => world.Shown("ODA1/Menu"));
        var attempt = Assert.Single(world.Server.Attempts);
        // The posted fields are the queue id 0, user 1, ODA id 1, grade 8 and today's date. Once
        // the server takes the grade, colasOda1_1 is left empty.
        Assert.Equal(new[] { "0", "1", "1", "8", System.DateTime.Now.ToString("dd-MM-yyyy") },
            new[] { attempt["idCola"], attempt["usuario"], attempt["idOda"], attempt["calificacion"], attempt["fecha"] });
        Assert.Equal("", PlayerPrefs.GetString("colasOda1_1"));
        Assert.Equal(0, PlayerPrefs.GetInt("lapiz"));
        world.Frames(1);
        Assert.DoesNotContain(world.Find("ODA1").transform.Cast<Transform>(), t => t.name == "instanciaReto5");
    }
}
