/*
 * Drives the Oda2_6 station end to end through a World harness. Each test builds its own World,
 * uses Menu to sign in and open the challenge menu, then taps, drags and waits through one
 * challenge. It checks on-screen text, Animator states and the "oda2_oda6_platanos" banana count
 * in PlayerPrefs. The Reto2, Reto3 and Reto4 tests seed that count themselves, so no test needs an
 * earlier one to have run. The evaluation tests check the grade posted to world.Server, or the
 * grade left in "colasOda2_6" when the server is disposed first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test class in the "engine" xUnit collection runs one test at a time. These tests share
/// static state such as Engine.ActiveScene and PlayerPrefs.
/// </summary>
[Collection("engine")]
public class Oda2_6Tests
{
    /// <summary>
    /// Prefix for every path in this station's canvas. Tap, Shown and Text calls leave it off once
    /// Menu sets world.Root, while Find, Press and the Drag helper add it by hand.
    /// </summary>
    const string C = "Oda2_6/Canvas/";

    /// <summary>Signs in, opens the station from Home (its download, then its scene) and enters
    /// its challenge menu.</summary>
    static void Menu(World world)
    {
        // Must be set before any short-path call below. Menu's own Press still spells out the full
        // path.
        world.Root = C;
        world.SignIn();
        world.OpenStation("Oda2_6");
        // Fails fast if OpenStation did not leave the station's scene active, before any path
        // lookup runs against the wrong scene.
        Assert.Equal("Oda2_6", Engine.ActiveScene);
        Assert.True(world.Press(C + "Index/entrar"));
    }

    /// <summary>
    /// Adds C to both ends because world.Drag takes full paths.
    /// </summary>
    static void Drag(World world, string from, string to) { world.Drag(C + from, C + to); }

    /// <summary>The variant ("1" or "2") a screen shows.</summary>
    static string Variant(World world, string screen) { return world.Shown(screen + "/1") ? "1" : "2"; }

    /// <summary>From the challenge menu to the first puzzle of Reto 1; returns its variant.</summary>
    static string Puzzles(World world)
    {
        // The first tap opens Reto 1 from the challenge menu; the balloon it shows is tapped next
        // to start the monkey's reaction.
        world.Tap("Retos/reto1/#0", 1.1f);
        Assert.True(world.Shown("Reto1/pantalla3/globo"));
        world.Tap("Reto1/pantalla3/globo", 4.1f);
        // Checks the monkey Animator is in the "risaMono" state once the balloon tap has run. The
        // Wait that follows comes before the popup's accept button is tapped.
        Assert.Equal("risaMono", world.Find(C + "Reto1/pantalla3/mono").GetComponent<Animator>().state);
        world.Wait(2.1f);
        world.Tap("Reto1/pantalla3/pop/aceptar");
        // Every later path in Reto 1 is built from this variant, so tests work whichever variant
        // the station shows.
        return Variant(world, "Reto1/pantalla4");
    }

    [Fact]
    public void Reto1OrdersTheFourPuzzlesSeatsTheMonkeysAndSavesTheBananas()
    {
        using var world = new World();
        Menu(world);
        // p4 is the prefix for the variant's puzzle screen. Puzzle j's pieces live under
        // papeles/j, and all puzzles share the posiciones targets.
        string v = Puzzles(world), p4 = "Reto1/pantalla4/" + v + "/";
        // Piece counts per puzzle, in order. Variant "1" has 5, 7, 7 and 10 pieces; variant "2"
        // has 10, 5, 7 and 10. For variant "1", puzzle 0 drags pieces 0 to 4 onto positions 0 to
        // 4.
        int[] pieces = v == "1" ? new[] { 5, 7, 7, 10 } : new[] { 10, 5, 7, 10 };
        for (int j = 0; j < 4; j++)
        {
            // Piece k always goes to position k, so the correct order is the pieces' own index
            // order.
            for (int k = 0; k < pieces[j]; k++) Drag(world, p4 + "papeles/" + j + "/" + k, p4 + "posiciones/" + k);
            world.Tap(p4 + "aceptar");
            // The message names the failing puzzle so the assertion points to which of the four
            // broke.
            Assert.True(world.Shown(p4 + "correcto"), "puzzle " + j);
            world.Tap(p4 + "correcto/aceptar");
        }
        // Four first-try puzzles leave the counter at 8 before the monkey part begins.
        Assert.Equal("8", world.Text(p4 + "bananas/#0"));
        world.Tap(p4 + "terminar/aceptar");

        string p5 = "Reto1/pantalla5/" + v + "/";
        // Bench for each monkey, indexed by monkey. In variant "1", monkey 0 sits on bench 2 and
        // monkey 3 on bench 1; in variant "2" the order is 3, 2, 1, 0.
        int[] bench = v == "1" ? new[] { 2, 3, 0, 1 } : new[] { 3, 2, 1, 0 };
        for (int m = 0; m < 4; m++)
        {
            Drag(world, p5 + "changos/" + m, p5 + "bancas/" + bench[m]);
            // The bench's Animator switches to "globo" right after the drop, before any wait.
            Assert.Equal("globo", world.Find(C + p5 + "bancas/" + bench[m]).GetComponent<Animator>().state);
            // The 0.6 s wait has to pass before the correct-answer panel for monkey m is checked.
            world.Wait(0.6f);
            Assert.True(world.Shown(p5 + "correcto/retro/" + m));
            world.Tap(p5 + "correcto/aceptar");
        }
        // Four seated monkeys add 8 to the 8 from the puzzles, giving 16.
        Assert.Equal("16", world.Text(p5 + "bananas/#0"));
        world.Tap(p5 + "terminar/aceptar");
        // The total is written to PlayerPrefs when terminar is accepted, and the next challenges
        // read it from there.
        Assert.Equal(16, PlayerPrefs.GetInt("oda2_oda6_platanos"));
        Assert.False(world.Shown("Reto1"));
        // Finishing Reto 1 hides it and goes straight to Reto 2's first screen without a return to
        // the menu.
        Assert.True(world.Shown("Reto2/pantalla6"));
    }
    [Fact]
    public void Reto2NamesTheFableAnswersBothTablesAndCarriesTheBananasIntoReto3()
    {
        using var world = new World();
        Menu(world);
        // Seeds the count that a full Reto 1 run leaves, so this test runs alone.
        PlayerPrefs.SetInt("oda2_oda6_platanos", 16);
        world.Tap("Retos/reto2/#0");
        // Tapping the fable answer waits 10.5 s. After that, pantalla6 must be gone.
        world.Tap("Reto2/pantalla6/pop/fabula", 10.5f);
        Assert.False(world.Shown("Reto2/pantalla6"));
        string v = Variant(world, "Reto2/pantalla7"), p7 = "Reto2/pantalla7/" + v + "/";
        // The right fable answer shows as 18, two more than the 16 seeded.
        Assert.Equal("18", world.Text(p7 + "bananas/#0"));
        // Variant "1" has one right answer on this table, variant "2" has two, and both must be
        // tapped before the correct panel comes up.
        foreach (string answer in v == "1" ? new[] { "correcta" } : new[] { "correcta1", "correcta2" })
            world.Tap(p7 + answer);
        world.Wait(0.6f);
        world.Tap(p7 + "correcto/aceptar");
        string p8 = "Reto2/pantalla8/" + v + "/";
        world.Tap(p8 + "bien");
        world.Tap(p8 + "correcto/aceptar");
        // Both tables right bring the saved count from 18 to 22.
        Assert.Equal(22, PlayerPrefs.GetInt("oda2_oda6_platanos"));
        Assert.False(world.Shown("Reto2"));

        // Reto 3 opens with the same variant as Reto 2. This path reuses v from pantalla7.
        string p9 = "Reto3/pantalla9/" + v + "/";
        Assert.True(world.Shown(p9 + "pregunta"));
        world.Tap(p9 + "pregunta/continuar");
        Assert.True(world.Shown(p9 + "pop"));
        // The count carried into Reto 3 is shown on its first screen.
        Assert.Equal("22", world.Text(p9 + "bananas/#0"));
    }

    [Fact]
    public void Reto3AnswersTheCicadaQuestionsPlaysItsStoryAndCarriesTheBananasIntoReto4()
    {
        using var world = new World();
        Menu(world);
        // Seeds the count a full Reto 1 and Reto 2 leave.
        PlayerPrefs.SetInt("oda2_oda6_platanos", 22);
        world.Tap("Retos/reto3/#0");
        string v = Variant(world, "Reto3/pantalla9"), p9 = "Reto3/pantalla9/" + v + "/", p10 = "Reto3/pantalla10/" + v + "/";
        // The chosen variant is stored in "oda2_oda6_random": 0 for variant "1", 1 for variant
        // "2".
        Assert.Equal(v == "1" ? 0 : 1, PlayerPrefs.GetInt("oda2_oda6_random"));
        world.Tap(p9 + "pregunta/continuar");
        world.Tap(p9 + "pop/bien");
        world.Tap(p9 + "correcto/aceptar");
        world.Tap(p10 + "cartel/continuar");
        world.Tap(p10 + "pregunta/bien");
        world.Tap(p10 + "correcto/aceptar");
        // The two cicada questions answered right bring 22 to 26.
        Assert.Equal("26", world.Text(p10 + "bananas/#0"));
        world.Tap(p10 + "pop/caso1");

        // The story screens use only the "1" path, whichever variant the questions showed.
        world.Tap("Reto3/pantalla11/1/cigarra");
        Assert.Equal("Guitarra", world.Find(C + "Reto3/pantalla11/1/cigarra").GetComponent<Animator>().state);
        // Waits 11.1 s after the cicada's "Guitarra" animation starts, before the continue button
        // is tapped.
        world.Wait(11.1f);
        world.Tap("Reto3/pantalla11/1/continuar/aceptar", 1.1f);
        world.Tap("Reto3/pantalla12/1/globo", 5.1f);
        Assert.Equal("Ya aprendí la lección, trabajaré para no pasar hambre.", world.Text("Reto3/pantalla12/1/globo/#0"));
        world.Tap("Reto3/pantalla12/1/continuar/aceptar");
        // The story screens add no bananas, so the saved count stays at 26.
        Assert.Equal(26, PlayerPrefs.GetInt("oda2_oda6_platanos"));
        Assert.False(world.Shown("Reto3"));

        world.Tap("Reto4/pantalla13/pop/aceptar");
        // Reto 4 opens showing the carried 26.
        Assert.Equal("26", world.Text("Reto4/pantalla13/bananas/#0"));
    }

    [Fact]
    public void Reto4BuysTipsWithTheBananasPlacesTheRightCardsAndOpensTheEvaluation()
    {
        using var world = new World();
        Menu(world);
        // Seeds the count a full run of the first three challenges leaves.
        PlayerPrefs.SetInt("oda2_oda6_platanos", 26);
        world.Tap("Retos/reto4/#0");
        const string P13 = "Reto4/pantalla13/", P15 = "Reto4/pantalla15/";
        world.Tap(P13 + "pop/aceptar");
        // Buys tips 2, 1 and 3 in that order. Each purchase must show some text in the tip panel
        // before it is closed.
        foreach (int tip in new[] { 2, 1, 3 })
        {
            world.Tap(P13 + "consejo" + tip);
            Assert.NotEqual("", world.Text(P13 + "consejo/consejo"));
            world.Tap(P13 + "consejo/aceptar");
        }
        // A tip already bought has its Button disabled, so it cannot be bought twice.
        Assert.False(world.Find(C + P13 + "consejo2").GetComponent<Button>().enabled);
        // After the third tip, the screen moves on to the card screen on its own.
        Assert.True(world.Shown("Reto4/pantalla15"));
        Drag(world, P15 + "papeles/1", P15 + "posiciones/1");
        Drag(world, P15 + "papeles/2", P15 + "posiciones/2");
        // With cards 1 and 2 placed, terminar is still hidden.
        Assert.False(world.Shown(P15 + "terminar"));
        // Card 3 also goes on position 2, and card 4 on position 3. That completes the set and
        // brings up terminar.
        Drag(world, P15 + "papeles/3", P15 + "posiciones/2");
        Drag(world, P15 + "papeles/4", P15 + "posiciones/3");
        Assert.True(world.Shown(P15 + "terminar"));
        world.Tap(P15 + "terminar/aceptar");
        // The banana count is 0 once Reto 4 ends.
        Assert.Equal(0, PlayerPrefs.GetInt("oda2_oda6_platanos"));
        Assert.False(world.Shown("Reto4"));

        world.Tap("Evaluacion/pop/aceptar");
        // The first question on show after accepting the evaluation popup is numbered "1. ".
        Assert.StartsWith("1. ", Question(world).Find("Text").GetComponent<Text>().text);
    }

    [Fact]
    public void Reto4MovesOnToTheCardsWhenTheBananasLeftBuyNoTipThatIsLeft()
    {
        using var world = new World();
        Menu(world);
        // Starts with 9 bananas. One purchase, of tip 4, is enough for the card screen to open,
        // unlike the 26-banana run that buys three.
        PlayerPrefs.SetInt("oda2_oda6_platanos", 9);
        world.Tap("Retos/reto4/#0");
        world.Tap("Reto4/pantalla13/pop/aceptar");
        world.Tap("Reto4/pantalla13/consejo4");
        world.Tap("Reto4/pantalla13/consejo/aceptar");
        Assert.True(world.Shown("Reto4/pantalla15"));
    }

    /// <summary>The evaluation's question on show.</summary>
    static Transform Question(World world)
    {
        // GetComponentsInChildren skips inactive GameObjects by default, so only questions on show
        // are found. The parent-name check drops the "preguntas" object itself and anything nested
        // below a question.
        return world.Find(C + "Evaluacion/preguntas").GetComponentsInChildren<Transform>().First(t => t.parent != null && t.parent.name == "preguntas");
    }

    [Fact]
    public void EvaluacionGradesFiveShuffledQuestionsPostsTheGradeAndGoesBackToTheMenu()
    {
        using var world = new World();
        Menu(world);
        world.Tap("Retos/reto5/#0");
        world.Tap("Evaluacion/pop/aceptar");
        // Five questions: siguiente follows the first four and terminar the fifth.
        for (int i = 0; i < 5; i++)
        {
            // The question's name is read again each round because the order is shuffled.
            Assert.True(world.Press(C + "Evaluacion/preguntas/" + Question(world).name + "/bien"));
            world.Tap(i < 4 ? "Evaluacion/siguiente" : "Evaluacion/terminar");
        }
        // Five right answers give 10/10. The last answer's row shows 2 points, and 5 × 2 = 10.
        Assert.Equal("10/10", world.Text("Evaluacion/resultados/calificacion"));
        Assert.Equal("2", world.Text("Evaluacion/resultados/respuestas/4/puntos"));
        world.Tap("Evaluacion/inicio");
        // Leaving the evaluation unloads the scene root named "Oda2_6". The test waits until no
        // root has that name.
        world.Until(() => !Engine.Roots.Any(r => r.name == "Oda2_6"));
        // Exactly one attempt reaches the server. Its queue id is "0", user "1", ODA id "11",
        // grade "10" and date today in dd-MM-yyyy.
        var attempt = Assert.Single(world.Server.Attempts);
        Assert.Equal(new[] { "0", "1", "11", "10", System.DateTime.Now.ToString("dd-MM-yyyy") },
            new[] { attempt["idCola"], attempt["usuario"], attempt["idOda"], attempt["calificacion"], attempt["fecha"] });
        // The queue string is emptied once the server has taken the attempt.
        Assert.Equal("", PlayerPrefs.GetString("colasOda2_6"));
        // The menu comes back under a root named "Oda2_6(Clone)", so later paths must use that
        // name.
        Assert.True(world.Find("Oda2_6(Clone)/Canvas/Retos").activeInHierarchy);
    }

    [Fact]
    public void EvaluacionKeepsAWrongAnswersGradeQueuedWhenTheServerDoesNotTakeIt()
    {
        using var world = new World();
        Menu(world);
        world.Tap("Retos/reto5/#0");
        world.Tap("Evaluacion/pop/aceptar");
        for (int i = 0; i < 5; i++)
        {
            // Only the first answer is wrong, so the grade is 4 × 2 = 8 out of 10.
            Assert.True(world.Press(C + "Evaluacion/preguntas/" + Question(world).name + (i == 0 ? "/mal1" : "/bien")));
            world.Tap(i < 4 ? "Evaluacion/siguiente" : "Evaluacion/terminar");
        }
        Assert.Equal("8/10", world.Text("Evaluacion/resultados/calificacion"));
        Assert.True(world.Shown("Evaluacion/resultados/respuestas/0/incorrecto"));
        // The server is disposed before inicio is tapped, so the grade cannot be posted and must
        // stay queued.
        world.Server.Dispose();
        world.Tap("Evaluacion/inicio");
        world.Until(() => !Engine.Roots.Any(r => r.name == "Oda2_6"));
        // The queued record is comma-separated. Fields 0, 3, 4 and 5 hold the queue id, user, ODA
        // id and grade; fields 1 and 2 are not checked.
        string[] record = PlayerPrefs.GetString("colasOda2_6").Split(',');
        Assert.Equal(new[] { "0", "1", "11", "8" }, new[] { record[0], record[3], record[4], record[5] });
        // Clears the reference to the server already disposed above before the using block
        // disposes the world.
        world.Server = null;
    }

    [Fact]
    public void MenuOpensItsPanelsGoesHomeFromAChallengeAndLeavesFromTheChallengeMenu()
    {
        using var world = new World();
        Menu(world);
        // In the challenge menu the dropdown offers salir but hides inicio.
        Assert.True(world.Shown("Menu/desplegable/salir"));
        Assert.False(world.Shown("Menu/desplegable/inicio"));
        world.Tap("Menu/btnMenu");
        // btnMenu switches the dropdown's Animator to its "Menu" state.
        Assert.Equal("Menu", world.Find(C + "Menu/desplegable").GetComponent<Animator>().state);
        world.Tap("Menu/desplegable/creditos");
        Assert.True(world.Shown("Menu/fondo/creditos"));
        // Tapping zona behind a panel closes the whole fondo overlay.
        world.Tap("Menu/fondo/zona");
        Assert.False(world.Shown("Menu/fondo"));

        world.Tap("Retos/reto2/#0");
        // Inside a challenge, inicio leads back to the challenge menu, which now lives under the
        // clone root.
        world.Tap("Menu/desplegable/inicio");
        Assert.True(world.Find("Oda2_6(Clone)/Canvas/Retos").activeInHierarchy);
        // Uses the full clone path, because C names the "Oda2_6" root.
        Assert.True(world.Press("Oda2_6(Clone)/Canvas/Menu/desplegable/salir"));
        // One frame is enough for salir to bring back the original Index and drop the clone root.
        world.Frames(1);
        Assert.True(world.Find("Oda2_6/Canvas/Index").activeInHierarchy);
        Assert.DoesNotContain(Engine.Roots, r => r.name == "Oda2_6(Clone)");
    }

    [Fact]
    public void Reto1GivesASecondTryThenShowsTheCorrectionAndMovesOnWithoutBananas()
    {
        using var world = new World();
        Menu(world);
        string v = Puzzles(world), p4 = "Reto1/pantalla4/" + v + "/";
        // Accepting with no pieces placed first offers a second try through the intento panel.
        world.Tap(p4 + "aceptar");
        Assert.True(world.Shown(p4 + "intento"));
        world.Tap(p4 + "intento/aceptar");
        world.Tap(p4 + "aceptar");
        // A second wrong accept shows the correction for puzzle 0.
        Assert.True(world.Shown(p4 + "incorrecto/retro/0"));
        world.Tap(p4 + "incorrecto/aceptar");
        Assert.False(world.Shown(p4 + "incorrecto"));
        // After the correction the next puzzle is loaded: puzzle 1 has 7 pieces in variant "1" and
        // 5 in variant "2", matching the pieces table in the first test.
        Assert.Equal(v == "1" ? 7 : 5, world.Find(C + p4 + "papeles/1").transform.childCount);
        // A puzzle failed on both tries earns nothing.
        Assert.Equal("0", world.Text(p4 + "bananas/#0"));
    }

    [Fact]
    public void Reto1EndsAfterTheLastMonkeyEvenOnAWrongBench()
    {
        using var world = new World();
        Menu(world);
        string v = Puzzles(world), p4 = "Reto1/pantalla4/" + v + "/";
        // Fails all four puzzles on both tries, so no bananas come from the puzzle part.
        for (int j = 0; j < 4; j++)
        {
            world.Tap(p4 + "aceptar");
            world.Tap(p4 + "intento/aceptar");
            world.Tap(p4 + "aceptar");
            world.Tap(p4 + "incorrecto/aceptar");
        }
        world.Tap(p4 + "terminar/aceptar");
        string p5 = "Reto1/pantalla5/" + v + "/";
        int[] bench = v == "1" ? new[] { 2, 3, 0, 1 } : new[] { 3, 2, 1, 0 };
        for (int m = 0; m < 3; m++)
        {
            Drag(world, p5 + "changos/" + m, p5 + "bancas/" + bench[m]);
            world.Wait(0.6f);
            world.Tap(p5 + "correcto/aceptar");
        }
        // Monkey 3 is dropped on monkey 0's bench, which is already taken, instead of its own.
        Drag(world, p5 + "changos/3", p5 + "bancas/" + bench[0]);
        Assert.True(world.Shown(p5 + "incorrecto/retro/3"));
        // The wrongly placed last monkey is hidden, and terminar still follows, so the challenge
        // cannot get stuck on a wrong last bench.
        Assert.False(world.Shown(p5 + "changos/3"));
        world.Tap(p5 + "incorrecto/aceptar");
        Assert.True(world.Shown(p5 + "terminar"));
        world.Tap(p5 + "terminar/aceptar");
        // Three seated monkeys give 6, against 8 for four in the full run.
        Assert.Equal(6, PlayerPrefs.GetInt("oda2_oda6_platanos"));
        Assert.True(world.Shown("Reto2"));
    }

}
