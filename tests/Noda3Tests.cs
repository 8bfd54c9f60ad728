using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>ODA 2-3 (Noda3*), played through its scene "Oda2_3".</summary>
public class Noda3Tests
{
    /// <summary>
    /// Looked up again on every use, so after Inicio or Salir it finds whichever menu exists at
    /// that moment, not an earlier one.
    /// </summary>
    static ANoda3Menu Menu { get { return Object.FindObjectOfType<ANoda3Menu>(); } }
    /// <summary>
    /// For example, S("1/Entrar") gives "Noda3(Clone)/Canvas/1/Entrar" once the menu has been
    /// replaced by its copy.
    /// </summary>
    static string S(string path) { return Menu.name + "/Canvas/" + path; }
    static bool Shown(World w, string path) { return w.Find(S(path)).activeInHierarchy; }
    /// <summary>
    /// GetInt gives 0 while nothing has been saved under this key.
    /// </summary>
    static int Saved { get { return PlayerPrefs.GetInt("od2_od3_estrellas"); } }
    static string Text(World w, string path) { return w.Find(S(path)).GetComponent<Text>().text; }

    /// <summary>Signs in, opens the station from Home and passes the ODA's cover: the challenge menu.</summary>
    static World Open()
    {
        var world = new World();
        world.SignIn();
        world.OpenStation("Oda2_3");
        world.Until(() => Menu != null);
        world.Press(S("1/Entrar"));
        return world;
    }

    static void Drag(World w, string from, string to) { w.Drag(S(from), S(to)); }


    /// <summary>
    /// source indexes the menu's AudioSource components in their order; tests use 0 for the cover's
    /// ambience and 1 for feedback sounds such as Error and TerminarReto.
    /// </summary>
    static bool Heard(int source, string clip) { return Menu.GetComponents<AudioSource>()[source].played.Contains(clip); }

    static void FindTheSources(World w)
    {
        // Reto1's first screen; the tests expect it to end with screen 4 shown and 4 stars.
        w.Press(S("2/Retos/Reto1"));
        w.Press(S("3/Pops/0/Ok"));
        w.Press(S("3/Fuentes/Sol"));
        w.Press(S("3/Fuentes/Viento"));
        w.Press(S("3/Pops/3/Ok"));
    }

    [Fact]
    public void TheStationOpensTheCoverWhichLeadsToTheChallengeMenu()
    {
        using var w = new World();
        w.SignIn();
        w.OpenStation("Oda2_3");
        w.Until(() => Menu != null);
        Assert.Equal("Oda2_3", Engine.ActiveScene);
        Assert.True(Shown(w, "1"));
        // activeSelf tests the Interfaz object's own flag, not whether a parent hides it.
        Assert.False(w.Find(S("Interfaz")).activeSelf);
        // Waited for rather than asserted, so the sound may start in a later frame.
        w.Until(() => Heard(0, "Sound_selva3"));

        w.Press(S("1/Entrar"));
        Assert.False(Shown(w, "1"));
        Assert.True(Shown(w, "2"));
        // These check the buttons' enabled flags, not visibility: on the challenge menu Salir
        // works while Inicio is switched off.
        Assert.True(w.Find(S("Interfaz/Botones/Salir")).GetComponent<Button>().enabled);
        Assert.False(w.Find(S("Interfaz/Botones/Inicio")).GetComponent<Button>().enabled);
        Assert.True(w.Press(S("2/pop")));
        Assert.False(Shown(w, "2/pop"));
    }

    [Fact]
    public void Reto1FindsSourcesMatchesDevicesAndSortsEnergyThenSavesItsStars()
    {
        using var w = Open();
        FindTheSources(w);
        Assert.True(Shown(w, "4"));
        // The live score rises by 4 after each of the first two screens; the last check reads the
        // saved total, 24, instead.
        Assert.Equal(4, Menu.marcador.Estrellas);

        MatchDevices(w);
        Assert.True(Shown(w, "5"));
        Assert.Equal(8, Menu.marcador.Estrellas);

        SortEnergy(w);
        w.Wait(1.5f);
        w.Press(S("5/Pops/PopCorrecto"));
        Assert.True(Shown(w, "6"));
        Assert.Equal(24, Saved);
    }

    /// <summary>Screen 4: both talks, then each device onto its own source.</summary>
    static void MatchDevices(World w)
    {
        w.Press(S("4/Mario/Globo"));
        // The waits of 3 and 7 seconds of game time let each talk run before the next balloon and
        // the instruction's Cerrar are pressed.
        w.Wait(3);
        w.Press(S("4/Sandra/Globo"));
        w.Wait(7);
        w.Press(S("4/Pops/Instruccion/Cerrar"));
        // Each device is dropped on its own parent option: Sol/Panel onto Sol, Viento/Molino onto
        // Viento.
        Drag(w, "4/Opciones/Sol/Panel", "4/Opciones/Sol");
        Drag(w, "4/Opciones/Viento/Molino", "4/Opciones/Viento");
        w.Press(S("4/Pops/Fin"));
    }

    /// <summary>Screen 5: every form of energy into its source's slots.</summary>
    static void SortEnergy(World w)
    {
        w.Press(S("5/Pops/Instruccion"));
        // Calor, Luz and Reaccion go to the first source on both routes; the last item depends on
        // ruta, Electricidad on route 1, else Movimiento.
        foreach (string o in new[] { "Calor", "Luz", "Reaccion" }) Drag(w, "5/Actividad/Opciones/" + o, "5/Actividad/Fuente1/1");
        Drag(w, "5/Actividad/Opciones/" + (Menu.ruta == 1 ? "Electricidad" : "Movimiento"), "5/Actividad/Fuente2/1");
    }

    [Fact]
    public void Reto1SeguirAfterTheLastDropStillGoesOnOneScreen()
    {
        using var w = Open();
        FindTheSources(w);
        MatchDevices(w);
        SortEnergy(w);
        // The extra Seguir after the last drop must still leave PopCorrecto to press, reach screen
        // 6 and save 24, so it moves on by one screen only.
        w.Press(S("5/Seguir"));
        w.Wait(1.5f);
        w.Press(S("5/Pops/PopCorrecto"));
        Assert.True(Shown(w, "6"));
        Assert.Equal(24, Saved);
    }

    [Fact]
    public void Reto2MakesHotChocolateAnswersAndKeepsEveryStarOnTheWayToReto3()
    {
        using var w = Open();
        w.Press(S("2/Retos/Reto2"));
        w.Press(S("6/Fondo/Globo"));
        w.Press(S("6/Pops/Instruccion"));
        // Order matters: ChocolateBeforeTheMilkGoesBackWithAnError shows that Chocolate dropped
        // before Leche is refused.
        foreach (string o in new[] { "Olla", "Cerillos", "Leche", "Chocolate" }) Drag(w, "6/Actividad/" + o, "6/Actividad/Tripie");
        w.Press(S("6/Pops/PopCorrecto"));
        Assert.Equal(8, Saved);

        w.Wait(4);
        // The right reply is B on route 0 and C otherwise;
        // WrongAnswerShowsTheRoutesExplanationWithoutStars uses A as the wrong one.
        w.Press(S("7/Fondo/GloboMario/" + (Menu.ruta == 0 ? "B" : "C")));
        w.Press(S("7/Pops/PopCorrecto"));
        w.Press(S("8/Pops/Pop1/Ok"));
        Drag(w, "8/Actividad/Madera", "8/Actividad/Tapa");
        w.Press(S("8/Pops/PopCorrecto" + (Menu.ruta == 0 ? "A" : "B") + "/Ok"));
        w.Press(S("9/Pops/Pop1/Ok"));
        w.Wait(3);
        w.Press(S("9/Fondo/GloboMario/C"));
        w.Press(S("9/Pops/PopCorrecto"));

        // Finishing Reto2 leads straight on to screen 11, Reto3's, with live and saved scores both
        // at 14.
        Assert.True(Shown(w, "11"));
        Assert.Equal(14, Menu.marcador.Estrellas);
        Assert.Equal(14, Saved);
    }

    [Fact]
    public void Reto3JudgesFourHabitsAndSavesItsStars()
    {
        using var w = Open();
        w.Press(S("2/Retos/Reto3"));
        // The right button, S or M, for each of the four habits, per route.
        string[] key = Menu.ruta == 0 ? new[] { "S", "S", "M", "M" } : new[] { "M", "S", "S", "M" };
        w.Press(S("11/Pops/Pop1/Ok"));
        for (int i = 0; i < 4; i++)
        {
            w.Press(S("11/Actividad/" + key[i]));
            w.Press(S("11/Pops/PopCorrecto/Ok"));
        }
        w.Press(S("11/Pops/PopFin/Ok"));
        Assert.True(Shown(w, "12"));
        Assert.Equal(8, Saved);
        w.Until(() => Heard(1, "TerminarReto"));
    }

    [Fact]
    public void Reto4JigsawThenTheStoreSpendsStarsAndLeadsToTheEvaluation()
    {
        using var w = Open();
        // Seeded with 8, the store then shows 18, so finishing the jigsaw is expected to add 10.
        PlayerPrefs.SetInt("od2_od3_estrellas", 8);
        w.Press(S("2/Retos/Reto4"));
        w.Press(S("12/Pops/Pop1/Ok"));
        Drag(w, "12/Actividad/Rompecabezas/1/Pieza", "12/Actividad/Rompecabezas/1");
        Drag(w, "12/Actividad/Rompecabezas/2/Pieza", "12/Actividad/Rompecabezas/2");
        w.Press(S("12/Pops/PopFinal/Ok"));
        Assert.True(Shown(w, "13"));
        Assert.Equal("Tienes 18 estrellas.", Text(w, "13/Fondo/Text"));

        // Arbol leaves the score at 18, while Girasol takes 10, leaving 8; after 5.5 seconds only
        // the sunflower ending shows.
        w.Press(S("13/Actividad/Plantas/Arbol"));
        Assert.Equal(18, Menu.marcador.Estrellas);
        w.Press(S("13/Actividad/Plantas/Girasol"));
        Assert.Equal("Tienes 8 estrellas.", Text(w, "13/Fondo/Text"));
        w.Wait(5.5f);
        Assert.True(Shown(w, "13/Final/Girasol"));
        Assert.False(Shown(w, "13/Final/Arbol"));
        // Once the store has closed, the saved count is 0, not the 8 still on screen.
        Assert.Equal(0, Saved);
        w.Press(S("13/Pops/Pop2/Ok"));
        Assert.True(Shown(w, "15"));
    }

    [Fact]
    public void StoreEndsWhenNothingElseIsAffordableEvenIfTheStarsLeftCoverTheBoughtPlant()
    {
        using var w = Open();
        // 15 seeded plus the jigsaw's 10 gives 25; Girasol takes 10, leaving 15, and the store
        // must still close with Pop2, as nothing else left is affordable.
        PlayerPrefs.SetInt("od2_od3_estrellas", 15);
        w.Press(S("2/Retos/Reto4"));
        w.Press(S("12/Pops/Pop1/Ok"));
        Drag(w, "12/Actividad/Rompecabezas/1/Pieza", "12/Actividad/Rompecabezas/1");
        Drag(w, "12/Actividad/Rompecabezas/2/Pieza", "12/Actividad/Rompecabezas/2");
        w.Press(S("12/Pops/PopFinal/Ok"));
        w.Press(S("13/Actividad/Plantas/Girasol"));
        Assert.Equal(15, Menu.marcador.Estrellas);
        w.Wait(5.5f);
        Assert.True(Shown(w, "13/Pops/Pop2"));
    }

    [Fact]
    public void ProyectoBrowsesItsScenesAndInicioGoesBackToTheMenu()
    {
        using var w = Open();
        w.Press(S("2/Retos/Proyecto"));
        w.Press(S("14/Portada"));
        w.Press(S("14/Pops"));
        w.Press(S("14/Pops2"));
        w.Press(S("14/Menu/Casa"));
        Assert.True(Shown(w, "14/Escenas/Casa"));
        w.Press(S("14/BtnEscenas"));
        Assert.False(Shown(w, "14/Escenas"));
        w.Press(S("Interfaz/Botones/Inicio"));
        Assert.True(Shown(w, "2"));
        // Inicio replaces the menu with a copy named Noda3(Clone), which is why every path goes
        // through S.
        Assert.Equal("Noda3(Clone)", Menu.name);
    }

    static void AnswerFourOfFive(World w)
    {
        w.Press(S("2/Retos/RetoFinal"));
        // Questions 1 to 4 get the route's right letter; question 5 always gets C, which neither
        // key has as its fifth answer, so exactly one is wrong: 4 of 5 shows as 8/10.
        string page = (Menu.ruta == 0 ? "15/Pops1" : "15/Pops2") + "/Preguntas/";
        string[] key = Menu.ruta == 0 ? new[] { "C", "A", "C", "B", "A" } : new[] { "B", "A", "C", "A", "B" };
        for (int q = 0; q < 4; q++) w.Press(S(page + (q + 1) + "/" + key[q]));
        w.Press(S(page + "5/C"));
        w.Press(S(page + "Terminar"));
    }

    [Fact]
    public void RetoFinalGradesTheAnswersPostsTheGradeAndReturnsToTheMenu()
    {
        using var w = Open();
        AnswerFourOfFive(w);
        Assert.Equal("8/10", Text(w, "15/Resultado/Calificacion"));
        Assert.Equal("Incorrecto", Text(w, "15/Resultado/1/5"));

        w.Press(S("15/Resultado/Terminar"));
        w.Press(S("15/PopSalir/Inicio"));
        Assert.Equal(0, PlayerPrefs.GetInt("indexOda2_3"));
        w.Until(() => Menu.name == "Noda3(Clone)");
        Assert.True(Shown(w, "2"));
        // An empty queue means the grade was sent rather than kept for a later send.
        Assert.Equal("", PlayerPrefs.GetString("colasOda2_3"));
        var attempt = Assert.Single(w.Server.Attempts);
        // Queue id 0, user 1, ODA 8, grade 8 and today's date in dd-MM-yyyy; the queued record in
        // AGradeTheServerDidNotTakeStaysQueued keeps the first four at fields 0, 3, 4 and 5.
        Assert.Equal(("0", "1", "8", "8", DateTime.Now.ToString("dd-MM-yyyy")),
            (attempt["idCola"], attempt["usuario"], attempt["idOda"], attempt["calificacion"], attempt["fecha"]));

        // Signed in again, Home lists the attempt under the station.
        Assert.Equal("8/10", w.AttemptsAtHome("ODA 2.3").Single().calif.text);
    }

    [Fact]
    public void AGradeTheServerDidNotTakeStaysQueued()
    {
        using var w = Open();
        AnswerFourOfFive(w);
        w.Press(S("15/Resultado/Terminar"));
        // With the server gone before leaving, the send has to fail and the grade must stay queued
        // in colasOda2_3.
        w.Server.Dispose();
        w.Press(S("15/PopSalir/Proyecto"));
        w.Until(() => Shown(w, "14"));
        // The queued record is comma-separated text.
        string[] record = PlayerPrefs.GetString("colasOda2_3").Split(',');
        Assert.Equal(new[] { "0", "1", "8", "8" }, new[] { record[0], record[3], record[4], record[5] });
        w.Server = null;
    }

    [Fact]
    public void InicioSavesTheStarsAndTheSavedCopyOfTheMenuWorks()
    {
        using var w = Open();
        FindTheSources(w);
        w.Press(S("Interfaz/Botones/Inicio"));
        Assert.Equal("Noda3(Clone)", Menu.name);
        Assert.True(Shown(w, "2"));
        // Inicio in the middle of Reto1 saves the 4 stars earned so far, and the copied menu then
        // opens Reto2 with that score.
        Assert.Equal(4, Saved);
        w.Press(S("2/Retos/Reto2"));
        Assert.True(Shown(w, "6"));
        Assert.Equal(4, Menu.marcador.Estrellas);
    }

    [Fact]
    public void SalirReloadsTheScene()
    {
        using var w = Open();
        Assert.True(w.Press(S("Interfaz/Botones/Salir")));
        w.Frames(1);
        Assert.Equal("Oda2_3", Engine.ActiveScene);
        Assert.True(Shown(w, "1"));
    }

    [Fact]
    public void WrongAnswerShowsTheRoutesExplanationWithoutStars()
    {
        using var w = Open();
        w.Press(S("2/Retos/Reto2"));
        w.Press(S("6/Fondo/Globo"));
        w.Press(S("6/Pops/Instruccion"));
        foreach (string o in new[] { "Olla", "Cerillos", "Leche", "Chocolate" }) Drag(w, "6/Actividad/" + o, "6/Actividad/Tripie");
        w.Press(S("6/Pops/PopCorrecto"));
        w.Wait(4);
        w.Press(S("7/Fondo/GloboMario/A"));
        // A wrong reply shows the route's own explanation and keeps the score at 8, the value
        // after the hot-chocolate step.
        Assert.True(Shown(w, "7/Pops/" + (Menu.ruta == 0 ? "PopRuta1" : "PopRuta2")));
        Assert.Equal(8, Menu.marcador.Estrellas);
        w.Until(() => Heard(1, "Error"));
    }

    [Fact]
    public void ChocolateBeforeTheMilkGoesBackWithAnError()
    {
        using var w = Open();
        w.Press(S("2/Retos/Reto2"));
        w.Press(S("6/Fondo/Globo"));
        w.Press(S("6/Pops/Instruccion"));
        foreach (string o in new[] { "Olla", "Cerillos", "Chocolate" }) Drag(w, "6/Actividad/" + o, "6/Actividad/Tripie");
        Assert.True(Shown(w, "6/Actividad/Chocolate"));
        Assert.False(Shown(w, "6/Pops/PopCorrecto"));
        // The refused Chocolate is back in view, no success pop-up appears and the score stays at
        // 4.
        Assert.Equal(4, Menu.marcador.Estrellas);
        w.Until(() => Heard(1, "Error"));
    }
}
