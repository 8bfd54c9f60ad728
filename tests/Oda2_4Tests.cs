using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class Oda2_4Tests
{
    const string R = "Oda2_4/";
    const string P1 = "Reto1/Canvas/pantalla1/";

    /// <summary>Signs in, opens the station from Home (its download, then its scene) and enters
    /// its cover.</summary>
    static void Cover(World world)
    {
        world.SignIn();
        world.OpenStation("Oda2_4");
        Assert.Equal("Oda2_4", Engine.ActiveScene);
        Assert.True(world.Press(R + "index/Canvas/#6"));
    }

    static void Tap(World world, string path, float seconds = 0)
    {
        Assert.True(world.Press(R + path), path);
        if (seconds > 0) world.Wait(seconds);
    }

    static void Drag(World world, string from, string to) { world.Drag(R + from, R + to); }

    static bool Shown(World world, string path) { return world.Find(R + path).activeInHierarchy; }

    static string Text(World world, string path) { return world.Find(R + path).GetComponent<Text>().text; }

    [Fact]
    public void Reto1FindsTheUtensilsTestsWhatDissolvesCooksDinnerAndSortsTheMixtures()
    {
        using var world = new World();
        Cover(world);
        Tap(world, "portada/Canvas/Reto1", 0.1f);
        Tap(world, P1 + "pop1", 4.6f);
        Tap(world, P1 + "pop2", 7.1f);
        Tap(world, P1 + "popP1/#2");
        foreach (string utensil in new[] { "cuchara", "tenedor", "tazon", "cuchillo" })
            Drag(world, P1 + "iman", P1 + utensil);
        Assert.Equal("8", Text(world, P1 + "estrellas/#1"));
        Tap(world, P1 + "popImantacion/#2", 0.1f);
        Tap(world, P1 + "pop1", 4.6f);
        Tap(world, P1 + "pop2", 6.1f);
        Tap(world, P1 + "popMezclas/#2");

        // The four test items of the layout shown; coffee, sugar and chocolate dissolve.
        bool first = Shown(world, P1 + "#32");
        for (int i = first ? 32 : 40; i < (first ? 40 : 48); i += 2)
        {
            string item = world.Find(R + P1 + "#" + i).name;
            Drag(world, P1 + "#" + i, P1 + "#31");
            world.Wait(4.2f);
            bool soluble = item == "cafe" || item == "azucar" || item == "chocolate";
            Tap(world, P1 + (soluble ? "soluble" : "insoluble"));
            Assert.StartsWith("¡Bien hecho!", Text(world, P1 + "popRetroMezcla/#1"));
            Tap(world, P1 + "popRetroMezcla/#2");
        }
        Assert.Equal("16", Text(world, P1 + "estrellas/#1"));

        world.Wait(1.1f);
        Tap(world, P1 + "pop2", 4.6f);
        Tap(world, P1 + "pop1", 6.1f);
        Tap(world, P1 + "popComida/#2");
        Cook(world, "tazonGrande", "fresas", "frambuesas", "melon", "kiwi");
        if (first) Cook(world, "tazonGrande", "aguaCom", "jitomate", "brocoli", "calabazas", "zanahorias");
        else Cook(world, "tazonGrande", "cereal", "lecheCom");
        Cook(world, "vaso", "aguaCom", first ? "jugo" : "jugoNaranja", "azucar");
        Cook(world, "taza", "aguaCom", "azucar", "cafe");
        Assert.Equal("24", Text(world, P1 + "estrellas/#1"));
        world.Wait(2.1f);
        Assert.Equal("¡Genial! La cena está lista.", Text(world, P1 + "popFinalComida/#1"));

        Tap(world, P1 + "popFinalComida/#2");
        Tap(world, P1 + "globoGrandeM", 4.6f);
        Tap(world, P1 + "globoGrandeC", 4.3f);
        Tap(world, P1 + "popHete/#2");
        foreach (string dish in new[] { "ensaladaF", first ? "sopaVerdura" : "cerealM" })
            Drag(world, P1 + dish, P1 + "canasta1B");
        foreach (string dish in new[] { "cafeM", first ? "aguaL" : "aguaN" })
            Drag(world, P1 + dish, P1 + "canasta2B");
        Assert.Equal("32", Text(world, P1 + "estrellas2/#1"));
        world.Wait(2.1f);
        Tap(world, P1 + "popFinalReto/#2");
        Assert.Equal(32, PlayerPrefs.GetInt("od2_od4_estrellas"));
        Assert.True(Shown(world, "Reto2"));
    }

    [Fact]
    public void Reto2SeparatesTheMixturesWalksTheDogThroughTheMazeAndCarriesTheStars()
    {
        using var world = new World();
        Cover(world);
        PlayerPrefs.SetInt("od2_od4_estrellas", 32);
        const string S1 = "Reto2/Canvas/pantalla1/", S2 = "Reto2/Canvas/pantalla2/";
        Tap(world, "portada/Canvas/Reto2", 0.3f);
        Tap(world, S1 + "pop1", 4.6f);
        Tap(world, S1 + "popUpInicial/#2");
        var tools = new[] { ("te", "colador"), ("pasta", "escurridor"), ("aguaAceite", "decantador"),
            ("aguaArroz", "colador"), ("vino", "decantador"), ("aguaAvena", "colador") };
        for (int i = 0; i < 4; i++)
        {
            string tool = tools.First(t => Shown(world, S1 + t.Item1)).Item2;
            Drag(world, S1 + tool, S1 + "objetoBase");
            Assert.StartsWith("¡Bien", Text(world, S1 + "popUpRetros1/#1"));
            Tap(world, S1 + "popUpRetros1/#2");
        }
        Assert.True(Shown(world, S2 + "pop1"));
        Assert.Equal("40", Text(world, S2 + "estrellas/#1"));

        Tap(world, S2 + "pop1", 3.6f);
        Tap(world, S2 + "popUpInicial/#2");
        for (int pulls = 0; pulls < 10 && !Shown(world, S2 + "popUpRetros1"); pulls++)
            Drag(world, S2 + "correa", S2 + "croquetas");
        Assert.True(Shown(world, S2 + "popUpRetros1"));
        Assert.Equal("42", Text(world, S2 + "estrellas/#1"));
        Tap(world, S2 + "popUpRetros1/btnTamizar");
        Assert.StartsWith("¡Correcto!", Text(world, S2 + "popUpTamizar/#1"));
        Tap(world, S2 + "popUpTamizar/#3");
        Tap(world, S2 + "pop3", 4.6f);
        Tap(world, S2 + "popUpFinal/#2");
        Assert.Equal(44, PlayerPrefs.GetInt("od2_od4_estrellas"));
        Assert.True(Shown(world, "Reto3"));
    }

    [Fact]
    public void Reto3JudgesTheFourStatementsAboutTheWaterAndSavesTheStars()
    {
        using var world = new World();
        Cover(world);
        PlayerPrefs.SetInt("od2_od4_estrellas", 44);
        const string S = "Reto3/Canvas/pantalla1/";
        Tap(world, "portada/Canvas/Reto3", 0.3f);
        Tap(world, S + "pop1", 5.6f);
        Tap(world, S + "pop/#3");
        bool first = Shown(world, S + "tabla1");
        foreach (string drop in first ? new[] { "gotaF1", "gotaT2", "gotaT3", "gotaF4" } : new[] { "gotaT1", "gotaF2", "gotaT3", "gotaT4" })
            Tap(world, S + drop);
        Assert.Equal("52", Text(world, S + "estrellas/#1"));
        world.Wait(2.1f);
        Tap(world, S + "popFinal/#3");
        Assert.Equal(52, PlayerPrefs.GetInt("od2_od4_estrellas"));
        Assert.True(Shown(world, "Reto4"));
    }

    /// <summary>Answers the final evaluation (all right, or the first question wrong) up to its
    /// end panel.</summary>
    static void Evaluate(World world, bool firstWrong = false)
    {
        const string E1 = "RetoFinal/Canvas/pantalla1/";
        Tap(world, "portada/Canvas/RetoFinal");
        int v = Shown(world, E1 + "versiones/version1/p1") ? 1 : 2;
        int[] right = v == 1 ? new[] { 2, 1, 3, 2, 3 } : new[] { 2, 2, 2, 3, 3 };
        for (int q = 0; q < 5; q++)
        {
            int option = firstWrong && q == 0 ? 1 : right[q];
            Tap(world, E1 + "versiones/version" + v + "/p" + (q + 1) + "/opcion" + option);
            Tap(world, E1 + "siguiente");
        }
        Assert.True(Shown(world, "RetoFinal/Canvas/pantalla2"));
        Tap(world, "RetoFinal/Canvas/pantalla2/terminar");
    }

    [Fact]
    public void RetoFinalGradesTheFiveAnswersPostsTheGradeAndGoesBackToTheCover()
    {
        using var world = new World();
        Cover(world);
        Evaluate(world);
        Assert.Equal("10", Text(world, "RetoFinal/Canvas/pantalla2/Cal"));
        Tap(world, "RetoFinal/Canvas/pantalla2/fin/inicio");
        world.Until(() => !Engine.Roots.Any(r => r.name == "Oda2_4"));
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
        world.Server.Dispose();
        Tap(world, "RetoFinal/Canvas/pantalla2/fin/inicio");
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
        Evaluate(world, firstWrong: true);
        Assert.Equal("Incorrecto", Text(world, "RetoFinal/Canvas/pantalla2/retros/#0"));
        Tap(world, "RetoFinal/Canvas/pantalla2/fin/proyecto");
        world.Until(() => !Shown(world, "RetoFinal"));
        Assert.Equal("8", Assert.Single(world.Server.Attempts)["calificacion"]);
        Assert.True(Shown(world, "Proyecto/Canvas/pantalla1"));
        Assert.False(Shown(world, "RetoFinal/Canvas/pantalla2/cortina"));
    }

    [Fact]
    public void ProyectoOpensTheRecipeBookShowsARecipeAndLeavesToTheCover()
    {
        using var world = new World();
        Cover(world);
        const string PR = "Proyecto/Canvas/pantalla1/";
        Tap(world, "portada/Canvas/Proyecto");
        Tap(world, PR + "pantallaInicio/#1");
        Assert.False(Shown(world, PR + "pantallaInicio"));
        Tap(world, PR + "recetario", 1.1f);
        Assert.True(Shown(world, PR + "receAbierto"));
        Tap(world, PR + "receAbierto/malteada");
        Assert.Equal("Malteada de galleta", Text(world, PR + "hoja/titulo"));
        Assert.True(Shown(world, PR + "hoja/malteada"));
        Tap(world, PR + "BtnRegresar");
        Assert.False(Shown(world, PR + "hoja"));
        Tap(world, PR + "BtnSalir");
        world.Frames(1);
        Assert.True(world.Find("Oda2_4(Clone)/portada").activeInHierarchy);
    }

    [Fact]
    public void MenusOpenTheirPanelsGoHomeFromAChallengeAndReloadFromTheCover()
    {
        using var world = new World();
        Cover(world);
        const string M = "portada/Canvas/Menu/";
        Tap(world, M + "btnMenu");
        Assert.Equal("menuAbrir", world.Find(R + M + "desplegable").GetComponent<Animator>().state);
        Tap(world, M + "desplegable/2");
        Assert.True(Shown(world, M + "fondo/glosario"));
        Tap(world, M + "fondo/zona");
        Assert.False(Shown(world, M + "fondo"));

        Tap(world, "portada/Canvas/Reto1");
        Tap(world, "Reto1/Canvas/Menu1/desplegable/4");
        Assert.True(world.Find("Oda2_4(Clone)/portada").activeInHierarchy);
        Assert.True(world.Press("Oda2_4(Clone)/portada/Canvas/Menu/desplegable/4"));
        world.Frames(1);
        Assert.True(world.Find("Oda2_4/index").activeInHierarchy);
        Assert.DoesNotContain(Engine.Roots, r => r.name == "Oda2_4(Clone)");
    }


    /// <summary>Drags each ingredient of a dish into its bowl, glass or cup.</summary>
    static void Cook(World world, string dish, params string[] ingredients)
    {
        foreach (string ingredient in ingredients) Drag(world, P1 + ingredient, P1 + dish);
    }
}
