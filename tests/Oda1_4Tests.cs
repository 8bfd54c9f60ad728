using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class Oda1_4Tests
{
    // Reto 1's answer key (Oda1_4_Reto1.respuestas): the right button of Pregunta1..10.
    static readonly string[] Clave = { "btnA", "btnC", "btnB", "btnB", "btnA", "btnB", "btnC", "btnA", "btnC", "btnC" };

    static World Open()
    {
        var world = new World();
        world.SignIn();
        world.OpenStation("Oda1_4");
        return world;
    }


    /// <summary>
    /// Channel 0 plays the background music and channel 1 the effects.
    /// </summary>
    static AudioSource Channel(World world, int i) { return world.Find("ODA4").GetComponents<AudioSource>()[i]; }

    static void ToMenu(World world)
    {
        world.Press("ODA4/Inicio/btnGoMenu");
    }

    /// <summary>Opens the door's question once its background has shown; the question's number.</summary>
    static int OpenDoor(World world, int door)
    {
        // Exactly one of ten questions becomes active once the door's background has shown, and
        // Single fails on none or two.
        Assert.True(world.Press("ODA4/Reto1/Puerta" + door + "/btnPuerta"));
        world.Wait(2.1f);
        return Enumerable.Range(1, 10).Single(n => world.Find("ODA4/Reto1/Pregunta" + n).activeSelf);
    }

    [Fact]
    public void IntroPlaysThePianoAndEntersTheMenu()
    {
        using var world = Open();
        world.Until(() => Channel(world, 0).played.Count > 0);
        Assert.Equal("Fondo_piano", Channel(world, 0).played.Single());
        ToMenu(world);
        Assert.False(world.Find("ODA4/Inicio").activeSelf);
        Assert.True(world.Find("ODA4/Menu").activeSelf);
    }

    [Fact]
    public void FiveDoorsRightAnswersEachAddAMaskThenReto2()
    {
        using var world = Open();
        ToMenu(world);
        world.Press("ODA4/Menu/btnReto1");
        Assert.True(world.Find("ODA4/Reto1").activeSelf);
        world.Press("ODA4/Reto1/btnEntrar");
        world.Wait(0.6f);
        Assert.True(world.Press("ODA4/Reto1/popIndicacion/btnAceptar"));
        for (int door = 1; door <= 5; door++)
        {
            int n = OpenDoor(world, door);
            // Clave is indexed by the question number minus one.
            world.Press("ODA4/Reto1/Pregunta" + n + "/" + Clave[n - 1]);
            Assert.True(world.Press("ODA4/Reto1/Pregunta" + n + "/popAcierto/Button"));
            // Each right answer adds one mask, which is saved and shown, so after door d the count
            // is d.
            Assert.Equal(door, PlayerPrefs.GetInt("mascarasODA1_ODA4"));
            Assert.Equal(door.ToString(), world.Find("ODA4/Reto1/puntuacion/Text").GetComponent<UnityEngine.UI.Text>().text);
            world.Wait(1.9f);
        }
        Assert.True(world.Press("ODA4/Reto1/popFinReto/btnAceptar"));
        Assert.False(world.Find("ODA4/Reto1").activeSelf);
        Assert.True(world.Find("ODA4/Reto2").activeSelf);
    }

    [Fact]
    public void SecondWrongAnswerShowsOnlyTheLastErrorAndMovesOnWithoutAMask()
    {
        using var world = Open();
        ToMenu(world);
        world.Press("ODA4/Menu/btnReto1");
        world.Press("ODA4/Reto1/btnEntrar");
        world.Wait(0.6f);
        world.Press("ODA4/Reto1/popIndicacion/btnAceptar");
        int n = OpenDoor(world, 1);
        // Picks the first button that differs from the key. Pressing it twice shows popError1,
        // then popError2 in its place.
        string wrong = new[] { "btnA", "btnB", "btnC" }.First(b => b != Clave[n - 1]);
        string q = "ODA4/Reto1/Pregunta" + n;
        world.Press(q + "/" + wrong);
        Assert.True(world.Find(q + "/popError1").activeSelf);
        world.Press(q + "/popError1/Button");
        world.Press(q + "/" + wrong);
        Assert.True(world.Find(q + "/popError2").activeSelf);
        Assert.False(world.Find(q + "/popError1").activeSelf);
        world.Press(q + "/popError2/Button");
        // Closing the second error moves on to the next door without giving a mask.
        Assert.True(world.Find("ODA4/Reto1/Puerta2").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("mascarasODA1_ODA4"));
    }

    [Fact]
    public void ClosingARightAnswerPlaysASoundOfThePackage()
    {
        using var world = Open();
        ToMenu(world);
        world.Press("ODA4/Menu/btnReto1");
        world.Press("ODA4/Reto1/btnEntrar");
        world.Wait(0.6f);
        world.Press("ODA4/Reto1/popIndicacion/btnAceptar");
        int n = OpenDoor(world, 1);
        world.Press("ODA4/Reto1/Pregunta" + n + "/" + Clave[n - 1]);
        world.Press("ODA4/Reto1/Pregunta" + n + "/popAcierto/Button");
        // A right answer ends with five effect sounds, all taken from the station's package as the
        // server lists it.
        world.Until(() => Channel(world, 1).played.Count == 5);
        Assert.Subset(world.Server.Stations.Single(st => st.paquete == "Oda1_4").sonidos.ToHashSet(), Channel(world, 1).played.ToHashSet());
    }

    /// <summary>From the menu, the final evaluation answered (masks reset first), up to its results.</summary>
    static void Evaluate(World world, params string[] answers)
    {
        // Four masks planted beforehand show that entering the final evaluation resets them to 0.
        // This needs a world still at the intro, since ToMenu presses btnGoMenu.
        PlayerPrefs.SetInt("mascarasODA1_ODA4", 4);
        ToMenu(world);
        world.Press("ODA4/Menu/btnRetoFinal");
        Assert.Equal(0, PlayerPrefs.GetInt("mascarasODA1_ODA4"));
        foreach (string answer in answers)
            Assert.True(world.Press("ODA4/RetoFinal/preguntas/" + PreguntaActiva(world) + "/" + answer));
        world.Wait(0.2f);
    }

    [Fact]
    public void FinalEvaluationScoresTheMasksPostsTheResultAndGoesBackToTheMenu()
    {
        using var world = Open();
        // Three "bien" out of five at 2 points each gives "6 / 10".
        Evaluate(world, "bien", "mal1", "bien", "bien", "mal2");
        Assert.Equal("6 / 10", world.Find("ODA4/RetoFinal/resultados/txtCalificacion").GetComponent<UnityEngine.UI.Text>().text);
        world.Press("ODA4/RetoFinal/resultados/btnSalir");
        world.Until(() => world.Find("ODA4/Menu").activeSelf);
        var attempt = Assert.Single(world.Server.Attempts);
        Assert.Equal(new[] { "0", "1", "2", "6", System.DateTime.Now.ToString("dd-MM-yyyy") },
            new[] { attempt["idCola"], attempt["usuario"], attempt["idOda"], attempt["calificacion"], attempt["fecha"] });
        Assert.Equal("", PlayerPrefs.GetString("colasOda1_4"));
        // Going back to the menu keeps a single ODA4 root.
        Assert.Single(Engine.Roots, r => r.name == "ODA4");
        Assert.False(world.Find("ODA4/RetoFinal").activeSelf);
    }

    [Fact]
    public void AResultTheServerDidNotTakeStaysQueued()
    {
        using var world = Open();
        Evaluate(world, "bien", "bien", "bien", "bien", "bien");
        world.Server.Dispose();
        world.Press("ODA4/RetoFinal/resultados/btnSalir");
        world.Until(() => world.Find("ODA4/Menu").activeSelf);
        string[] record = PlayerPrefs.GetString("colasOda1_4").Split(',');
        // A queued record has seven comma-separated fields. Fields 0, 3, 4 and 5 are queue id,
        // user, ODA id and grade, which is 10 for five right.
        Assert.Equal(7, record.Length);
        Assert.Equal(new[] { "0", "1", "2", "10" }, new[] { record[0], record[3], record[4], record[5] });
    }

    static string PreguntaActiva(World world)
    {
        // Exactly one of the five final questions is active at a time.
        return Enumerable.Range(1, 5).Select(i => "pregunta" + i).Single(p => world.Find("ODA4/RetoFinal/preguntas/" + p).activeSelf);
    }
}
