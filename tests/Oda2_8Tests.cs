/*
 * Drives the Oda2_8 station end to end. Open sets world.Root, seeds the saved bone count
 * "oda2_oda8_huesos", opens the scene and taps a challenge from its list. The tests tap answers,
 * drag paving stones and houses, and buy accessories. They check the bones shown and saved, and
 * which challenge is shown next. Version picks the "1" or "2" variant of each screen so paths work
 * for either. The evaluation test grades five answers and checks the attempt posted to
 * world.Server and the emptied "colasOda8" queue.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test class in the "engine" xUnit collection runs one test at a time. These tests share
/// static state such as Engine.ActiveScene and PlayerPrefs.
/// </summary>
[Collection("engine")]
public class Oda2_8Tests
{
    /// <summary>
    /// Prefix of the station's root. Tap, Shown, Text and Talk calls leave it off once Open sets
    /// world.Root, while Drag, Press and Find add it.
    /// </summary>
    const string R = "Oda2_8/";

    /// <summary>Signs in, opens the station from Home (its download, then its scene), enters the
    /// ODA and opens one challenge of its list, with the bones saved so far.</summary>
    static void Open(World world, string reto, int huesos = 0)
    {
        world.Root = R;
        world.SignIn();
        // The bones must be saved before the station opens, so the chosen challenge starts from
        // them.
        PlayerPrefs.SetInt("oda2_oda8_huesos", huesos);
        world.OpenStation("Oda2_8");
        Assert.Equal("Oda2_8", Engine.ActiveScene);
        world.Tap("Index/Canvas/entrar");
        // The challenge list opens behind a popup that must be accepted before any challenge can
        // be tapped.
        world.Tap("Retos/Canvas/pop/aceptar");
        world.Tap("Retos/Canvas/" + reto);
    }

    /// <summary>
    /// Adds R to both ends because world.Drag takes full paths.
    /// </summary>
    static void Drag(World world, string from, string to) { world.Drag(R + from, R + to); }

    /// <summary>The version ("1" or "2") that a screen shows.</summary>
    static string Version(World world, string screen) { return world.Shown(screen + "/1") ? "1" : "2"; }

    [Fact]
    public void Reto1AnswersPavesBuildsTheHouseAndFencesItForFourBonesThenOpensReto2()
    {
        using var world = new World();
        Open(world, "Reto1");
        world.Wait(1.5f);
        world.Talk("Reto1/Canvas/pantalla2/globo", 7.5f);
        string v = Version(world, "Reto1/Canvas/pantalla3"), p3 = "Reto1/Canvas/pantalla3/" + v + "/";
        world.Tap(p3 + "pop/aceptar");
        world.Tap(p3 + "respuestas/bien");
        Assert.True(world.Shown(p3 + "correcto"));
        // The accept tap waits 3 s before the cansado popup is tapped.
        world.Tap(p3 + "correcto/aceptar", 3);
        world.Tap(p3 + "cansado/aceptar");
        // Each of the eight stones goes to the slot with its own index.
        for (int i = 0; i < 8; i++) Drag(world, p3 + "adoquines/" + i, p3 + "posAdoquines/" + i);
        // Each slot holds exactly one child after its drop, which shows each stone was placed into
        // its slot.
        for (int i = 0; i < 8; i++) Assert.Equal(1, world.Find(R + p3 + "posAdoquines/" + i).transform.childCount);
        world.Tap(p3 + "popListo/aceptar");

        string p4 = "Reto1/Canvas/pantalla4/" + v + "/";
        // Variant "1" has one drop target for the house, variant "2" several. House 1 goes to
        // posiciones/1 there.
        Drag(world, p4 + "casas/1", v == "1" ? p4 + "posicion" : p4 + "posiciones/1");
        // Placing house 1 hides house 2.
        Assert.False(world.Shown(p4 + "casas/2"));
        world.Wait(2.5f);
        world.Talk(p4 + "globo", 3.5f);

        string p5 = "Reto1/Canvas/pantalla5/" + v + "/";
        world.Tap(p5 + "pop/aceptar");
        world.Tap(p5 + "respuestas/bien");
        // Bones read 4 on the second question screen once its right answer is tapped.
        Assert.Equal("4", world.Text(p5 + "huesos/#0"));
        world.Tap(p5 + "correcto/aceptar", 3);
        world.Tap(p5 + "cansado/aceptar");
        // The second paving screen has 8 stones in variant "1" and 10 in variant "2".
        for (int i = 0; i < (v == "1" ? 8 : 10); i++) Drag(world, p5 + "adoquines/" + i, p5 + "posAdoquines/" + i);
        world.Tap(p5 + "popListo/aceptar", 1.5f);
        world.Talk("Reto1/Canvas/pantalla7/globo", 5.5f);

        // Reto 1 saves 4 bones and moves straight on to Reto 2.
        Assert.Equal(4, PlayerPrefs.GetInt("oda2_oda8_huesos"));
        Assert.False(world.Shown("Reto1"));
        Assert.True(world.Shown("Reto2/Canvas/pantalla8"));
    }

    [Fact]
    public void Reto1AWrongAnswerOffersARetryAndARightOneAfterItEarnsNoBones()
    {
        using var world = new World();
        Open(world, "Reto1");
        world.Wait(1.5f);
        world.Talk("Reto1/Canvas/pantalla2/globo", 7.5f);
        string v = Version(world, "Reto1/Canvas/pantalla3"), p3 = "Reto1/Canvas/pantalla3/" + v + "/";
        world.Tap(p3 + "pop/aceptar");
        world.Tap(p3 + "respuestas/mal1");
        Assert.True(world.Shown(p3 + "Incorrecto"));
        // si on the Incorrecto panel gives another try at the same question.
        world.Tap(p3 + "Incorrecto/si");
        world.Tap(p3 + "respuestas/bien", 3);

        // A right answer on the retry skips the correct panel, goes straight to cansado and earns
        // no bones.
        Assert.False(world.Shown(p3 + "correcto"));
        Assert.True(world.Shown(p3 + "cansado"));
        Assert.Equal("0", world.Text(p3 + "huesos/#0"));
    }

    static void BedQuestion(World world, string screen)
    {
        string v = Version(world, "Reto2/Canvas/" + screen), p = "Reto2/Canvas/" + screen + "/" + v + "/";
        // Only pantalla9 has its own popup to close first. The caller closes pantalla10's popup
        // before the second question.
        if (screen == "pantalla9") world.Tap(p + "pop/aceptar");
        world.Tap(p + "camas/bien");
        world.Tap(p + "correcto/aceptar");
    }

    [Fact]
    public void Reto2PicksBothBedsForFourMoreBonesThenOpensReto3()
    {
        using var world = new World();
        // Starts from the 4 bones a full Reto 1 saves.
        Open(world, "Reto2", 4);
        world.Tap("Reto2/Canvas/pantalla8/pop/aceptar");
        BedQuestion(world, "pantalla9");
        world.Tap("Reto2/Canvas/pantalla10/pop/aceptar");
        BedQuestion(world, "pantalla11");
        world.Wait(1.5f);
        world.Talk("Reto2/Canvas/pantalla12/globo", 4.5f);
        world.Talk("Reto2/Canvas/pantalla13/globo", 5.5f);
        world.Tap("Reto2/Canvas/pantalla13/pop/aceptar");

        // Both beds right add 4 more, for 8.
        Assert.Equal(8, PlayerPrefs.GetInt("oda2_oda8_huesos"));
        Assert.False(world.Shown("Reto2"));
        Assert.True(world.Shown("Reto3/Canvas/pantalla14"));
    }

    [Fact]
    public void Reto2TimeOutShowsTheRetryAndGivingUpGoesOnWithoutBones()
    {
        using var world = new World();
        Open(world, "Reto2", 4);
        world.Tap("Reto2/Canvas/pantalla8/pop/aceptar");
        string v = Version(world, "Reto2/Canvas/pantalla9"), p = "Reto2/Canvas/pantalla9/" + v + "/";
        // The accept tap waits 172 s. The clock then shows under ten seconds left, and the
        // Incorrecto panel has not yet appeared.
        world.Tap(p + "pop/aceptar", 172);
        Assert.StartsWith("00:0", world.Text(p + "cronometro/#0"));
        Assert.False(world.Shown(p + "Incorrecto"));
        // 9 more seconds, 181 in all, and the time-out shows the Incorrecto panel.
        world.Wait(9);
        Assert.True(world.Shown(p + "Incorrecto"));
        // no gives up the question, moving to pantalla10 with the bones still at 4.
        world.Tap(p + "Incorrecto/no");

        Assert.True(world.Shown("Reto2/Canvas/pantalla10"));
        Assert.Equal("4", world.Text("Reto2/Canvas/pantalla10/huesos/#0"));
    }

    static void WalkQuestions(World world, params string[] pair)
    {
        // pantalla16 reuses the variant read from pantalla15.
        string v = Version(world, "Reto3/Canvas/pantalla15"), p = "Reto3/Canvas/pantalla15/" + v + "/";
        world.Tap(p + "respuestas/bien");
        world.Tap(p + "correcto/aceptar");
        world.Tap("Reto3/Canvas/pantalla15.5/pop/aceptar");
        p = "Reto3/Canvas/pantalla16/" + v + "/";
        // The second question needs two picks, tapped in the given order.
        foreach (string answer in pair) world.Tap(p + "respuestas/" + answer);
    }

    [Fact]
    public void Reto3AnswersTheWalkQuestionsForSixMoreBonesThenOpensReto4()
    {
        using var world = new World();
        Open(world, "Reto3", 8);
        world.Tap("Reto3/Canvas/pantalla14/pop/aceptar");
        WalkQuestions(world, "bien2", "bien");
        string v = Version(world, "Reto3/Canvas/pantalla16");
        world.Tap("Reto3/Canvas/pantalla16/" + v + "/correcto/aceptar", 1.5f);
        world.Talk("Reto3/Canvas/pantalla17/globo", 8.5f);
        world.Tap("Reto3/Canvas/pantalla17/pop/aceptar");

        // The walk questions answered right add 6, taking 8 to 14.
        Assert.Equal(14, PlayerPrefs.GetInt("oda2_oda8_huesos"));
        Assert.False(world.Shown("Reto3"));
        Assert.True(world.Shown("Reto4/Canvas/pantalla18"));
    }

    [Fact]
    public void Reto3AfterAWrongPairTheRetryTakesTheNextTwoRightPicks()
    {
        using var world = new World();
        Open(world, "Reto3", 8);
        world.Tap("Reto3/Canvas/pantalla14/pop/aceptar");
        WalkQuestions(world, "mal1", "bien");
        string p = "Reto3/Canvas/pantalla16/" + Version(world, "Reto3/Canvas/pantalla16") + "/";
        // A wrong first pick brings up Incorrecto, and the right pick tapped after it gets no
        // mark.
        Assert.True(world.Shown(p + "Incorrecto"));
        Assert.False(world.Shown(p + "respuestas/bien/marca"));
        world.Tap(p + "Incorrecto/si");
        world.Tap(p + "respuestas/bien");
        // After si, a right pick is marked, and the second right pick completes the question.
        Assert.True(world.Shown(p + "respuestas/bien/marca"));
        world.Tap(p + "respuestas/bien2");

        Assert.True(world.Shown(p + "correcto"));
    }

    static void ShopQuestion(World world, string answer)
    {
        world.Tap("Reto4/Canvas/pantalla18/pop/aceptar");
        string p = "Reto4/Canvas/pantalla19/" + Version(world, "Reto4/Canvas/pantalla19") + "/";
        world.Tap(p + "respuestas/" + answer);
        // The correct panel only appears for a right answer, so it is closed only then.
        if (answer == "bien") world.Tap(p + "correcto/aceptar");
        world.Tap(p + "pop/aceptar");
    }

    [Fact]
    public void Reto4SpendsTheBonesOnAccessoriesThenOpensTheEvaluation()
    {
        using var world = new World();
        Open(world, "Reto4", 16);
        ShopQuestion(world, "bien");
        // A right shop answer adds 2 to the 16 seeded.
        Assert.Equal("18", world.Text("Reto4/Canvas/pantalla20/huesos/#0"));
        world.Tap("Reto4/Canvas/pantalla20/premios/1");
        // Buying prize 1 asks to confirm the use of 12 bones.
        Assert.Equal("Se usarán 12 de tus huesitos.", world.Text("Reto4/Canvas/pantalla20/compra/Text"));
        world.Tap("Reto4/Canvas/pantalla20/compra/aceptar");
        world.Tap("Reto4/Canvas/pantalla20/continuar/accesorios");
        // A prize already bought no longer takes a press.
        Assert.False(world.Press(R + "Reto4/Canvas/pantalla20/premios/1"));
        world.Tap("Reto4/Canvas/pantalla20/premios/4");
        world.Tap("Reto4/Canvas/pantalla20/compra/aceptar");

        // The next screen shows the bought accessories 1 and 4, and hides 2, which was not bought.
        Assert.True(world.Shown("Reto4/Canvas/pantalla21/accesorios/1"));
        Assert.True(world.Shown("Reto4/Canvas/pantalla21/accesorios/4"));
        Assert.False(world.Shown("Reto4/Canvas/pantalla21/accesorios/2"));
        world.Wait(3.5f);
        world.Talk("Reto4/Canvas/pantalla21/globo", 3.5f);
        world.Tap("Reto4/Canvas/pantalla21/continuar/aceptar");

        Assert.Equal(0, PlayerPrefs.GetInt("oda2_oda8_huesos"));
        Assert.False(world.Shown("Reto4"));
        // The evaluation shows the question set numbered one above the stored random value.
        int set = PlayerPrefs.GetInt("oda2_oda8_random");
        Assert.True(world.Shown("Evaluacion/Canvas/pantalla24/" + (set + 1)));
        // The Oda2_8_Reto1 component on the root holds today's date in dd-MM-yyyy.
        Assert.Equal(DateTime.Today.ToString("dd-MM-yyyy"), world.Find("Oda2_8").GetComponent<Oda2_8_Reto1>().fecha);
    }

    [Fact]
    public void Reto4ThreeWrongAnswersGoOnWithoutBonesAndTooFewBonesBuyNothing()
    {
        using var world = new World();
        // Starts with only 2 bones, too few for prize 3.
        Open(world, "Reto4", 2);
        world.Tap("Reto4/Canvas/pantalla18/pop/aceptar");
        string p = "Reto4/Canvas/pantalla19/" + Version(world, "Reto4/Canvas/pantalla19") + "/";
        // Two wrong answers, each followed by a retry, make the right answer the third try.
        for (int i = 0; i < 2; i++)
        {
            world.Tap(p + "respuestas/mal1");
            world.Tap(p + "Incorrecto/si");
        }
        world.Tap(p + "respuestas/bien");
        // A right third try shows no correct panel and adds no bones.
        Assert.False(world.Shown(p + "correcto"));
        world.Tap(p + "pop/aceptar");
        Assert.Equal("2", world.Text("Reto4/Canvas/pantalla20/huesos/#0"));
        world.Tap("Reto4/Canvas/pantalla20/premios/3");

        // Too few bones show the incorrecto panel instead of the purchase dialog.
        Assert.True(world.Shown("Reto4/Canvas/pantalla20/incorrecto"));
        Assert.False(world.Shown("Reto4/Canvas/pantalla20/compra"));
    }

    [Fact]
    public void EvaluacionGradesFiveAnswersQueuesAndPostsTheGradeThenGoesBackToTheList()
    {
        using var world = new World();
        Open(world, "Reto5");
        // The question set shown is one above the stored random value.
        string set = (PlayerPrefs.GetInt("oda2_oda8_random") + 1).ToString(), p = "Evaluacion/Canvas/pantalla24/";
        for (int q = 0; q < 5; q++)
        {
            // Questions 0 to 2 are answered right and 3 and 4 wrong, so the grade is 3 × 2 = 6 out
            // of 10.
            world.Tap(p + set + "/" + q + "/respuestas/" + (q < 3 ? "bien" : "mal1"));
            world.Tap(p + (q < 4 ? "siguiente" : "terminar"));
        }
        Assert.Equal("6/10", world.Text("Evaluacion/Canvas/resultados/calificacion"));
        // The last answer's row reads "Incorrecto".
        Assert.Equal("Incorrecto", world.Text("Evaluacion/Canvas/resultados/popTerminar/respuestas/4"));
        world.Tap("Evaluacion/Canvas/resultados/Inicio");
        // Waits until the grade reaches the server, then lets three more frames pass before the
        // queue and the scene are checked.
        world.Until(() => world.Server.Attempts.Count > 0);
        world.Frames(3);

        var attempt = Assert.Single(world.Server.Attempts);
        Assert.Equal("6", attempt["calificacion"]);
        // The attempt carries ODA id "13", queue id "0", the signed-in user's IdUsuario and
        // today's date.
        Assert.Equal("13", attempt["idOda"]);
        Assert.Equal("0", attempt["idCola"]);
        Assert.Equal(PlayerPrefs.GetInt("IdUsuario").ToString(), attempt["usuario"]);
        Assert.Equal(DateTime.Today.ToString("dd-MM-yyyy"), attempt["fecha"]);
        // The queue is emptied after the server has taken the attempt.
        Assert.Equal("", PlayerPrefs.GetString("colasOda8"));
        // The challenge list comes back under the "Oda2_8(Clone)" root.
        Assert.True(world.Find("Oda2_8(Clone)/Retos").activeInHierarchy);
    }
}
