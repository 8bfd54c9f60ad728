/*
 * Drives the Oda2_4 station end to end. Cover signs in, opens the station and enters its cover,
 * then each test plays one challenge, the final evaluation, the project or the menus. The tests
 * check the stars shown and the total kept under od2_od4_estrellas, and challenges after Reto 1
 * preset that key to what the one before leaves. Where a screen can show one of two layouts, the
 * test finds which one is shown and picks the matching answers. Evaluate stops on the evaluation's
 * end panel, from which tests check the grade posted to world.Server or queued in PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Shares the engine collection with the Oda2_2 tests, so none of them run at the same time.
/// </summary>
[Collection("engine")]
public class Oda2_4Tests
{
    /// <summary>
    /// Station root prefix: Find and Drag take paths with it, while Tap, Shown and Text take paths
    /// without it.
    /// </summary>
    const string R = "Oda2_4/";
    /// <summary>
    /// Reto 1's screen prefix, used by the Reto 1 test and by Cook.
    /// </summary>
    const string P1 = "Reto1/Canvas/pantalla1/";

    /// <summary>Signs in, opens the station from Home (its download, then its scene) and enters
    /// its cover.</summary>
    static void Cover(World world)
    {
        world.Root = R;
        world.SignIn();
        world.OpenStation("Oda2_4");
        Assert.Equal("Oda2_4", Engine.ActiveScene);
        Assert.True(world.Press(R + "index/Canvas/#6"));
    }

    /// <summary>
    /// Adds R to both ends because World.Drag takes full paths.
    /// </summary>
    static void Drag(World world, string from, string to) { world.Drag(R + from, R + to); }

    [Fact]
    public void Reto1FindsTheUtensilsTestsWhatDissolvesCooksDinnerAndSortsTheMixtures()
    {
        using var world = new World();
        Cover(world);
        world.Tap("portada/Canvas/Reto1", 0.1f);
        world.Tap(P1 + "pop1", 4.6f);
        world.Tap(P1 + "pop2", 7.1f);
        world.Tap(P1 + "popP1/#2");
        // The magnet is dragged onto four utensils, and 2 stars each give the 8 checked next.
        foreach (string utensil in new[] { "cuchara", "tenedor", "tazon", "cuchillo" })
            Drag(world, P1 + "iman", P1 + utensil);
        Assert.Equal("8", world.Text(P1 + "estrellas/#1"));
        world.Tap(P1 + "popImantacion/#2", 0.1f);
        world.Tap(P1 + "pop1", 4.6f);
        world.Tap(P1 + "pop2", 6.1f);
        world.Tap(P1 + "popMezclas/#2");

        // The four test items of the layout shown; coffee, sugar and chocolate dissolve.
        bool first = world.Shown(P1 + "#32");
        // Layout one holds its items at #32, #34, #36 and #38, and layout two at #40 to #46; each
        // item is dropped on #31.
        for (int i = first ? 32 : 40; i < (first ? 40 : 48); i += 2)
        {
            string item = world.Find(R + P1 + "#" + i).name;
            Drag(world, P1 + "#" + i, P1 + "#31");
            world.Wait(4.2f);
            bool soluble = item == "cafe" || item == "azucar" || item == "chocolate";
            world.Tap(P1 + (soluble ? "soluble" : "insoluble"));
            Assert.StartsWith("¡Bien hecho!", world.Text(P1 + "popRetroMezcla/#1"));
            world.Tap(P1 + "popRetroMezcla/#2");
        }
        // Four right answers add 8, so 8 + 8 = 16.
        Assert.Equal("16", world.Text(P1 + "estrellas/#1"));

        world.Wait(1.1f);
        world.Tap(P1 + "pop2", 4.6f);
        world.Tap(P1 + "pop1", 6.1f);
        world.Tap(P1 + "popComida/#2");
        // Four dishes are made; the second dish and the glass's juice depend on the layout found
        // above, so first carries over to the kitchen.
        Cook(world, "tazonGrande", "fresas", "frambuesas", "melon", "kiwi");
        if (first) Cook(world, "tazonGrande", "aguaCom", "jitomate", "brocoli", "calabazas", "zanahorias");
        else Cook(world, "tazonGrande", "cereal", "lecheCom");
        Cook(world, "vaso", "aguaCom", first ? "jugo" : "jugoNaranja", "azucar");
        Cook(world, "taza", "aguaCom", "azucar", "cafe");
        // Each finished dish adds 2, so 16 + 4 × 2 = 24.
        Assert.Equal("24", world.Text(P1 + "estrellas/#1"));
        world.Wait(2.1f);
        Assert.Equal("¡Genial! La cena está lista.", world.Text(P1 + "popFinalComida/#1"));

        world.Tap(P1 + "popFinalComida/#2");
        world.Tap(P1 + "globoGrandeM", 4.6f);
        world.Tap(P1 + "globoGrandeC", 4.3f);
        world.Tap(P1 + "popHete/#2");
        // Two dishes go into each basket, again named by layout, and the four raise the second
        // counter to 32.
        foreach (string dish in new[] { "ensaladaF", first ? "sopaVerdura" : "cerealM" })
            Drag(world, P1 + dish, P1 + "canasta1B");
        foreach (string dish in new[] { "cafeM", first ? "aguaL" : "aguaN" })
            Drag(world, P1 + dish, P1 + "canasta2B");
        Assert.Equal("32", world.Text(P1 + "estrellas2/#1"));
        world.Wait(2.1f);
        world.Tap(P1 + "popFinalReto/#2");
        // Accepting the final pop-up stores the counter's 32 as the saved total.
        Assert.Equal(32, PlayerPrefs.GetInt("od2_od4_estrellas"));
        Assert.True(world.Shown("Reto2"));
    }

    [Fact]
    public void Reto2SeparatesTheMixturesWalksTheDogThroughTheMazeAndCarriesTheStars()
    {
        using var world = new World();
        Cover(world);
        PlayerPrefs.SetInt("od2_od4_estrellas", 32);
        const string S1 = "Reto2/Canvas/pantalla1/", S2 = "Reto2/Canvas/pantalla2/";
        world.Tap("portada/Canvas/Reto2", 0.3f);
        world.Tap(S1 + "pop1", 4.6f);
        world.Tap(S1 + "popUpInicial/#2");
        var tools = new[] { ("te", "colador"), ("pasta", "escurridor"), ("aguaAceite", "decantador"),
            ("aguaArroz", "colador"), ("vino", "decantador"), ("aguaAvena", "colador") };
        // First picks the earliest listed mixture now shown, so each solved mixture has to stop
        // showing for the next pass to find another; four passes solve four of the six.
        for (int i = 0; i < 4; i++)
        {
            string tool = tools.First(t => world.Shown(S1 + t.Item1)).Item2;
            Drag(world, S1 + tool, S1 + "objetoBase");
            Assert.StartsWith("¡Bien", world.Text(S1 + "popUpRetros1/#1"));
            world.Tap(S1 + "popUpRetros1/#2");
        }
        Assert.True(world.Shown(S2 + "pop1"));
        // Four right tools add 8, so 32 + 8 = 40.
        Assert.Equal("40", world.Text(S2 + "estrellas/#1"));

        world.Tap(S2 + "pop1", 3.6f);
        world.Tap(S2 + "popUpInicial/#2");
        // Drags the leash toward the food until the feedback pop-up shows. The loop stops after
        // ten drags, so a stuck maze fails the next assert instead of looping on.
        for (int pulls = 0; pulls < 10 && !world.Shown(S2 + "popUpRetros1"); pulls++)
            Drag(world, S2 + "correa", S2 + "croquetas");
        Assert.True(world.Shown(S2 + "popUpRetros1"));
        // Reaching the food adds 2, and the sieve answer adds 2 more, giving the 44 saved at the
        // end.
        Assert.Equal("42", world.Text(S2 + "estrellas/#1"));
        world.Tap(S2 + "popUpRetros1/btnTamizar");
        Assert.StartsWith("¡Correcto!", world.Text(S2 + "popUpTamizar/#1"));
        world.Tap(S2 + "popUpTamizar/#3");
        world.Tap(S2 + "pop3", 4.6f);
        world.Tap(S2 + "popUpFinal/#2");
        Assert.Equal(44, PlayerPrefs.GetInt("od2_od4_estrellas"));
        Assert.True(world.Shown("Reto3"));
    }

    [Fact]
    public void Reto3JudgesTheFourStatementsAboutTheWaterAndSavesTheStars()
    {
        using var world = new World();
        Cover(world);
        PlayerPrefs.SetInt("od2_od4_estrellas", 44);
        const string S = "Reto3/Canvas/pantalla1/";
        world.Tap("portada/Canvas/Reto3", 0.3f);
        world.Tap(S + "pop1", 5.6f);
        world.Tap(S + "pop/#3");
        // The table shown gives the layout, and with it whether the T or F drop is right for each
        // of the four statements.
        bool first = world.Shown(S + "tabla1");
        foreach (string drop in first ? new[] { "gotaF1", "gotaT2", "gotaT3", "gotaF4" } : new[] { "gotaT1", "gotaF2", "gotaT3", "gotaT4" })
            world.Tap(S + drop);
        // Four right judgements add 8, so 44 + 8 = 52.
        Assert.Equal("52", world.Text(S + "estrellas/#1"));
        world.Wait(2.1f);
        world.Tap(S + "popFinal/#3");
        Assert.Equal(52, PlayerPrefs.GetInt("od2_od4_estrellas"));
        Assert.True(world.Shown("Reto4"));
    }

    /// <summary>Answers the final evaluation (all right, or the first question wrong) up to its
    /// end panel.</summary>
    static void Evaluate(World world, bool firstWrong = false)
    {
        const string E1 = "RetoFinal/Canvas/pantalla1/";
        world.Tap("portada/Canvas/RetoFinal");
        // Whether p1 of version 1 shows picks the version, and right holds the correct option
        // number for each of its five questions.
        int v = world.Shown(E1 + "versiones/version1/p1") ? 1 : 2;
        int[] right = v == 1 ? new[] { 2, 1, 3, 2, 3 } : new[] { 2, 2, 2, 3, 3 };
        for (int q = 0; q < 5; q++)
        {
            // Option 1 is wrong for question 1 in both versions, since both list 2 as its answer.
            int option = firstWrong && q == 0 ? 1 : right[q];
            world.Tap(E1 + "versiones/version" + v + "/p" + (q + 1) + "/opcion" + option);
            world.Tap(E1 + "siguiente");
        }
        Assert.True(world.Shown("RetoFinal/Canvas/pantalla2"));
        world.Tap("RetoFinal/Canvas/pantalla2/terminar");
    }

    [Fact]
    public void RetoFinalGradesTheFiveAnswersPostsTheGradeAndGoesBackToTheCover()
    {
        using var world = new World();
        Cover(world);
        Evaluate(world);
        // Five right answers grade 10.
        Assert.Equal("10", world.Text("RetoFinal/Canvas/pantalla2/Cal"));
        world.Tap("RetoFinal/Canvas/pantalla2/fin/inicio");
        // Waits until the Oda2_4 root is gone before the posted attempt is read.
        world.Until(() => !Engine.Roots.Any(r => r.name == "Oda2_4"));
        // Exactly one attempt is posted with idCola 0, usuario 1, idOda 9, calificacion 10 and
        // today's date as dd-MM-yyyy. The empty colasOda2_4 afterwards shows nothing is left
        // queued.
        var attempt = Assert.Single(world.Server.Attempts);
        Assert.Equal(new[] { "0", "1", "9", "10", System.DateTime.Now.ToString("dd-MM-yyyy") },
            new[] { attempt["idCola"], attempt["usuario"], attempt["idOda"], attempt["calificacion"], attempt["fecha"] });
        Assert.Equal("", PlayerPrefs.GetString("colasOda2_4"));
        Assert.True(world.Find("Oda2_4(Clone)/portada").activeInHierarchy);
    }

    [Fact]
    public void RetoFinalKeepsTheGradeQueuedWhenTheServerDoesNotTakeIt()
    {
        using var world = new World();
        Cover(world);
        Evaluate(world);
        // With the server disposed, the grade stays in colasOda2_4 as comma-separated fields,
        // where fields 0, 3, 4 and 5 hold the same idCola, usuario, idOda and grade.
        world.Server.Dispose();
        world.Tap("RetoFinal/Canvas/pantalla2/fin/inicio");
        world.Until(() => !Engine.Roots.Any(r => r.name == "Oda2_4"));
        string[] record = PlayerPrefs.GetString("colasOda2_4").Split(',');
        Assert.Equal(new[] { "0", "1", "9", "10" }, new[] { record[0], record[3], record[4], record[5] });
        world.Server = null;
    }

    [Fact]
    public void RetoFinalCountsAWrongAnswerAsIncorrectAndCanGoOnToTheProject()
    {
        using var world = new World();
        Cover(world);
        // Question 1 wrong makes its feedback Incorrecto and the grade 8, so each of the five
        // questions is worth 2.
        Evaluate(world, firstWrong: true);
        Assert.Equal("Incorrecto", world.Text("RetoFinal/Canvas/pantalla2/retros/#0"));
        world.Tap("RetoFinal/Canvas/pantalla2/fin/proyecto");
        // Leaving for the project still posts the grade, and the curtain over the end panel is
        // hidden once Proyecto shows.
        world.Until(() => !world.Shown("RetoFinal"));
        Assert.Equal("8", Assert.Single(world.Server.Attempts)["calificacion"]);
        Assert.True(world.Shown("Proyecto/Canvas/pantalla1"));
        Assert.False(world.Shown("RetoFinal/Canvas/pantalla2/cortina"));
    }

    [Fact]
    public void ProyectoOpensTheRecipeBookShowsARecipeAndLeavesToTheCover()
    {
        using var world = new World();
        Cover(world);
        const string PR = "Proyecto/Canvas/pantalla1/";
        world.Tap("portada/Canvas/Proyecto");
        world.Tap(PR + "pantallaInicio/#1");
        Assert.False(world.Shown(PR + "pantallaInicio"));
        world.Tap(PR + "recetario", 1.1f);
        Assert.True(world.Shown(PR + "receAbierto"));
        // Opening a recipe sets the sheet's title and shows that recipe's own child of hoja.
        world.Tap(PR + "receAbierto/malteada");
        Assert.Equal("Malteada de galleta", world.Text(PR + "hoja/titulo"));
        Assert.True(world.Shown(PR + "hoja/malteada"));
        world.Tap(PR + "BtnRegresar");
        Assert.False(world.Shown(PR + "hoja"));
        // BtnSalir reloads the station, and one frame later its cover is under Oda2_4(Clone).
        world.Tap(PR + "BtnSalir");
        world.Frames(1);
        Assert.True(world.Find("Oda2_4(Clone)/portada").activeInHierarchy);
    }

    [Fact]
    public void MenusOpenTheirPanelsGoHomeFromAChallengeAndReloadFromTheCover()
    {
        using var world = new World();
        Cover(world);
        const string M = "portada/Canvas/Menu/";
        world.Tap(M + "btnMenu");
        Assert.Equal("menuAbrir", world.Find(R + M + "desplegable").GetComponent<Animator>().state);
        // Menu item 2 opens the glossary inside fondo, and tapping zona closes fondo.
        world.Tap(M + "desplegable/2");
        Assert.True(world.Shown(M + "fondo/glosario"));
        world.Tap(M + "fondo/zona");
        Assert.False(world.Shown(M + "fondo"));

        world.Tap("portada/Canvas/Reto1");
        // Reto 1 has its own menu, Menu1, whose item 4 returns to the cover of a reloaded station.
        world.Tap("Reto1/Canvas/Menu1/desplegable/4");
        Assert.True(world.Find("Oda2_4(Clone)/portada").activeInHierarchy);
        // Item 4 on the reloaded cover leaves the station: the Oda2_4 root comes back with its
        // index, and the clone is removed.
        Assert.True(world.Press("Oda2_4(Clone)/portada/Canvas/Menu/desplegable/4"));
        world.Frames(1);
        Assert.True(world.Find("Oda2_4/index").activeInHierarchy);
        Assert.DoesNotContain(Engine.Roots, r => r.name == "Oda2_4(Clone)");
    }

    /// <summary>Drags each ingredient of a dish into its bowl, glass or cup.</summary>
    static void Cook(World world, string dish, params string[] ingredients)
    {
        // Ingredients are dropped in the order given, each straight onto the dish's container.
        foreach (string ingredient in ingredients) Drag(world, P1 + ingredient, P1 + dish);
    }
}
