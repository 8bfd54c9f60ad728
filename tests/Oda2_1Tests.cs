using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// ODA 2.1 (the marine ecosystem) and its copy "Demo": the same screens, played through the scene;
// each job runs in both copies, which differ in their star key (and Demo has no final evaluation).
[Collection("engine")]
public class Oda2_1Tests
{
    public static TheoryData<string, string> Odas => new TheoryData<string, string>
    {
        { "Oda2_1", "od2_od1_estrellas" },
        { "Demo", "demo_estrellas" },
    };

    public static TheoryData<string> Packages => new TheoryData<string> { "Oda2_1", "Demo" };

    [Theory, MemberData(nameof(Packages))]
    public void CoverOpensFromTheIndexAndItsMenuShowsSheetsAndReloads(string p)
    {
        using var w = new World();
        FromHome(w, p);
        Assert.Equal(p, Engine.ActiveScene);
        Assert.Equal(p == "Demo" ? 5 : 6, PlayerPrefs.GetInt("IdOda"));
        w.Hears(p, 0, "Tropical_Jazz_Paradise");
        Assert.False(w.Shown(p + "/Portada"));
        w.Press(p + "/Index/#0/#6");
        Assert.True(w.Shown(p + "/Portada") && !w.Shown(p + "/Index"));
        w.Press(p + "/Portada/#0/pop/btnAceptar");
        Assert.False(w.Shown(p + "/Portada/#0/pop"));

        string menu = p + "/Portada/#0/#7";
        w.Press(menu + "/#0");
        Assert.Equal("menuAbrir", w.Find(menu + "/#1").GetComponent<Animator>().state);
        w.Press(menu + "/#1/1");
        Assert.True(w.Shown(menu + "/#2/#1"));
        w.Press(menu + "/#2/#4");
        Assert.False(w.Shown(menu + "/#2"));
        GameObject before = w.Find(p);
        w.Press(menu + "/#1/4");
        Assert.Equal(p, Engine.ActiveScene);
        Assert.True(before == null && w.Shown(p + "/Index") && !w.Shown(p + "/Portada"));
    }

    [Theory, MemberData(nameof(Odas))]
    public void Reto1PlacesTheWordsTheVegetationAndTheAnimalsThenHandsOverToReto2(string p, string key)
    {
        using var w = new World();
        string r1 = p + "/Reto1/#0", words = r1 + "/#1", map = r1 + "/#2/#4", fauna = r1 + "/#2/#5";
        string set = ToWords(w, p);
        w.Hears(p, 1, "openPop");
        Assert.False(w.Shown(r1 + "/#0"));
        Assert.Equal("¿Qué es un ecosistema?", w.Text(r1 + "/#0/#6/#0"));
        Assert.Equal(0, PlayerPrefs.GetInt(key, -1));
        for (int i = 1; i <= 4; i++) w.Drag(set + "/pal" + i, words + "/#" + (8 + i));
        Assert.Equal("4", w.Text(words + "/#3/#1"));
        Assert.True(w.Shown(words + "/#14"));

        int[,] round = ToMap(w, p);
        w.Hears(p, 0, "Sound_playa3");
        for (int i = 0; i < 3; i++) w.Drag(map + "/#1/#12/#" + round[i, 0], map + "/#1/#" + round[i, 1]);
        Assert.True(w.Shown(map + "/#16"));
        Assert.Equal("7", w.Text(map + "/#14/#1"));

        w.Press(map + "/#16/#3");
        for (int i = 0; i < 3; i++) w.Drag(fauna + "/#" + round[i, 0], map + "/#1/#" + round[i, 1]);
        Assert.Equal("10", w.Text(map + "/#14/#1"));
        Assert.Equal("¡Felicidades! ¡Sigamos con el segundo reto!", w.Text(fauna + "/#10/#2"));
        Assert.Equal(10, PlayerPrefs.GetInt(key));
        w.Press(fauna + "/#10/#3");
        Assert.True(w.Shown(p + "/Reto2") && !w.Shown(p + "/Reto1"));
    }

    [Theory, MemberData(nameof(Odas))]
    public void Reto2CollectsTheRubbishJudgesTheStallsAndAddsTheStars(string p, string key)
    {
        using var w = new World();
        Enter(w, p, "Reto2", key, 10);
        PlayReto2(w, p, "14");
        Assert.Equal(10 + 4 + 3, PlayerPrefs.GetInt(key));
        Assert.True(w.Shown(p + (p == "Demo" ? "/Reto4" : "/Reto3")) && !w.Shown(p + "/Reto2"));
    }

    [Theory, MemberData(nameof(Odas))]
    public void Reto3OpensTheThreeChestsWithTheRightAnswersAndSavesTheStars(string p, string key)
    {
        using var w = new World();
        Enter(w, p, "Reto3", key, 17);
        string s = p + "/Reto3/#0/#0", riddles = s + "/#7";
        w.Press(s + "/#4/#3");
        Assert.Equal("17", w.Text(s + "/#2/#1"));
        w.Wait(3.3f);
        Assert.Equal("Caminar", w.Find(s + "/#3").GetComponent<Animator>().state);
        string version = w.Shown(riddles + "/#3/#0") ? "/#3" : "/#4";
        for (int q = 0; q < 3; q++)
        {
            Assert.True(w.Shown(riddles + version + "/#" + q));
            w.Press(riddles + version + "/#" + q + "/0");
            Assert.True(w.Shown(s + "/#1/#" + q + (version == "/#3" ? "/#0" : "/#1")));
            w.Wait(3.1f);
            Assert.StartsWith("¡Muy bien", w.Text(s + "/#5/#2"));
            w.Press(s + "/#5/#3");
            w.Wait(1.6f);
        }
        Assert.Equal("20", w.Text(s + "/#2/#1"));
        Assert.True(w.Shown(s + "/#6"));
        w.Hears(p, 1, "TerminarReto");
        w.Press(s + "/#6/#3");
        Assert.Equal(20, PlayerPrefs.GetInt(key));
        Assert.True(w.Shown(p + "/Reto4") && !w.Shown(p + "/Reto3"));
    }

    [Theory, MemberData(nameof(Odas))]
    public void Reto4GathersEggsThenSpendsTheStarsOnRescuesAndOpensThePen(string p, string key)
    {
        using var w = new World();
        Enter(w, p, "Reto4", key, 2);
        string eggs = p + "/Reto4/#0/#0", rescue = p + "/Reto4/#0/#1", pen = p + "/Reto4/#0/#2";
        w.Wait(0.3f);
        Assert.Equal("2", w.Text(eggs + "/#3/#1"));
        Talk(w, eggs + "/#1/#2", 5); Talk(w, eggs + "/#1/#1", 7);
        w.Press(eggs + "/#6/#3");
        Assert.True(w.Shown(eggs + "/#2") && w.Shown(eggs + "/#4"));
        w.Drag(eggs + "/#2/#0", eggs + "/#2/#11");
        w.Drag(eggs + "/#2/#1", eggs + "/#2/#11");
        w.Drag(eggs + "/#2/#0", eggs + "/#2/#11");
        Assert.Equal("6", w.Text(eggs + "/#3/#1"));
        w.Wait(16);
        Assert.StartsWith("Recolectaste 2 huevos.", w.Text(eggs + "/#7/#2"));
        w.Hears(p, 1, "TimeOver");

        w.Press(eggs + "/#7/#3");
        Assert.Equal(6, PlayerPrefs.GetInt(key));
        Assert.True(w.Shown(rescue) && w.Text(rescue + "/#2/#10/#0") == "6");
        for (int i = 0; i < 6; i++) w.Press(rescue + "/#2/#" + (i % 2));
        Assert.Equal(new[] { "3", "3", "0" }, new[] { w.Text(rescue + "/#2/#0/#1"), w.Text(rescue + "/#2/#1/#1"), w.Text(rescue + "/#2/#10/#0") });
        Assert.True(w.Shown(rescue + "/#4"));

        w.Press(rescue + "/#4/#3");
        Assert.True(w.Shown(pen) && w.Shown(pen + "/#7"));
        Talk(w, pen + "/Image", 3.5f);
        Assert.Equal("Ayúdame a abrir la puerta del corral.", w.Text(pen + "/#7/#0"));
        Assert.Equal("brillo", w.Find(pen + "/#0/#0/#0").GetComponent<Animator>().state);
        w.Press(pen + "/#0/#0/#0");
        Assert.Equal("puerta", w.Find(pen + "/#0/#0/#0").GetComponent<Animator>().state);
        w.Wait(2.1f);
        Assert.True(w.Shown(pen + "/#4"));
        w.Press(pen + "/#4/#3");
        Assert.True(w.Shown(p + "/RetoFinal") && !w.Shown(p + "/Reto4"));
        Assert.Equal(0, PlayerPrefs.GetInt(key, -1));
        Assert.NotEqual("", Reto1Field(w, p, "tiempoInicio"));
    }

    [Fact]
    public void FinalEvaluationGradesTheAnswersPostsTheGradeAndGoesHome()
    {
        using var w = new World();
        FromHome(w, "Oda2_1");
        w.Press("Oda2_1/Index/#0/#6");
        w.Press("Oda2_1/Portada/#0/RetoFinal");
        string results = "Oda2_1/RetoFinal/#0/#1";
        Answer(w, new[] { 2, 2, 1, 2, 1 }, new[] { 2, 1, 1, 2, 3 });
        Assert.True(w.Shown(results) && !w.Shown("Oda2_1/RetoFinal/#0/#0"));
        Assert.Equal("10", w.Text(results + "/cal"));
        Assert.Equal("Correcto", w.Text(results + "/#4/#4"));
        w.Press(results + "/#5");
        w.Press(results + "/#7/#3");
        w.Until(() => w.Find("Oda2_1(Clone)").activeSelf);
        Assert.True(w.Shown("Oda2_1(Clone)/Portada"));
        var attempt = Assert.Single(w.Server.Attempts);
        Assert.Equal(("0", "1", "6", "10", System.DateTime.Now.ToString("dd-MM-yyyy")),
            (attempt["idCola"], attempt["usuario"], attempt["idOda"], attempt["calificacion"], attempt["fecha"]));
        Assert.Matches(@"^\d\d:\d\d$", attempt["horaI"]);
        Assert.Equal("", PlayerPrefs.GetString("colasOda1"));
    }

    [Fact]
    public void AGradeTheServerDidNotTakeStaysQueuedAndTheProjectOpens()
    {
        using var w = new World();
        FromHome(w, "Oda2_1");
        w.Press("Oda2_1/Index/#0/#6");
        w.Press("Oda2_1/Portada/#0/RetoFinal");
        string results = "Oda2_1/RetoFinal/#0/#1";
        Answer(w, new[] { 2, 2, 1, 2, 1 }, new[] { 2, 1, 1, 2, 3 });
        w.Press(results + "/#5");
        w.Server.Dispose();
        w.Press(results + "/#7/#4");
        w.Until(() => w.Shown("Oda2_1/Proyecto"));
        Assert.False(w.Shown("Oda2_1/RetoFinal"));
        string[] record = PlayerPrefs.GetString("colasOda1").Split(',');
        Assert.Equal(new[] { "0", "1", "6", "10" }, new[] { record[0], record[3], record[4], record[5] });
        w.Server = null;
    }

    [Theory, MemberData(nameof(Packages))]
    public void ProjectPagesStepForwardAndBackThenLeaveForTheCover(string p)
    {
        using var w = new World();
        Enter(w, p, "Proyecto");
        string s = p + "/Proyecto/#0/#0", pop = s + "/#1";
        GameObject played = w.Find(p);
        w.Press(s + "/#7/#1");
        w.Press(s + "/#6/#4");
        Assert.False(w.Shown(s + "/#7") || w.Shown(s + "/#6"));
        w.Press(s + "/#2");
        Assert.True(!w.Shown(pop + "/#0") && w.Shown(pop + "/#1") && w.Shown(pop + "/#2"));
        string[] pages = { "Escriban en su bloc", "Cada quien escoge", "Delante de los compañeros" };
        foreach (string page in pages)
        {
            w.Press(s + "/#2");
            Assert.StartsWith(page, w.Text(pop + "/#1"));
        }
        Assert.Equal("Terminar", w.Text(s + "/#2/#0"));
        w.Press(pop + "/#3");
        Assert.StartsWith(pages[1], w.Text(pop + "/#1"));
        Assert.Equal("Siguiente", w.Text(s + "/#2/#0"));
        w.Press(s + "/#2");
        w.Press(s + "/#2");
        Assert.True(played == null && w.Shown(p + "(Clone)/Portada"));
    }

    [Theory, MemberData(nameof(Packages))]
    public void HomeFromAChallengeBringsBackTheCoverCopyWhichPlaysAgain(string p)
    {
        using var w = new World();
        Enter(w, p, "Reto3");
        GameObject played = w.Find(p);
        w.Press(p + "/Reto3/#0/#1/#1/4");
        Assert.True(played == null && w.Shown(p + "(Clone)/Portada") && !w.Shown(p + "(Clone)/Reto3"));
        w.Press(p + "(Clone)/Portada/#0/Reto2");
        PlayReto2(w, p + "(Clone)", "4");
        Assert.True(w.Shown(p + "(Clone)" + (p == "Demo" ? "/Reto4" : "/Reto3")));
    }

    // ---- the rules the jobs rest on ----

    [Theory, MemberData(nameof(Packages))]
    public void AWordOnTheWrongSlotGoesBackAndBlocksDraggingUntilTheHintIsClosed(string p)
    {
        using var w = new World();
        string words = p + "/Reto1/#0/#1", set = ToWords(w, p);
        Vector3 start = w.Find(set + "/pal1").transform.position;
        w.Drag(set + "/pal1", words + "/#10");
        Assert.True(w.Shown(words + "/#13"));
        w.Hears(p, 1, "Sound_error");
        Assert.Equal(start, w.Find(set + "/pal1").transform.position);
        w.Drag(set + "/pal2", words + "/#10");
        Assert.Equal("0", w.Text(words + "/#3/#1"));
        w.Press(words + "/#13/#3");
        w.Drag(set + "/pal2", words + "/#10");
        Assert.Equal("1", w.Text(words + "/#3/#1"));
    }

    [Theory, MemberData(nameof(Packages))]
    public void AVegetationOnAnotherZoneTellsWhereItGrowsAndScoresNothing(string p)
    {
        using var w = new World();
        string set = ToWords(w, p), map = p + "/Reto1/#0/#2/#4";
        for (int i = 1; i <= 4; i++) w.Drag(set + "/pal" + i, p + "/Reto1/#0/#1/#" + (8 + i));
        int[,] round = ToMap(w, p);
        w.Drag(map + "/#1/#12/#" + round[1, 0], map + "/#1/#" + round[2, 1]);
        Assert.True(w.Shown(map + "/#15") && !w.Shown(map + "/#1/#" + (round[1, 1] + 1)));
        Assert.Contains(round[1, 0] == 2 ? "matorrales" : "acuática", w.Text(map + "/#15/#2"));
        Assert.Equal("4", w.Text(map + "/#14/#1"));
    }

    [Theory]
    [InlineData("Oda2_1", 2)]
    [InlineData("Demo", 3)]
    public void TheMatorralAnimalOnATropicalForestIsToldWhereThoseLiveWhateverTheWordSet(string p, int seed)
    {
        using var w = new World();
        UnityEngine.Random.InitState(seed); // word set 1 with map round 2 (matorral, aquatic, tropical)
        string set = ToWords(w, p), map = p + "/Reto1/#0/#2/#4", fauna = p + "/Reto1/#0/#2/#5";
        Assert.EndsWith("/#6", set);
        for (int i = 1; i <= 4; i++) w.Drag(set + "/pal" + i, p + "/Reto1/#0/#1/#" + (8 + i));
        int[,] round = ToMap(w, p);
        Assert.Equal(6, round[1, 0]);
        for (int i = 0; i < 3; i++) w.Drag(map + "/#1/#12/#" + round[i, 0], map + "/#1/#" + round[i, 1]);
        w.Press(map + "/#16/#3");
        w.Drag(fauna + "/#2", map + "/#1/#8");
        Assert.True(w.Shown(fauna + "/#10"));
        Assert.StartsWith("Los bosques tropicales", w.Text(fauna + "/#10/#2"));
    }

    [Theory, MemberData(nameof(Odas))]
    public void AWrongRiddleAnswerShowsWhyAndEarnsNoStar(string p, string key)
    {
        using var w = new World();
        Enter(w, p, "Reto3", key, 5);
        string s = p + "/Reto3/#0/#0", riddles = s + "/#7";
        w.Press(s + "/#4/#3");
        w.Wait(3.3f);
        bool first = w.Shown(riddles + "/#3/#0");
        w.Press(riddles + (first ? "/#3" : "/#4") + "/#0/1");
        w.Frames(2);
        Assert.True(w.Shown(s + "/#5") && w.Shown(s + "/#5/#" + (first ? 4 : 7)));
        w.Hears(p, 1, "Sound_error");
        Assert.False(w.Shown(s + "/#1/#0/#0") || w.Shown(s + "/#1/#0/#1"));
        w.Press(s + "/#5/#3");
        w.Wait(1.6f);
        Assert.Equal("5", w.Text(s + "/#2/#1"));
        Assert.True(w.Shown(riddles + (first ? "/#3" : "/#4") + "/#1") && !w.Shown(s + "/#5/#" + (first ? 4 : 7)));
    }

    [Theory, MemberData(nameof(Odas))]
    public void AnEggDroppedOutsideThePenGoesBackAndEarnsNothing(string p, string key)
    {
        using var w = new World();
        Enter(w, p, "Reto4", key, 2);
        string eggs = p + "/Reto4/#0/#0";
        w.Wait(0.3f);
        Talk(w, eggs + "/#1/#2", 5); Talk(w, eggs + "/#1/#1", 7);
        w.Press(eggs + "/#6/#3");
        Vector3 start = w.Find(eggs + "/#2/#0").transform.position;
        w.Drag(eggs + "/#2/#0", eggs + "/#2/#5");
        Assert.Equal(start, w.Find(eggs + "/#2/#0").transform.position);
        Assert.Equal("2", w.Text(eggs + "/#3/#1"));
        w.Wait(16);
        Assert.StartsWith("Recolectaste 0 huevos.", w.Text(eggs + "/#7/#2"));
    }

    [Theory, MemberData(nameof(Odas))]
    public void WithNoStarsAndNoEggsTheRescuesOpenOnTheirWayOn(string p, string key)
    {
        using var w = new World();
        Enter(w, p, "Reto4", key, 0);
        string eggs = p + "/Reto4/#0/#0", rescue = p + "/Reto4/#0/#1";
        w.Wait(0.3f);
        Talk(w, eggs + "/#1/#2", 5); Talk(w, eggs + "/#1/#1", 7);
        w.Press(eggs + "/#6/#3");
        w.Wait(16);
        w.Press(eggs + "/#7/#3");
        Assert.True(w.Shown(rescue + "/#4"));
        w.Press(rescue + "/#4/#3");
        Assert.True(w.Shown(p + "/Reto4/#0/#2"));
    }

    [Fact]
    public void WrongFinalAnswersLowerTheGradeAndBackFromTheLastQuestionRestoresNext()
    {
        using var w = new World();
        Enter(w, "Oda2_1", "RetoFinal");
        string quiz = "Oda2_1/RetoFinal/#0/#0", results = "Oda2_1/RetoFinal/#0/#1";
        bool first = w.Shown(quiz + "/#1/#0/#0");
        string version = quiz + "/#1/" + (first ? "#0" : "#1");
        int[] right = first ? new[] { 2, 2, 1, 2, 1 } : new[] { 2, 1, 1, 2, 3 };
        for (int q = 0; q < 4; q++)
        {
            w.Press(version + "/#" + q + "/#" + (q < 2 ? right[q] : right[q] % 3 + 1));
            w.Press(quiz + "/#2");
        }
        Assert.Equal("Terminar", w.Text(quiz + "/#2/#0"));
        w.Press(quiz + "/#3");
        Assert.True(w.Shown(version + "/#3") && !w.Shown(version + "/#4"));
        Assert.Equal("Siguiente", w.Text(quiz + "/#2/#0"));
        w.Press(quiz + "/#2");
        w.Press(quiz + "/#2");
        Assert.Equal("4", w.Text(results + "/cal"));
        Assert.Equal(new[] { "Correcto", "Correcto", "Incorrecto", "Incorrecto", "Incorrecto" },
            Enumerable.Range(0, 5).Select(i => w.Text(results + "/#4/#" + i)));
    }

    // ---- helpers ----

    /// <summary>Plays Reto 2 of the ODA under this root to its last popup and closes it: collects
    /// the rubbish (the counter then shows stars) and judges the three stalls rightly.</summary>
    static void PlayReto2(World w, string root, string stars)
    {
        string beach = root + "/Reto2/#0/#0", stalls = root + "/Reto2/#0/#1";
        w.Press(beach + "/#3/#3");
        bool set0 = w.Shown(beach + "/#0/#0");
        for (int i = set0 ? 0 : 2, n = i + 4; i < n; i++) w.Drag(beach + "/#1/niña", beach + "/#0/#" + i);
        Assert.Equal(stars, w.Text(beach + "/#2/#1"));
        Assert.Equal(4, w.Find(beach + "/#1/niña/#0").transform.childCount);
        Assert.True(w.Shown(beach + "/#4"));

        w.Press(beach + "/#4/#3");
        Assert.True(w.Shown(stalls));
        w.Hears(root, 0, "Sound_playa3");
        w.Press(stalls + "/#6/#2");
        var judged = new HashSet<string>();
        for (int i = 0; i < 3; i++)
        {
            string stall = ShownChild(w, stalls + (set0 ? "/#2" : "/#3")).name;
            judged.Add(stall);
            // Set 0: only the coral necklaces ("0") call for the alarm; set 1: all but "0" do.
            bool alarm = (stall == "0") == set0;
            w.Press(stalls + (alarm ? "/#1/#1" : "/#1/#0"));
            Assert.Contains(alarm ? "ueno que diste la alarma" : "¡Muy bien!", w.Text(stalls + "/#7/#2"));
            w.Press(stalls + "/#7/#3");
        }
        Assert.Equal(3, judged.Count);
        Assert.True(w.Shown(stalls + "/#8"));
        w.Hears(root, 1, "TerminarReto");
        w.Press(stalls + "/#8/#3");
    }

    /// <summary>Answers the final evaluation's five questions (option 1-3 each) in whichever
    /// version it shows, pressing "next" after each.</summary>
    static void Answer(World w, int[] version1, int[] version2)
    {
        string quiz = "Oda2_1/RetoFinal/#0/#0";
        bool first = w.Shown(quiz + "/#1/#0/#0");
        int[] options = first ? version1 : version2;
        for (int q = 0; q < 5; q++)
        {
            w.Press(quiz + "/#1/" + (first ? "#0" : "#1") + "/#" + q + "/#" + options[q]);
            w.Press(quiz + "/#2");
        }
    }

    /// <summary>Signs in and opens the package's station in Home: its download, then its scene.</summary>
    static void FromHome(World w, string p)
    {
        w.SignIn();
        w.OpenStation(p);
    }

    static void Open(World w, string p)
    {
        w.Start();
        Engine.LoadScene(p);
        w.Frames(2);
    }

    /// <summary>Opens the ODA, sets the stars saved so far (when a key is given), and enters a
    /// screen from its cover.</summary>
    static void Enter(World w, string p, string button, string key = null, int stars = 0)
    {
        Open(w, p);
        if (key != null) PlayerPrefs.SetInt(key, stars);
        w.Press(p + "/Index/#0/#6");
        w.Press(p + "/Portada/#0/" + button);
    }

    /// <summary>Enters Reto 1 and talks through its opening to the words stage; returns the path
    /// of the word set shown.</summary>
    static string ToWords(World w, string p)
    {
        Enter(w, p, "Reto1");
        w.Wait(0.2f);
        string r1 = p + "/Reto1/#0";
        Talk(w, r1 + "/#0/pop1", 7); Talk(w, r1 + "/#0/pop2", 7); Talk(w, r1 + "/#0/pop3", 3.5f);
        w.Press(r1 + "/#1/#8/#3");
        return r1 + "/#1" + (w.Shown(r1 + "/#1/#6") ? "/#6" : "/#7");
    }

    /// <summary>From the words' last popup, through the beach dialogue, onto the vegetation map;
    /// returns the round's three (palette item or animal, zone) index pairs.</summary>
    static int[,] ToMap(World w, string p)
    {
        string beach = p + "/Reto1/#0/#2";
        w.Press(p + "/Reto1/#0/#1/#14/#3");
        w.Wait(2.1f);
        Talk(w, beach + "/popHija", 6); Talk(w, beach + "/popMama", 6);
        w.Press(beach + "/#3/#3");
        return !w.Shown(beach + "/#4/#1/#1") ? new[,] { { 0, 0 }, { 2, 2 }, { 4, 4 } } : new[,] { { 2, 2 }, { 6, 10 }, { 8, 8 } };
    }

    /// <summary>Taps a speech bubble and waits until the line is typed and the next one due.</summary>
    static void Talk(World w, string bubble, float seconds)
    {
        w.Press(bubble);
        w.Wait(seconds + 0.1f);
    }

    static GameObject ShownChild(World w, string path)
    {
        foreach (Transform c in w.Find(path).transform) if (c.gameObject.activeSelf) return c.gameObject;
        return null;
    }

    /// <summary>A public field of the ODA's Reto1 (the hub that keeps the ids and times).</summary>
    static string Reto1Field(World w, string p, string field)
    {
        Component hub = w.Find(p).GetComponent(p + "_Reto1");
        return (string)hub.GetType().GetField(field).GetValue(hub);
    }
}
