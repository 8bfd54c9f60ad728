using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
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
        Open(w, p);
        Assert.True(Heard(w, p, 0, "Tropical_Jazz_Paradise"));
        Assert.False(Shown(w, p + "/Portada"));
        w.Press(p + "/Index/#0/#6");
        Assert.True(Shown(w, p + "/Portada") && !Shown(w, p + "/Index"));
        w.Press(p + "/Portada/#0/pop/btnAceptar");
        Assert.False(Shown(w, p + "/Portada/#0/pop"));

        string menu = p + "/Portada/#0/#7";
        w.Press(menu + "/#0");
        Assert.Equal("menuAbrir", w.Find(menu + "/#1").GetComponent<Animator>().state);
        w.Press(menu + "/#1/1");
        Assert.True(Shown(w, menu + "/#2/#1"));
        w.Press(menu + "/#2/#4");
        Assert.False(Shown(w, menu + "/#2"));
        GameObject before = w.Find(p);
        w.Press(menu + "/#1/4");
        Assert.Equal(p, Engine.ActiveScene);
        Assert.True(before == null && Shown(w, p + "/Index") && !Shown(w, p + "/Portada"));
    }

    [Theory, MemberData(nameof(Odas))]
    public void Reto1PlacesTheWordsTheVegetationAndTheAnimalsThenHandsOverToReto2(string p, string key)
    {
        using var w = new World();
        Enter(w, p, "Reto1");
        w.Wait(0.2f);
        string r1 = p + "/Reto1/#0", words = r1 + "/#1", beach = r1 + "/#2", map = beach + "/#4", fauna = beach + "/#5";
        Assert.True(Shown(w, r1 + "/#0/pop1") && Heard(w, p, 1, "openPop"));
        Assert.Equal(0, PlayerPrefs.GetInt(key, -1));
        Talk(w, r1 + "/#0/pop1", 7); Talk(w, r1 + "/#0/pop2", 7); Talk(w, r1 + "/#0/pop3", 3.5f);
        Assert.Equal("¿Qué es un ecosistema?", Text(w, r1 + "/#0/#6/#0"));

        Assert.True(Shown(w, words) && !Shown(w, r1 + "/#0"));
        w.Press(words + "/#8/#3");
        string set = Shown(w, words + "/#6") ? "/#6" : "/#7";
        for (int i = 1; i <= 4; i++) w.Drag(words + set + "/pal" + i, words + "/#" + (8 + i));
        Assert.Equal("4", Text(w, words + "/#3/#1"));
        Assert.True(Shown(w, words + "/#14"));

        w.Press(words + "/#14/#3");
        Assert.True(Shown(w, beach) && Heard(w, p, 0, "Sound_playa3"));
        w.Wait(2.1f);
        Talk(w, beach + "/popHija", 6); Talk(w, beach + "/popMama", 6);
        w.Press(beach + "/#3/#3");
        bool round0 = !Shown(w, map + "/#1/#1");
        // (palette item or animal, zone): this round's three vegetations, then its animals.
        int[,] plants = round0 ? new[,] { { 0, 0 }, { 2, 2 }, { 4, 4 } } : new[,] { { 2, 2 }, { 6, 10 }, { 8, 8 } };
        for (int i = 0; i < 3; i++) w.Drag(map + "/#1/#12/#" + plants[i, 0], map + "/#1/#" + plants[i, 1]);
        Assert.True(Shown(w, map + "/#16"));
        Assert.Equal("7", Text(w, map + "/#14/#1"));

        w.Press(map + "/#16/#3");
        for (int i = 0; i < 3; i++) w.Drag(fauna + "/#" + plants[i, 0], map + "/#1/#" + plants[i, 1]);
        Assert.Equal("10", Text(w, map + "/#14/#1"));
        Assert.Equal("¡Felicidades! ¡Sigamos con el segundo reto!", Text(w, fauna + "/#10/#2"));
        Assert.Equal(10, PlayerPrefs.GetInt(key));
        w.Press(fauna + "/#10/#3");
        Assert.True(Shown(w, p + "/Reto2") && !Shown(w, p + "/Reto1"));
    }

    // ---- helpers ----

    static void Open(World w, string p)
    {
        w.Start();
        Engine.LoadScene(p);
        w.Frames(2);
    }

    /// <summary>Opens the ODA and enters a screen from its cover.</summary>
    static void Enter(World w, string p, string button)
    {
        Open(w, p);
        w.Press(p + "/Index/#0/#6");
        w.Press(p + "/Portada/#0/" + button);
    }

    /// <summary>Taps a speech bubble and waits until the line is typed and the next one due.</summary>
    static void Talk(World w, string bubble, float seconds)
    {
        w.Press(bubble);
        w.Wait(seconds + 0.1f);
    }

    static bool Shown(World w, string path) { return w.Find(path).activeInHierarchy; }

    static string Text(World w, string path) { return w.Find(path).GetComponent<Text>().text; }

    /// <summary>Whether the ODA's AudioSource (0 music, 1 effects) has played the clip, giving the
    /// file read a moment.</summary>
    static bool Heard(World w, string p, int source, string clip)
    {
        List<string> played = w.Find(p).GetComponents<AudioSource>()[source].played;
        for (int i = 0; i < 50 && !played.Contains(clip); i++) { Thread.Sleep(2); w.Frames(1); }
        return played.Contains(clip);
    }
}
