using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class Oda2_8Tests
{
    const string R = "Oda2_8/";

    /// <summary>Signs in, opens the station from Home (its download, then its scene), enters the
    /// ODA and opens one challenge of its list, with the bones saved so far.</summary>
    static void Open(World world, string reto, int huesos = 0)
    {
        world.SignIn();
        PlayerPrefs.SetInt("oda2_oda8_huesos", huesos);
        world.OpenStation("Oda2_8");
        Assert.Equal("Oda2_8", Engine.ActiveScene);
        Tap(world, "Index/Canvas/entrar");
        Tap(world, "Retos/Canvas/pop/aceptar");
        Tap(world, "Retos/Canvas/" + reto);
    }

    static void Tap(World world, string path, float seconds = 0)
    {
        Assert.True(world.Press(R + path), path);
        if (seconds > 0) world.Wait(seconds);
    }

    /// <summary>Taps a speech bubble twice (types, then shows the whole text) and waits for what follows.</summary>
    static void Talk(World world, string bubble, float seconds)
    {
        Tap(world, bubble, 0.5f);
        Tap(world, bubble, seconds);
    }

    static void Drag(World world, string from, string to) { world.Drag(R + from, R + to); }

    static bool Shown(World world, string path) { return world.Find(R + path).activeInHierarchy; }

    static string Text(World world, string path) { return world.Find(R + path).GetComponent<Text>().text; }

    /// <summary>The version ("1" or "2") that a screen shows.</summary>
    static string Version(World world, string screen) { return Shown(world, screen + "/1") ? "1" : "2"; }

    [Fact]
    public void Reto1AnswersPavesBuildsTheHouseAndFencesItForFourBonesThenOpensReto2()
    {
        using var world = new World();
        Open(world, "Reto1");
        world.Wait(1.5f);
        Talk(world, "Reto1/Canvas/pantalla2/globo", 7.5f);
        string v = Version(world, "Reto1/Canvas/pantalla3"), p3 = "Reto1/Canvas/pantalla3/" + v + "/";
        Tap(world, p3 + "pop/aceptar");
        Tap(world, p3 + "respuestas/bien");
        Assert.True(Shown(world, p3 + "correcto"));
        Tap(world, p3 + "correcto/aceptar", 3);
        Tap(world, p3 + "cansado/aceptar");
        for (int i = 0; i < 8; i++) Drag(world, p3 + "adoquines/" + i, p3 + "posAdoquines/" + i);
        for (int i = 0; i < 8; i++) Assert.Equal(1, world.Find(R + p3 + "posAdoquines/" + i).transform.childCount);
        Tap(world, p3 + "popListo/aceptar");

        string p4 = "Reto1/Canvas/pantalla4/" + v + "/";
        Drag(world, p4 + "casas/1", v == "1" ? p4 + "posicion" : p4 + "posiciones/1");
        Assert.False(Shown(world, p4 + "casas/2"));
        world.Wait(2.5f);
        Talk(world, p4 + "globo", 3.5f);

        string p5 = "Reto1/Canvas/pantalla5/" + v + "/";
        Tap(world, p5 + "pop/aceptar");
        Tap(world, p5 + "respuestas/bien");
        Assert.Equal("4", Text(world, p5 + "huesos/#0"));
        Tap(world, p5 + "correcto/aceptar", 3);
        Tap(world, p5 + "cansado/aceptar");
        for (int i = 0; i < (v == "1" ? 8 : 10); i++) Drag(world, p5 + "adoquines/" + i, p5 + "posAdoquines/" + i);
        Tap(world, p5 + "popListo/aceptar", 1.5f);
        Talk(world, "Reto1/Canvas/pantalla7/globo", 5.5f);

        Assert.Equal(4, PlayerPrefs.GetInt("oda2_oda8_huesos"));
        Assert.False(Shown(world, "Reto1"));
        Assert.True(Shown(world, "Reto2/Canvas/pantalla8"));
    }

    [Fact]
    public void Reto1AWrongAnswerOffersARetryAndARightOneAfterItEarnsNoBones()
    {
        using var world = new World();
        Open(world, "Reto1");
        world.Wait(1.5f);
        Talk(world, "Reto1/Canvas/pantalla2/globo", 7.5f);
        string v = Version(world, "Reto1/Canvas/pantalla3"), p3 = "Reto1/Canvas/pantalla3/" + v + "/";
        Tap(world, p3 + "pop/aceptar");
        Tap(world, p3 + "respuestas/mal1");
        Assert.True(Shown(world, p3 + "Incorrecto"));
        Tap(world, p3 + "Incorrecto/si");
        Tap(world, p3 + "respuestas/bien", 3);

        Assert.False(Shown(world, p3 + "correcto"));
        Assert.True(Shown(world, p3 + "cansado"));
        Assert.Equal("0", Text(world, p3 + "huesos/#0"));
    }

    static void BedQuestion(World world, string screen)
    {
        string v = Version(world, "Reto2/Canvas/" + screen), p = "Reto2/Canvas/" + screen + "/" + v + "/";
        if (screen == "pantalla9") Tap(world, p + "pop/aceptar");
        Tap(world, p + "camas/bien");
        Tap(world, p + "correcto/aceptar");
    }

    [Fact]
    public void Reto2PicksBothBedsForFourMoreBonesThenOpensReto3()
    {
        using var world = new World();
        Open(world, "Reto2", 4);
        Tap(world, "Reto2/Canvas/pantalla8/pop/aceptar");
        BedQuestion(world, "pantalla9");
        Tap(world, "Reto2/Canvas/pantalla10/pop/aceptar");
        BedQuestion(world, "pantalla11");
        world.Wait(1.5f);
        Talk(world, "Reto2/Canvas/pantalla12/globo", 4.5f);
        Talk(world, "Reto2/Canvas/pantalla13/globo", 5.5f);
        Tap(world, "Reto2/Canvas/pantalla13/pop/aceptar");

        Assert.Equal(8, PlayerPrefs.GetInt("oda2_oda8_huesos"));
        Assert.False(Shown(world, "Reto2"));
        Assert.True(Shown(world, "Reto3/Canvas/pantalla14"));
    }

    [Fact]
    public void Reto2TimeOutShowsTheRetryAndGivingUpGoesOnWithoutBones()
    {
        using var world = new World();
        Open(world, "Reto2", 4);
        Tap(world, "Reto2/Canvas/pantalla8/pop/aceptar");
        string v = Version(world, "Reto2/Canvas/pantalla9"), p = "Reto2/Canvas/pantalla9/" + v + "/";
        Tap(world, p + "pop/aceptar", 172);
        Assert.StartsWith("00:0", Text(world, p + "cronometro/#0"));
        Assert.False(Shown(world, p + "Incorrecto"));
        world.Wait(9);
        Assert.True(Shown(world, p + "Incorrecto"));
        Tap(world, p + "Incorrecto/no");

        Assert.True(Shown(world, "Reto2/Canvas/pantalla10"));
        Assert.Equal("4", Text(world, "Reto2/Canvas/pantalla10/huesos/#0"));
    }

    static void WalkQuestions(World world, params string[] pair)
    {
        string v = Version(world, "Reto3/Canvas/pantalla15"), p = "Reto3/Canvas/pantalla15/" + v + "/";
        Tap(world, p + "respuestas/bien");
        Tap(world, p + "correcto/aceptar");
        Tap(world, "Reto3/Canvas/pantalla15.5/pop/aceptar");
        p = "Reto3/Canvas/pantalla16/" + v + "/";
        foreach (string answer in pair) Tap(world, p + "respuestas/" + answer);
    }

    [Fact]
    public void Reto3AnswersTheWalkQuestionsForSixMoreBonesThenOpensReto4()
    {
        using var world = new World();
        Open(world, "Reto3", 8);
        Tap(world, "Reto3/Canvas/pantalla14/pop/aceptar");
        WalkQuestions(world, "bien2", "bien");
        string v = Version(world, "Reto3/Canvas/pantalla16");
        Tap(world, "Reto3/Canvas/pantalla16/" + v + "/correcto/aceptar", 1.5f);
        Talk(world, "Reto3/Canvas/pantalla17/globo", 8.5f);
        Tap(world, "Reto3/Canvas/pantalla17/pop/aceptar");

        Assert.Equal(14, PlayerPrefs.GetInt("oda2_oda8_huesos"));
        Assert.False(Shown(world, "Reto3"));
        Assert.True(Shown(world, "Reto4/Canvas/pantalla18"));
    }

    [Fact]
    public void Reto3AfterAWrongPairTheRetryTakesTheNextTwoRightPicks()
    {
        using var world = new World();
        Open(world, "Reto3", 8);
        Tap(world, "Reto3/Canvas/pantalla14/pop/aceptar");
        WalkQuestions(world, "mal1", "bien");
        string p = "Reto3/Canvas/pantalla16/" + Version(world, "Reto3/Canvas/pantalla16") + "/";
        Assert.True(Shown(world, p + "Incorrecto"));
        Assert.False(Shown(world, p + "respuestas/bien/marca"));
        Tap(world, p + "Incorrecto/si");
        Tap(world, p + "respuestas/bien");
        Assert.True(Shown(world, p + "respuestas/bien/marca"));
        Tap(world, p + "respuestas/bien2");

        Assert.True(Shown(world, p + "correcto"));
    }

    static void ShopQuestion(World world, string answer)
    {
        Tap(world, "Reto4/Canvas/pantalla18/pop/aceptar");
        string p = "Reto4/Canvas/pantalla19/" + Version(world, "Reto4/Canvas/pantalla19") + "/";
        Tap(world, p + "respuestas/" + answer);
        if (answer == "bien") Tap(world, p + "correcto/aceptar");
        Tap(world, p + "pop/aceptar");
    }

    [Fact]
    public void Reto4SpendsTheBonesOnAccessoriesThenOpensTheEvaluation()
    {
        using var world = new World();
        Open(world, "Reto4", 16);
        ShopQuestion(world, "bien");
        Assert.Equal("18", Text(world, "Reto4/Canvas/pantalla20/huesos/#0"));
        Tap(world, "Reto4/Canvas/pantalla20/premios/1");
        Assert.Equal("Se usarán 12 de tus huesitos.", Text(world, "Reto4/Canvas/pantalla20/compra/Text"));
        Tap(world, "Reto4/Canvas/pantalla20/compra/aceptar");
        Tap(world, "Reto4/Canvas/pantalla20/continuar/accesorios");
        Assert.False(world.Press(R + "Reto4/Canvas/pantalla20/premios/1"));
        Tap(world, "Reto4/Canvas/pantalla20/premios/4");
        Tap(world, "Reto4/Canvas/pantalla20/compra/aceptar");

        Assert.True(Shown(world, "Reto4/Canvas/pantalla21/accesorios/1"));
        Assert.True(Shown(world, "Reto4/Canvas/pantalla21/accesorios/4"));
        Assert.False(Shown(world, "Reto4/Canvas/pantalla21/accesorios/2"));
        world.Wait(3.5f);
        Talk(world, "Reto4/Canvas/pantalla21/globo", 3.5f);
        Tap(world, "Reto4/Canvas/pantalla21/continuar/aceptar");

        Assert.Equal(0, PlayerPrefs.GetInt("oda2_oda8_huesos"));
        Assert.False(Shown(world, "Reto4"));
        int set = PlayerPrefs.GetInt("oda2_oda8_random");
        Assert.True(Shown(world, "Evaluacion/Canvas/pantalla24/" + (set + 1)));
        Assert.Equal(DateTime.Today.ToString("dd-MM-yyyy"), world.Find("Oda2_8").GetComponent<Oda2_8_Reto1>().fecha);
    }

    [Fact]
    public void Reto4ThreeWrongAnswersGoOnWithoutBonesAndTooFewBonesBuyNothing()
    {
        using var world = new World();
        Open(world, "Reto4", 2);
        Tap(world, "Reto4/Canvas/pantalla18/pop/aceptar");
        string p = "Reto4/Canvas/pantalla19/" + Version(world, "Reto4/Canvas/pantalla19") + "/";
        for (int i = 0; i < 2; i++)
        {
            Tap(world, p + "respuestas/mal1");
            Tap(world, p + "Incorrecto/si");
        }
        Tap(world, p + "respuestas/bien");
        Assert.False(Shown(world, p + "correcto"));
        Tap(world, p + "pop/aceptar");
        Assert.Equal("2", Text(world, "Reto4/Canvas/pantalla20/huesos/#0"));
        Tap(world, "Reto4/Canvas/pantalla20/premios/3");

        Assert.True(Shown(world, "Reto4/Canvas/pantalla20/incorrecto"));
        Assert.False(Shown(world, "Reto4/Canvas/pantalla20/compra"));
    }

    [Fact]
    public void EvaluacionGradesFiveAnswersQueuesAndPostsTheGradeThenGoesBackToTheList()
    {
        using var world = new World();
        Open(world, "Reto5");
        string set = (PlayerPrefs.GetInt("oda2_oda8_random") + 1).ToString(), p = "Evaluacion/Canvas/pantalla24/";
        for (int q = 0; q < 5; q++)
        {
            Tap(world, p + set + "/" + q + "/respuestas/" + (q < 3 ? "bien" : "mal1"));
            Tap(world, p + (q < 4 ? "siguiente" : "terminar"));
        }
        Assert.Equal("6/10", Text(world, "Evaluacion/Canvas/resultados/calificacion"));
        Assert.Equal("Incorrecto", Text(world, "Evaluacion/Canvas/resultados/popTerminar/respuestas/4"));
        Tap(world, "Evaluacion/Canvas/resultados/Inicio");
        world.Until(() => world.Server.Attempts.Count > 0);
        world.Frames(3);

        var attempt = Assert.Single(world.Server.Attempts);
        Assert.Equal("6", attempt["calificacion"]);
        Assert.Equal("13", attempt["idOda"]);
        Assert.Equal("0", attempt["idCola"]);
        Assert.Equal(PlayerPrefs.GetInt("IdUsuario").ToString(), attempt["usuario"]);
        Assert.Equal(DateTime.Today.ToString("dd-MM-yyyy"), attempt["fecha"]);
        Assert.Equal("", PlayerPrefs.GetString("colasOda8"));
        Assert.True(world.Find("Oda2_8(Clone)/Retos").activeInHierarchy);
    }
}
