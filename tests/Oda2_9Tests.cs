/*
 * End-to-end tests of the Oda2_9 station. Each test signs in through Open, enters the ODA with a
 * chosen token count in PlayerPrefs, and plays one challenge (Reto1 to Reto4, then RetoFinal) by
 * tapping, dragging and waiting on a World. It then checks the token counter, the pop-ups shown
 * and which challenge opens next. Helpers pick whichever of the two screen versions is showing and
 * choose right or wrong pieces by their names. The RetoFinal tests answer five questions and check
 * the grade posted to the test server, including grades held in the colasOda9 queue and sent along
 * with a later one.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The "engine" collection keeps xUnit from running these tests in parallel with other classes in
/// that collection, because the tests share static state such as PlayerPrefs and
/// Engine.ActiveScene.
/// </summary>
[Collection("engine")]
public class Oda2_9Tests
{
    /// <summary>
    /// Paths given to world.Find and world.Drag carry this prefix explicitly. The other World calls
    /// here use paths without it once Open has stored it as world.Root.
    /// </summary>
    const string R = "Oda2_9/Canvas/";

    /// <summary>Signs in, opens the station from Home (its download, then its scene), enters the
    /// ODA and opens one challenge of its portada, with the tokens saved so far.</summary>
    static void Open(World world, string reto, int fichas = 0)
    {
        world.Root = R;
        world.SignIn();
        // The token count is stored before the station opens, so the challenge's counter starts
        // from it. For example, Reto2 opened with 4 shows 6 after its first part.
        PlayerPrefs.SetInt("estrellas_Oda9", fichas);
        world.OpenStation("Oda2_9");
        Assert.Equal("Oda2_9", Engine.ActiveScene);
        world.Tap("index/btnEntrar");
        world.Tap("portada/pop/aceptar");
        world.Tap("portada/" + reto);
    }

    /// <summary>
    /// Adds the canvas prefix to both ends. Sort passes its basket path without the prefix, so
    /// every drag target is completed here.
    /// </summary>
    static void Drag(World world, string from, string to) { world.Drag(R + from, R + to); }

    /// <summary>The version ("version1" or "version2") that a screen shows.</summary>
    static string Version(World world, string screen) { return world.Shown(screen + "/version1") ? "version1" : "version2"; }

    static void OpenSurprise(World world, string pop)
    {
        // Taps the box and waits 5.5 seconds, then lets the balloon talk for 1.5 seconds. The
        // formula must be visible before the accept button is tapped.
        world.Tap(pop + "/caja", 5.5f);
        world.Talk(pop + "/globo", 1.5f);
        Assert.True(world.Shown(pop + "/globo/formula"));
        world.Tap(pop + "/btnAceptar");
    }

    [Fact]
    public void Reto1AssemblesTheFigureAndTheTrapezoidForFourTokensThenOpensReto2()
    {
        using var world = new World();
        Open(world, "Reto1");
        world.Talk("Reto1/pantalla1/globo", 2.5f);
        world.Tap("Reto1/pantalla2/popUp/btnAceptar");
        // The piece names depend on which version the screen shows, so the path prefix is built
        // only after the intro pop-up is closed.
        string p = "Reto1/pantalla2/" + Version(world, "Reto1/pantalla2") + "/";
        Drag(world, p + "#1", p + "cuadroBase");
        Drag(world, p + "#2", p + "cuadroBase");
        // Two right pieces (#1 and #2) on the base give a counter of 2.
        Assert.Equal("2", world.Text("Reto1/pantalla2/fichas/#0"));
        world.Tap("Reto1/pantalla2/popFichas/btnAceptar");
        OpenSurprise(world, "Reto1/pantalla2/popSorpresa");

        world.Talk("Reto1/pantalla3/globo", 2.5f);
        world.Tap("Reto1/pantalla4/popUp/btnAceptar");
        string v = Version(world, "Reto1/pantalla4");
        p = "Reto1/pantalla4/" + v + "/";
        // version1 takes three right pieces and version2 takes four. After them the counter reads
        // 4: the 2 from pantalla2 plus 2 more.
        for (int i = 1; i <= (v == "version1" ? 3 : 4); i++) Drag(world, p + "bien" + i, p + "cuadroBase");
        Assert.Equal("4", world.Text("Reto1/pantalla4/fichas/#0"));
        world.Tap("Reto1/pantalla4/popFichas/btnAceptar");
        OpenSurprise(world, "Reto1/pantalla4/popSorpresa");

        world.Talk("Reto1/pantalla5/globo", 2.5f);
        // The sign's Animator must already be in the brilloRobots state before it is tapped.
        Assert.Equal("brilloRobots", world.Find(R + "Reto1/pantalla5/signo").GetComponent<Animator>().state);
        world.Tap("Reto1/pantalla5/signo");
        world.Tap("Reto1/pantalla5/pop/btnAceptar");

        Assert.Equal(4, PlayerPrefs.GetInt("estrellas_Oda9"));
        Assert.False(world.Shown("Reto1"));
        Assert.True(world.Shown("Reto2"));
    }

    [Fact]
    public void Reto1AWrongPieceAfterARightOneOffersARetryThatPutsThePiecesBack()
    {
        using var world = new World();
        Open(world, "Reto1");
        world.Talk("Reto1/pantalla1/globo", 2.5f);
        world.Tap("Reto1/pantalla2/popUp/btnAceptar");
        string p = "Reto1/pantalla2/" + Version(world, "Reto1/pantalla2") + "/";
        Drag(world, p + "#1", p + "cuadroBase");
        // A wrong piece (mal3) dragged after a right one raises the retry pop-up.
        Drag(world, p + "mal3", p + "cuadroBase");
        Assert.True(world.Shown("Reto1/pantalla2/popReint"));
        world.Tap("Reto1/pantalla2/popReint/btnSi");
        // One frame lets the retry reset take effect before the container is inspected.
        world.Frames(1);

        // After the retry, the version container again holds 13 children with #1 and mal3 visible.
        // The same right pieces can then be dragged again, and the screen still pays 2 tokens.
        Assert.Equal(13, world.Find(R + p.TrimEnd('/')).transform.childCount);
        Assert.True(world.Shown(p + "#1") && world.Shown(p + "mal3"));
        Drag(world, p + "#1", p + "cuadroBase");
        Drag(world, p + "#2", p + "cuadroBase");
        Assert.True(world.Shown("Reto1/pantalla2/popFichas"));
        Assert.Equal("2", world.Text("Reto1/pantalla2/fichas/#0"));
    }

    /// <summary>
    /// Drop targets for the three parts: row 0 for version1, row 1 for version2. Part n's right
    /// piece, named bien plus n, goes to entry n-1.
    /// </summary>
    static readonly string[][] Targets = { new[] { "cabezaMal", "manoMal", "pieMal" }, new[] { "manoMal", "cuerpoMal", "pieMal" } };

    [Fact]
    public void Reto2RepairsTheRobotsThreePartsForSixTokensThenOpensReto3()
    {
        using var world = new World();
        Open(world, "Reto2", 4);
        world.Wait(3.5f);
        world.Tap("Reto2/pantalla1/pop/btnAceptar");
        string v = Version(world, "Reto2/pantalla1"), p = "Reto2/pantalla1/" + v + "/";
        for (int part = 1; part <= 3; part++)
        {
            Drag(world, p + "bien" + part, p + Targets[v == "version1" ? 0 : 1][part - 1]);
            // Each right part adds 2 to the 4 from Open, so the counter reads 6, 8 and then 10
            // after parts 1 to 3.
            Assert.Equal((4 + 2 * part).ToString(), world.Text("Reto2/pantalla1/fichas/#0"));
            world.Tap("Reto2/pantalla1/popFichas/btnAceptar");
        }
        world.Talk("Reto2/pantalla2/globo", 2.5f);
        world.Tap("Reto2/pantalla2/pop/btnAceptar");

        Assert.Equal(10, PlayerPrefs.GetInt("estrellas_Oda9"));
        Assert.False(world.Shown("Reto2"));
        Assert.True(world.Shown("Reto3"));
    }

    [Fact]
    public void Reto2AWrongPieceShowsTheFormulaAndASecondOneSkipsThePartWithoutTokens()
    {
        using var world = new World();
        Open(world, "Reto2", 4);
        world.Wait(3.5f);
        world.Tap("Reto2/pantalla1/pop/btnAceptar");
        // The target is the first part's drop zone in whichever version is showing.
        string v = Version(world, "Reto2/pantalla1"), p = "Reto2/pantalla1/" + v + "/", target = Targets[v == "version1" ? 0 : 1][0];
        Drag(world, p + "mal11", p + target);
        Assert.True(world.Shown("Reto2/pantalla1/popReint"));
        // The retry pop-up shows formula1 or formula2 to match the version.
        Assert.True(world.Shown("Reto2/pantalla1/popReint/" + (v == "version1" ? "formula1" : "formula2")));
        world.Tap("Reto2/pantalla1/popReint/btnSi");
        // A second wrong piece on the same part hides bien1 and shows bien2, moving on to part 2
        // while the counter stays at 4.
        Drag(world, p + "mal12", p + target);

        Assert.False(world.Shown(p + "bien1"));
        Assert.True(world.Shown(p + "bien2"));
        Assert.Equal("4", world.Text("Reto2/pantalla1/fichas/#0"));
    }

    /// <summary>
    /// Plays one round for each flag in rightRounds on Reto3's pantalla2. A right round drags every
    /// active child whose name contains "bien" into canasta2. A wrong round orders the active
    /// children so names without "bien" come first (false sorts before true) and drags the first
    /// two, so a wrong piece is among them whenever one is showing. The active set is read again
    /// each round, so each round works on the pieces showing at that time.
    /// </summary>
    static void Sort(World world, string version, params bool[] rightRounds)
    {
        string p = "Reto3/pantalla2/" + version + "/";
        foreach (bool right in rightRounds)
        {
            Transform[] shown = world.Find(R + p.TrimEnd('/')).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
            Transform[] picks = right ? shown.Where(t => t.name.Contains("bien")).ToArray() : shown.OrderBy(t => t.name.Contains("bien")).Take(2).ToArray();
            foreach (Transform pick in picks) Drag(world, p + pick.name, "Reto3/pantalla2/canasta2");
        }
    }

    [Fact]
    public void Reto3SortsTheThreeRoundsRightForSixTokensThenOpensReto4()
    {
        using var world = new World();
        Open(world, "Reto3", 10);
        world.Tap("Reto3/pantalla1/letrero");
        world.Tap("Reto3/pantalla1/pop/btnAceptar");
        // Three right rounds pay 6 tokens: the 10 from Open becomes 16.
        Sort(world, Version(world, "Reto3/pantalla2"), true, true, true);
        Assert.Equal("¡Ganaste 6 fichas!", world.Text("Reto3/pantalla2/popFichas/Text"));
        world.Tap("Reto3/pantalla2/popFichas/btnAceptar");
        world.Talk("Reto3/pantalla3/globo", 2.5f);
        world.Tap("Reto3/pantalla3/pop/btnAceptar");

        Assert.Equal(16, PlayerPrefs.GetInt("estrellas_Oda9"));
        Assert.False(world.Shown("Reto3"));
        Assert.True(world.Shown("Reto4"));
    }

    [Fact]
    public void Reto3TwoRightRoundsOfThreeGiveFourTokensAndOneGivesARetry()
    {
        using var world = new World();
        Open(world, "Reto3", 10);
        world.Tap("Reto3/pantalla1/letrero");
        world.Tap("Reto3/pantalla1/pop/btnAceptar");
        string v = Version(world, "Reto3/pantalla2");
        // One right round of three brings the retry pop-up. Afterwards, the first and third rounds
        // right pay 4, so the counter reads 10 + 4 = 14 after a 1.5-second wait.
        Sort(world, v, true, false, false);
        Assert.True(world.Shown("Reto3/pantalla2/popReint"));
        world.Tap("Reto3/pantalla2/popReint/btnSi");
        Sort(world, v, true, false, true);
        world.Wait(1.5f);

        Assert.Equal("¡Ganaste 4 fichas!", world.Text("Reto3/pantalla2/popFichas/Text"));
        Assert.Equal("14", world.Text("Reto3/pantalla2/fichas/#0"));
    }

    [Fact]
    public void Reto3TimeRunningOutInTheLastRoundGivesNoTokensButARetry()
    {
        using var world = new World();
        Open(world, "Reto3", 10);
        world.Tap("Reto3/pantalla1/letrero");
        world.Tap("Reto3/pantalla1/pop/btnAceptar");
        // Two right rounds, then 91 seconds with no dragging. The test expects the retry pop-up,
        // no token pop-up, and the counter still at the 10 from Open.
        Sort(world, Version(world, "Reto3/pantalla2"), true, true);
        world.Wait(91);

        Assert.True(world.Shown("Reto3/pantalla2/popReint"));
        Assert.False(world.Shown("Reto3/pantalla2/popFichas"));
        Assert.Equal("10", world.Text("Reto3/pantalla2/fichas/#0"));
    }

    /// <summary>Opens Reto 4 and its round; true when the figures to tap are those under 500 cm²
    /// (each tapped twice), false when over.</summary>
    static bool StartFigures(World world, int fichas)
    {
        Open(world, "Reto4", fichas);
        world.Tap("Reto4/pantalla1/letrero");
        // The pop-up's text is read while it is still open. Any text without "menor" counts as the
        // other rule.
        bool menor = world.Text("Reto4/pantalla1/pop/Text").Contains("menor");
        world.Tap("Reto4/pantalla1/pop/btnAceptar");
        return menor;
    }

    /// <summary>The right figures on screen (the round's version is the one whose figures fall).</summary>
    static Transform[] Falling(World world)
    {
        // Searches both version containers and keeps only the active children named with "bien",
        // so callers need not know which version is playing. The array is built again on each
        // call.
        return new[] { "version1", "version2" }.SelectMany(v => world.Find(R + "Reto4/pantalla2/" + v).transform.Cast<Transform>())
            .Where(t => t.gameObject.activeSelf && t.name.Contains("bien")).ToArray();
    }

    /// <summary>
    /// Clicks at the figure's current world position rather than going through a path.
    /// </summary>
    static void TapFigure(World world, Transform figure) { world.ClickAt(figure.position); }

    [Fact]
    public void Reto4TapsTheSixFiguresBuyingTimeWithTokensThenOpensTheFinalChallenge()
    {
        using var world = new World();
        bool menor = StartFigures(world, 16);
        // Each step waits 5 seconds. The loop runs at most 60 steps and stops as soon as pantalla3
        // shows.
        for (int step = 0; step < 60 && !world.Shown("Reto4/pantalla3"); step++)
        {
            // When the pop-up shows, the test answers si and picks btn1. Its message trades the 16
            // tokens from StartFigures for 60 seconds, which leaves the counter at 0.
            if (world.Shown("Reto4/pantalla2/pop"))
            {
                world.Tap("Reto4/pantalla2/pop/si");
                world.Tap("Reto4/pantalla2/popTiempo/btn1");
                Assert.Equal("Se usarán 16 de tus fichas para obtener 60 segundos.", world.Text("Reto4/pantalla2/popTiempo/pop/Text"));
                world.Tap("Reto4/pantalla2/popTiempo/pop/btnAceptar");
                Assert.Equal("0", world.Text("Reto4/pantalla2/fichas/#0"));
            }
            foreach (Transform figure in Falling(world))
                for (int tap = 0; tap < (menor ? 2 : 1); tap++) TapFigure(world, figure);
            world.Wait(5);
        }
        Assert.True(world.Shown("Reto4/pantalla3/encontradas"));
        world.Talk("Reto4/pantalla3/globo", 2.5f);
        world.Tap("Reto4/pantalla3/pop/btnAceptar");

        Assert.Equal(0, PlayerPrefs.GetInt("estrellas_Oda9"));
        Assert.False(world.Shown("Reto4"));
        Assert.True(world.Shown("RetoFinal"));
        // Finishing Reto4 stores today's date, formatted dd-MM-yyyy, in the fecha field of the
        // Oda2_9_Reto1 component on the Oda2_9 object.
        Assert.Equal(DateTime.Today.ToString("dd-MM-yyyy"), world.Find("Oda2_9").GetComponent<Oda2_9_Reto1>().fecha);
    }

    [Fact]
    public void Reto4UnderFiveHundredASingleTapOnAnotherFigureDoesNotStopTheCount()
    {
        using var world = new World();
        Open(world, "Reto4");
        // The sign is tapped again in the loop below until the text contains "menor", so this test
        // always plays that rule.
        world.Tap("Reto4/pantalla1/letrero");
        while (!world.Text("Reto4/pantalla1/pop/Text").Contains("menor")) world.Tap("Reto4/pantalla1/letrero");
        world.Tap("Reto4/pantalla1/pop/btnAceptar");
        while (Falling(world).Length < 2) world.Wait(15);
        // After waiting in 15-second steps for at least two right figures, the test taps the first
        // once and the second three times. The second must disappear while the first stays active.
        Transform[] figures = Falling(world);
        TapFigure(world, figures[0]);
        TapFigure(world, figures[1]);
        TapFigure(world, figures[1]);
        TapFigure(world, figures[1]);

        Assert.False(figures[1].gameObject.activeSelf);
        Assert.True(figures[0].gameObject.activeSelf);
    }

    /// <summary>
    /// The right answer for each question, indexed by the number the question's object is named
    /// with.
    /// </summary>
    static readonly string[] Right = { "resp3", "resp1", "resp1", "resp1", "resp2", "resp3", "resp1", "resp1", "resp1", "resp2" };

    [Fact]
    public void RetoFinalGradesFiveQuestionsQueuesAndPostsTheGradeThenGoesBackToThePortada()
    {
        using var world = new World();
        Open(world, "RetoFinal");
        world.Wait(0.5f);
        for (int i = 0; i < 5; i++)
        {
            // Exactly one question object may be active at a time. Its name is parsed as its index
            // into Right.
            Transform question = world.Find(R + "RetoFinal/pop").transform.Cast<Transform>().Single(t => t.gameObject.activeSelf);
            // The question text starts with its position in the quiz, i + 1, followed by a dot and
            // a space.
            Assert.StartsWith(i + 1 + ". ", world.Text("RetoFinal/pop/" + question.name + "/pregunta"));
            int id = int.Parse(question.name);
            // The third question always gets a wrong choice: resp2 when resp1 is right, otherwise
            // resp1.
            world.Tap("RetoFinal/pop/" + id + "/" + (i == 2 ? (Right[id] == "resp1" ? "resp2" : "resp1") : Right[id]));
            world.Tap("RetoFinal/btnSiguiente");
        }
        // Four right answers out of five grade 8/10, and the third row of the summary reads
        // Incorrecto.
        Assert.Equal("8/10", world.Text("RetoFinal/calificaciones/final"));
        Assert.Equal("Incorrecto", world.Text("RetoFinal/calificaciones/opciones/#2"));
        world.Tap("RetoFinal/btnTerminar");
        // Waits for the server to receive an attempt, then three more frames before checking the
        // queue and the portada.
        world.Until(() => world.Server.Attempts.Count > 0);
        world.Frames(3);

        var attempt = Assert.Single(world.Server.Attempts);
        Assert.Equal("8", attempt["calificacion"]);
        // The attempt carries ODA id 14, the signed-in user's id and today's date.
        Assert.Equal("14", attempt["idOda"]);
        Assert.Equal(PlayerPrefs.GetInt("IdUsuario").ToString(), attempt["usuario"]);
        Assert.Equal(DateTime.Today.ToString("dd-MM-yyyy"), attempt["fecha"]);
        // An empty colasOda9 means the sent grade no longer waits in the queue.
        Assert.Equal("", PlayerPrefs.GetString("colasOda9"));
        // After finishing, the portada is found under the Oda2_9(Clone) root.
        Assert.True(world.Find("Oda2_9(Clone)/Canvas/portada").activeInHierarchy);
    }

    [Fact]
    public void RetoFinalAlsoSendsAGradeQueuedLastYear()
    {
        using var world = new World();
        Open(world, "RetoFinal");
        string lastYear = DateTime.Today.AddYears(-1).ToString("dd-MM-yyyy");
        // Seeds the queue with one comma-separated entry that starts with idCola 7 and ends with
        // last year's date, before the quiz is finished.
        PlayerPrefs.SetString("colasOda9", "7,10:00,10:20," + PlayerPrefs.GetInt("IdUsuario") + ",14,6," + lastYear);
        world.Wait(0.5f);
        // Skipping all five questions without answering still lets the quiz finish.
        for (int i = 0; i < 5; i++) world.Tap("RetoFinal/btnSiguiente");
        world.Tap("RetoFinal/btnTerminar");
        world.Until(() => world.Server.Attempts.Count >= 2);
        world.Frames(3);

        // The new attempt, with idCola 0, must arrive first. The queued one is recognised by
        // idCola 7 and must still carry last year's date. Afterwards the queue is empty.
        Assert.Equal(new[] { "0", lastYear }, world.Server.Attempts.Select(a => a["idCola"] == "7" ? a["fecha"] : a["idCola"]));
        Assert.Equal("", PlayerPrefs.GetString("colasOda9"));
    }

    [Fact]
    public void RetoFinalKeepsTheGradeQueuedWhenTheUploadFailsAndSendsItWithTheNextOne()
    {
        using var world = new World();
        Open(world, "RetoFinal");
        string server = PlayerPrefs.GetString("Server");
        // Appending a segment to the server address makes the upload fail. The test later expects
        // no attempt to have reached the server.
        PlayerPrefs.SetString("Server", server + "fuera/");
        world.Wait(0.5f);
        for (int i = 0; i < 5; i++) world.Tap("RetoFinal/btnSiguiente");
        world.Tap("RetoFinal/btnTerminar");
        // Once the clone root is active the station is back at its portada, and the failed grade
        // is left in the queue starting with idCola 0.
        world.Until(() => Engine.Roots.Any(r => r.name == "Oda2_9(Clone)" && r.activeSelf));
        world.Frames(2);
        Assert.StartsWith("0,", PlayerPrefs.GetString("colasOda9"));
        Assert.Empty(world.Server.Attempts);

        // With the address restored the quiz is run again. The scene now lives under the clone
        // root, so buttons are pressed by full path, and each Press must succeed.
        PlayerPrefs.SetString("Server", server);
        const string C = "Oda2_9(Clone)/Canvas/";
        Assert.True(world.Press(C + "portada/RetoFinal"));
        world.Wait(0.5f);
        for (int i = 0; i < 5; i++) Assert.True(world.Press(C + "RetoFinal/btnSiguiente"));
        Assert.True(world.Press(C + "RetoFinal/btnTerminar"));
        world.Until(() => world.Server.Attempts.Count >= 2);
        world.Frames(3);

        // The new grade takes idCola 1 and is sent before the one queued as 0. Both then leave the
        // queue.
        Assert.Equal(new[] { "1", "0" }, world.Server.Attempts.Select(a => a["idCola"]));
        Assert.Equal("", PlayerPrefs.GetString("colasOda9"));
    }
}
