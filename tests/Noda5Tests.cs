/*
 * Plays ODA 2-5 end to end through the World harness. Each test signs in, opens the "Oda2_5"
 * station and acts on the live Noda5RMenu's canvas by path: pressing, dragging, typing and waiting
 * out timed steps. Paths are rebuilt from the menu's current name on every use, so they still
 * resolve after the menu is replaced by a copy named "Noda5(Clone)". Stars are read both from the
 * menu's marcador and from the PlayerPrefs key "od2_od5_estrellas". Several tests seed that key
 * after Open to check how the score carries into a challenge. Answers that depend on the route are
 * chosen from Menu.ruta at run time.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>ODA 2-5 (Noda5*), played through its scene "Oda2_5".</summary>
public class Noda5Tests
{
    /// <summary>
    /// Looked up again on every access rather than cached, because several tests expect the menu
    /// object to be swapped for a copy, and a stored reference would point at the old one.
    /// </summary>
    static Noda5RMenu Menu { get { return Object.FindObjectOfType<Noda5RMenu>(); } }
    /// <summary>
    /// For example, with the menu named Noda5(Clone), S("2/Retos/Reto1") gives
    /// "Noda5(Clone)/Canvas/2/Retos/Reto1".
    /// </summary>
    static string S(string path) { return Menu.name + "/Canvas/" + path; }
    /// <summary>
    /// Uses activeInHierarchy, so a panel under an inactive parent counts as hidden. Tests that
    /// need only the object's own flag check activeSelf instead.
    /// </summary>
    static bool Shown(World w, string path) { return w.Find(S(path)).activeInHierarchy; }
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so an unset score reads as zero stars.
    /// </summary>
    static int Saved { get { return PlayerPrefs.GetInt("od2_od5_estrellas"); } }
    static string Text(World w, string path) { return w.Find(S(path)).GetComponent<Text>().text; }

    /// <summary>Signs in, opens the station from Home and passes the ODA's cover: the challenge menu.</summary>
    static World Open()
    {
        var world = new World();
        world.SignIn();
        world.OpenStation("Oda2_5");
        // Waits for the scene to create the menu; until then Menu is null and S would throw on
        // Menu.name.
        world.Until(() => Menu != null);
        world.Press(S("1/Entrar"));
        return world;
    }

    static void Drag(World w, string from, string to) { w.Drag(S(from), S(to)); }


    /// <summary>
    /// The index is the position among the menu's AudioSource components. The tests listen for the
    /// ambience clip on 0 and for effects such as "Error" and "Alimentar" on 1.
    /// </summary>
    static bool Heard(int source, string clip) { return Menu.GetComponents<AudioSource>()[source].played.Contains(clip); }

    /// <summary>
    /// Walks Reto 1 from the menu to its end. First come the two dialogue balloons on panel 3, then
    /// the five kingdom choices on panel 4, then the jungle choice on panel 5, then panel 6's pop,
    /// and finally the animal search on panel 7. Each wait lets the preceding timed step finish
    /// before the next press.
    /// </summary>
    static void PlayReto1(World w)
    {
        w.Press(S("2/Retos/Reto1"));
        w.Press(S("3/GloboNino"));
        w.Wait(5.2f);
        w.Press(S("3/GloboAbuelo"));
        w.Wait(5.2f);
        w.Press(S("4/GloboAbuelo"));
        foreach (string o in new[] { "Ardilla", "Queso", "Flores", "Hongo", "Amebas" }) { w.Press(S("4/Actividad/" + o)); w.Wait(1.6f); }
        w.Press(S("4/GloboAbuelo"));
        w.Wait(2.6f);
        w.Press(S("4/GloboNino"));
        w.Wait(4.1f);
        w.Press(S("5/Actividad/Selva"));
        w.Press(S("5/Pops/PopFinal/Ok"));
        w.Wait(2.1f);
        w.Press(S("6/Pops/PopFinal/Ok"));
        w.Frames(2);
        // A ruta of 0 picks the Ruta1 children and any other value picks Ruta2, each with its own
        // four animals.
        string ruta = Menu.ruta == 0 ? "7/Ruta1/" : "7/Ruta2/";
        foreach (string a in Menu.ruta == 0 ? new[] { "Guacamaya", "Lobo", "Jaguar", "Coyote" } : new[] { "Lobo", "Coyote", "Oso", "Aguila" })
        {
            w.Press(S(ruta + a));
            // Every animal found raises PopRetro, which has to be dismissed before the next animal
            // can be pressed.
            w.Press(S("7/Pops/PopRetro/Ok"));
        }
        w.Press(S("7/Pops/PopFinal/Ok"));
    }

    [Fact]
    public void TheStationOpensTheCoverWhichLeadsToTheChallengeMenu()
    {
        // Does not use Open, because it must check the cover before Entrar is pressed.
        using var w = new World();
        w.SignIn();
        w.OpenStation("Oda2_5");
        w.Until(() => Menu != null);
        Assert.Equal("Oda2_5", Engine.ActiveScene);
        Assert.True(Shown(w, "1"));
        Assert.False(w.Find(S("Interfaz")).activeSelf);
        w.Until(() => Heard(0, "Sound_selva"));
        // Seeds 12 stars just before Entrar, so the later check of 0 shows that leaving the cover
        // resets the saved score.
        PlayerPrefs.SetInt("od2_od5_estrellas", 12);

        w.Press(S("1/Entrar"));
        Assert.False(Shown(w, "1"));
        Assert.True(Shown(w, "2"));
        Assert.Equal(0, Saved);
        // On the challenge menu, Salir is enabled and Inicio is not.
        Assert.True(w.Find(S("Interfaz/Botones/Salir")).GetComponent<Button>().enabled);
        Assert.False(w.Find(S("Interfaz/Botones/Inicio")).GetComponent<Button>().enabled);
        w.Press(S("2/Pops/pop/Cerrar"));
        Assert.False(Shown(w, "2/Pops"));
    }

    [Fact]
    public void Reto1TalksQuizzesTheKingdomsAndFindsTheAnimalsThenSavesItsStars()
    {
        using var w = Open();
        PlayReto1(w);
        Assert.True(Shown(w, "8"));
        // A complete Reto 1 starting from zero stars ends with 20, both on the marcador and in
        // PlayerPrefs.
        Assert.Equal(20, Menu.marcador.Estrellas);
        Assert.Equal(20, Saved);
    }

    [Fact]
    public void Reto2FromTheMenuAddsToTheSavedStars()
    {
        using var w = Open();
        // Seeded after Open has already zeroed the key. The next check shows that entering Reto 2
        // loads the saved 18 into the marcador.
        PlayerPrefs.SetInt("od2_od5_estrellas", 18);
        w.Press(S("2/Retos/Reto2"));
        Assert.Equal(18, Menu.marcador.Estrellas);
        w.Press(S("8/Pops/PopUp1/Ok"));
        // Waits until Mexico's animator has reached the "Temblor" state before the second pop is
        // dismissed.
        w.Wait(13.2f);
        Assert.Equal("Temblor", w.Find(S("8/Mexico")).GetComponent<Animator>().state);
        w.Press(S("8/Pops/PopUp2/Ok"));
        // Only the active children are dragged, since some animals under AnimalesMovidos stay
        // inactive.
        foreach (Transform a in w.Find(S("8/AnimalesMovidos")).transform)
            if (a.gameObject.activeSelf) Drag(w, "8/AnimalesMovidos/" + a.name, "8/Mexico");
        w.Press(S("8/Pops/PopFinal/Ok"));
        // Putting every animal back on Mexico takes the score from 18 to 28.
        Assert.Equal(28, Menu.marcador.Estrellas);

        // The target folder uses ruta directly; with ruta 1 the Selva card goes to
        // "9/Actividad/Ruta1/Selva". Panel 7, by contrast, names its folders Ruta1 and Ruta2.
        foreach (string o in new[] { "Selva", "Desierto" }) Drag(w, "9/Actividad/Opciones/" + o, "9/Actividad/Ruta" + Menu.ruta + "/" + o);
        w.Press(S("9/Pops/PopFinal/Ok"));
        w.Press(S("10/Pops/PopUp1/Ok"));
        foreach (string o in new[] { "Semillas", "Maletín veterinario", "Bolsa", "Extintor" }) Drag(w, "10/Objetos/" + o, "10/Mochila");
        w.Press(S("10/Aceptar"));
        w.Press(S("10/Pops/PopFinal/Ok"));
        Assert.True(Shown(w, "11"));
        // Panels 9 and 10 add the last 12 stars, for a total of 40.
        Assert.Equal(40, Saved);
    }

    [Fact]
    public void Reto3UnlocksTheFoodChainsOneByOneAndKeepsEveryStar()
    {
        using var w = Open();
        w.Press(S("2/Retos/Reto3"));
        // Press returns false here because mission 2 is refused until mission 1 is done.
        Assert.False(w.Press(S("11/Misiones/2")));
        // Each tuple holds a panel followed by the chain's three members from bottom to top. The
        // middle member is dragged onto the bottom one, then the top member onto the middle.
        var cadenas = new[] { ("12", "Conejo", "Serpiente", "Aguila"), ("13", "Camaron", "PezEspada", "Ballena"),
            ("14", "Insecto", "Raton", "Zorro"), ("15", "Oveja", "Zorro", "Leon") };
        int mision = 1;
        foreach (var (n, a, b, c) in cadenas)
        {
            // The post-increment presses missions 1 to 4 in order, and each is accepted only once
            // the chain before it is complete.
            Assert.True(w.Press(S("11/Misiones/" + mision++)));
            Drag(w, n + "/Actividad/" + b, n + "/Actividad/" + a);
            Drag(w, n + "/Actividad/" + c, n + "/Actividad/" + b);
        }
        // The four chains together, starting from the zeroed score, give 16 stars.
        Assert.Equal(16, Menu.marcador.Estrellas);
        w.Press(S("15/Pops/PopFinal/Ok"));
        Assert.True(Shown(w, "16"));
        Assert.Equal(16, Saved);
    }

    [Fact]
    public void Reto4BuysAnAnimalItsFoodAndAHelperNamesTheShelterAndFeedsIt()
    {
        using var w = Open();
        PlayerPrefs.SetInt("od2_od5_estrellas", 30);
        w.Press(S("2/Retos/Reto4"));
        w.Press(S("16/Actividad/Animales/Aguila"));
        // Choosing the Jaguar's food for the Aguila raises PopComida. The right food is chosen
        // after the pop is dismissed.
        w.Press(S("16/Actividad/Comida/Jaguar"));
        Assert.True(Shown(w, "16/Pops/PopComida"));
        w.Press(S("16/Pops/PopComida/Ok"));
        w.Press(S("16/Actividad/Comida/Aguila"));
        w.Press(S("16/Actividad/Personas/Veterinario"));
        // Buying the eagle, its food and the vet takes the seeded 30 stars down to 10.
        Assert.Equal(10, Menu.marcador.Estrellas);

        w.Type(S("17/Actividad/Input"), "Refugio");
        w.Press(S("17/Actividad/Aceptar"));
        // The sign shows "Bienvenido a " followed by the typed name.
        Assert.Equal("Bienvenido a Refugio", Text(w, "18/Actividad/Letrero/Texto"));
        Assert.True(Shown(w, "18/Actividad/Animales/Aguila"));
        w.Press(S("18/Pops/PopUp1/Ok"));
        // The eagle is fed five times before the final pop.
        for (int i = 0; i < 5; i++) Drag(w, "18/Actividad/Comida/Aguila", "18/Actividad/Animales/Aguila");
        w.Press(S("18/Pops/PopFinal/Ok"));
        Assert.True(Shown(w, "19"));
        w.Until(() => Heard(1, "Alimentar"));
    }

    [Fact]
    public void TooFewStarsForTheFoodSendsThePlayerBackToTheMenu()
    {
        using var w = Open();
        PlayerPrefs.SetInt("od2_od5_estrellas", 12);
        w.Press(S("2/Retos/Reto4"));
        w.Press(S("16/Actividad/Animales/Jaguar"));
        w.Press(S("16/Actividad/Comida/Jaguar"));
        // With 12 stars the Jaguar and its food cannot both be bought. PopComida2's Ok returns to
        // the menu copy rather than to Reto 4.
        Assert.True(Shown(w, "16/Pops/PopComida2"));
        w.Press(S("16/Pops/PopComida2/Ok"));
        Assert.True(Shown(w, "2"));
        Assert.Equal("Noda5(Clone)", Menu.name);
    }

    [Fact]
    public void FeedingEndsWhenTheTimeRunsOut()
    {
        using var w = Open();
        PlayerPrefs.SetInt("od2_od5_estrellas", 30);
        w.Press(S("2/Retos/Reto4"));
        foreach (string b in new[] { "Animales/Jaguar", "Comida/Jaguar", "Personas/Biologa" }) w.Press(S("16/Actividad/" + b));
        // Aceptar is pressed without typing a shelter name.
        w.Press(S("17/Actividad/Aceptar"));
        w.Press(S("18/Pops/PopUp1/Ok"));
        Drag(w, "18/Actividad/Comida/Jaguar", "18/Actividad/Animales/Jaguar");
        // After a single feed, the final pop is still hidden at 9.5 s and shown by 10.1 s, with
        // the timer reading "0".
        w.Wait(9.5f);
        Assert.False(Shown(w, "18/Pops/PopFinal"));
        w.Wait(0.6f);
        Assert.True(Shown(w, "18/Pops/PopFinal"));
        Assert.Equal("0", Text(w, "18/Actividad/Timer"));
    }

    static void AnswerFourOfFive(World w)
    {
        w.Press(S("2/Retos/RetoFinal"));
        // Each route has its own question page and answer key.
        string page = (Menu.ruta == 0 ? "19/Pops1" : "19/Pops2") + "/Preguntas/";
        string[] key = Menu.ruta == 0 ? new[] { "B", "B", "A", "A", "C" } : new[] { "B", "B", "C", "C", "C" };
        for (int q = 0; q < 4; q++) w.Press(S(page + (q + 1) + "/" + key[q]));
        // Answer A to question 5 is wrong on both keys, whose fifth answer is C.
        w.Press(S(page + "5/A"));
        w.Press(S(page + "Terminar"));
    }

    [Fact]
    public void RetoFinalGradesTheAnswersPostsTheGradeAndReturnsToTheMenu()
    {
        using var w = Open();
        AnswerFourOfFive(w);
        // Four right answers out of five show as "8/10".
        Assert.Equal("8/10", Text(w, "19/Resultado/Calificacion"));
        Assert.Equal("Incorrecto", Text(w, "19/Resultado/1/5"));

        w.Press(S("19/Resultado/Terminar"));
        // Inicio on the exit pop resets indexOda2_5 and posts the grade. Once the server takes the
        // grade, the queue string colasOda2_5 is left empty.
        w.Press(S("19/PopSalir/Inicio"));
        Assert.Equal(0, PlayerPrefs.GetInt("indexOda2_5"));
        w.Until(() => Menu.name == "Noda5(Clone)");
        Assert.True(Shown(w, "2"));
        Assert.Equal("", PlayerPrefs.GetString("colasOda2_5"));
        var attempt = Assert.Single(w.Server.Attempts);
        // The posted fields are the queue id 0, user 1, ODA id 10, the grade's numerator 8, and
        // today's date formatted dd-MM-yyyy.
        Assert.Equal(("0", "1", "10", "8", DateTime.Now.ToString("dd-MM-yyyy")),
            (attempt["idCola"], attempt["usuario"], attempt["idOda"], attempt["calificacion"], attempt["fecha"]));

        // Signed in again, Home lists the attempt under the station.
        Assert.Equal("8/10", w.AttemptsAtHome("ODA 2.5").Single().calif.text);
    }

    [Fact]
    public void AGradeTheServerDidNotTakeStaysQueuedAndProyectoPagesToTheMenu()
    {
        using var w = Open();
        AnswerFourOfFive(w);
        w.Press(S("19/Resultado/Terminar"));
        // The server is disposed before Proyecto, so the post cannot succeed and the grade stays
        // in colasOda2_5.
        w.Server.Dispose();
        w.Press(S("19/PopSalir/Proyecto"));
        w.Until(() => Shown(w, "20"));
        string[] record = PlayerPrefs.GetString("colasOda2_5").Split(',');
        // The record is comma separated. Its fields 0, 3, 4 and 5 carry the same queue id, user,
        // ODA id and grade that a successful post sends.
        Assert.Equal(new[] { "0", "1", "10", "8" }, new[] { record[0], record[3], record[4], record[5] });
        w.Server = null;

        w.Press(S("20/Portada"));
        // On panel 20, Terminar stays hidden until the last page, and Siguiente hides once page 2
        // is reached.
        Assert.False(w.Find(S("20/Pops/Terminar")).activeSelf);
        w.Press(S("20/Pops/Siguiente"));
        Assert.True(Shown(w, "20/Pops/2"));
        Assert.False(w.Find(S("20/Pops/Siguiente")).activeSelf);
        w.Press(S("20/Pops/Terminar"));
        Assert.True(Shown(w, "2"));
        Assert.Equal("Noda5(Clone)", Menu.name);
    }

    [Fact]
    public void InicioGoesBackToTheSavedCopyOfTheMenuWhichWorks()
    {
        using var w = Open();
        PlayReto1(w);
        // Inicio after Reto 1 brings back the menu copy with the 20 stars kept, and its Reto 3
        // button still opens panel 11.
        w.Press(S("Interfaz/Botones/Inicio"));
        Assert.Equal("Noda5(Clone)", Menu.name);
        Assert.True(Shown(w, "2"));
        w.Press(S("2/Retos/Reto3"));
        Assert.True(Shown(w, "11"));
        Assert.Equal(20, Menu.marcador.Estrellas);
    }

    [Fact]
    public void SalirReloadsTheScene()
    {
        using var w = Open();
        // Press returning true shows that Salir is enabled on the menu. One frame later the scene
        // has reloaded and shows the cover again.
        Assert.True(w.Press(S("Interfaz/Botones/Salir")));
        w.Frames(1);
        Assert.Equal("Oda2_5", Engine.ActiveScene);
        Assert.True(Shown(w, "1"));
    }

    [Fact]
    public void AWrongKingdomShowsThePopWithoutAStar()
    {
        using var w = Open();
        w.Press(S("2/Retos/Reto1"));
        w.Press(S("3/GloboNino"));
        w.Wait(5.2f);
        w.Press(S("3/GloboAbuelo"));
        w.Wait(5.2f);
        w.Press(S("4/GloboAbuelo"));
        // Hongo is a wrong kingdom here. It shows PopUp1, leaves the score at 0 and plays "Error";
        // Ardilla afterwards gives 2 stars.
        w.Press(S("4/Actividad/Hongo"));
        Assert.True(Shown(w, "4/Pops/PopUp1"));
        Assert.Equal(0, Menu.marcador.Estrellas);
        w.Press(S("4/Pops/PopUp1/Ok"));
        w.Press(S("4/Actividad/Ardilla"));
        Assert.Equal(2, Menu.marcador.Estrellas);
        w.Until(() => Heard(1, "Error"));
    }

    [Fact]
    public void AHarmfulThingWarnsAndAForgottenOneIsListed()
    {
        using var w = Open();
        w.Press(S("2/Retos/Reto2"));
        w.Press(S("8/Pops/PopUp1/Ok"));
        w.Wait(13.2f);
        w.Press(S("8/Pops/PopUp2/Ok"));
        // The wolf is dropped on the axolotl rather than on Mexico, so the animal stage ends with
        // no stars.
        for (int i = 0; i < 5; i++) Drag(w, "8/AnimalesMovidos/Lobo", "8/AnimalesMovidos/Ajolote");
        w.Press(S("8/Pops/PopFinal/Ok"));
        Assert.Equal(0, Menu.marcador.Estrellas);
        foreach (string o in new[] { "Selva", "Desierto" }) Drag(w, "9/Actividad/Opciones/" + o, "9/Actividad/Ruta" + Menu.ruta + "/" + o);
        w.Press(S("9/Pops/PopFinal/Ok"));

        w.Press(S("10/Pops/PopUp1/Ok"));
        // The axe raises a warning in PopError that starts "¡Cuidado! El hacha".
        Drag(w, "10/Objetos/Hacha", "10/Mochila");
        Assert.StartsWith("¡Cuidado! El hacha", Text(w, "10/Pops/PopError/Text"));
        w.Press(S("10/Pops/PopError/Ok"));
        foreach (string o in new[] { "Semillas", "Bolsa", "Extintor" }) Drag(w, "10/Objetos/" + o, "10/Mochila");
        w.Press(S("10/Aceptar"));
        // Leaving out the vet kit lists it on its own line at the end of PopError. The final pop
        // follows, with 10 stars in total.
        Assert.EndsWith("\n-Maletín veterinario", Text(w, "10/Pops/PopError/Text"));
        w.Press(S("10/Pops/PopError/Ok"));
        Assert.True(Shown(w, "10/Pops/PopFinal"));
        Assert.Equal(10, Menu.marcador.Estrellas);
    }

    [Fact]
    public void ThePreyDraggedOntoItsPredatorGoesBackWithAnError()
    {
        using var w = Open();
        w.Press(S("2/Retos/Reto3"));
        var cadenas = new[] { ("12", "Conejo", "Serpiente", "Aguila"), ("13", "Camaron", "PezEspada", "Ballena"),
            ("14", "Insecto", "Raton", "Zorro"), ("15", "Oveja", "Zorro", "Leon") };
        int mision = 1;
        foreach (var (n, a, b, c) in cadenas)
        {
            Assert.True(w.Press(S("11/Misiones/" + mision++)));
            // Dragging the bottom member onto the one above it puts the card back at its start
            // position and shows PopError. The right order afterwards still earns all 16 stars.
            Vector3 start = w.Find(S(n + "/Actividad/" + a)).transform.position;
            Drag(w, n + "/Actividad/" + a, n + "/Actividad/" + b);
            Assert.Equal(start, w.Find(S(n + "/Actividad/" + a)).transform.position);
            Assert.True(Shown(w, n + "/Pops/PopError"));
            w.Press(S(n + "/Pops/PopError/Ok"));
            Drag(w, n + "/Actividad/" + b, n + "/Actividad/" + a);
            Drag(w, n + "/Actividad/" + c, n + "/Actividad/" + b);
        }
        Assert.Equal(16, Menu.marcador.Estrellas);
        Assert.True(Shown(w, "15/Pops/PopFinal"));
    }
}
