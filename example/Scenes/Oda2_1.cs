// ODA 2.1 (the marine ecosystem) and its copy "Demo": one root whose components read its
// children by index: 0 index, 1 cover ("Portada"), 2-5 Retos 1-4, 6 final evaluation, 7 project.
// Set up here: the screens and popups that start hidden, the names the scripts tell objects
// apart by, the colliders of what is dragged, and where things stand. The rest is made blank.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
    static void RegisterOda2_1()
    {
        Engine.RegisterScene("Oda2_1", () => Oda2_1Scene("Oda2_1", typeof(Oda2_1_Reto1), typeof(Oda2_1_Reto2),
            typeof(Oda2_1_Reto3), typeof(Oda2_1_Reto4), typeof(Oda2_1_RetoFinal), typeof(Oda2_1_Proyecto)));
        // The Demo has no final evaluation script: its screen 6 stays blank.
        Engine.RegisterScene("Demo", () => Oda2_1Scene("Demo", typeof(Demo_Reto1), typeof(Demo_Reto2),
            typeof(Demo_Reto3), typeof(Demo_Reto4), typeof(Demo_Proyecto)));
    }

    static void Oda2_1Scene(string name, params Type[] scripts)
    {
        Camera();
        var types = new Type[scripts.Length + 2];
        types[0] = typeof(AudioSource); // music
        types[1] = typeof(AudioSource); // effects
        scripts.CopyTo(types, 2);
        Transform root = Root(name, types).transform;
        string[] screens = { "Index", "Portada", "Reto1", "Reto2", "Reto3", "Reto4", "RetoFinal", "Proyecto" };
        for (int i = 0; i < 8; i++) O21(root, i, screens[i], i == 0);

        // Cover: the challenge buttons, told apart by name; its side menu.
        Transform cover = O21(root, 1, 0);
        string[] buttons = { "Reto1", "Reto2", "Reto3", "Reto4", "Proyecto", "RetoFinal" };
        for (int i = 1; i <= 6; i++) O21(cover, i, buttons[i - 1]);
        O21Menu(O21(cover, 7));

        // Reto 1. Dialogue bubbles; words stage (word sets, slots 9-12, popups); beach and maps.
        Transform r1 = O21(root, 2, 0);
        for (int i = 4; i <= 6; i++) O21(r1, 0, i, "pop" + (i - 3), false);
        Transform words = O21(r1, 1, null, false);
        for (int set = 6; set <= 7; set++)
            for (int i = 0; i < 4; i++) O21Drag(O21(words, set, null, false), i, "pal" + (i + 1), -400, 150 - 100 * i);
        for (int i = 0; i < 4; i++) O21(words, 9 + i).localPosition = new Vector3(200, 150 - 100 * i, 0);
        O21(words, 13, null, false); O21(words, 14, null, false);
        Transform beach = O21(r1, 2, null, false);
        string[] bubbles = { null, "popHija", "popMama", null, null };
        for (int i = 1; i <= 4; i++) O21(beach, i, bubbles[i], false);
        // Vegetation map: zones 0,2,4,8,10 (overlays beside them), palette 12, popups 15-16;
        // fauna: the animals 0,2,4,6,8 and popup 10.
        Transform map = O21(beach, 4), zones = O21(map, 1), palette = O21(zones, 12), fauna = O21(beach, 5);
        string[] kinds = { "coniferas", "matorral", "pastizal", "vegetacion", "tropical" };
        int[] zone = { 0, 2, 4, 8, 10 };
        for (int i = 0; i < 5; i++)
        {
            O21(zones, zone[i]).localPosition = new Vector3(-300 + 150 * i, 0, 0);
            O21Drag(palette, 2 * i, kinds[i], -300 + 150 * i, -300, false);
            O21(palette, 2 * i + 1, null, false);
            O21Drag(fauna, 2 * i, kinds[i] + "1", -300 + 150 * i, 300, false);
        }
        foreach (int i in new[] { 15, 16 }) O21(map, i, null, false);
        O21(fauna, 10, null, false);
        O21Menu(O21(r1, 3));

        // Reto 2. Beach: rubbish 0-5 of the background, the girl (a pickup area a little below
        // her centre, and what she carries); stalls named 0-2 in two sets; popups.
        Transform r2 = O21(root, 3, 0), sand = O21(r2, 0);
        float[,] rubbish = { { -250, -100 }, { -150, -200 }, { 150, -200 }, { 250, -100 }, { 400, -180 }, { -200, -60 } };
        for (int i = 0; i < 6; i++) O21(sand, 0, i, null, false).localPosition = new Vector3(rubbish[i, 0], rubbish[i, 1], 0);
        Transform girl = O21Drag(O21(sand, 1), 0, "niña", 0, -100);
        O21(girl, 0);
        O21(girl, 1).gameObject.AddComponent<BoxCollider2D>().offset = new Vector2(0, -10);
        O21(sand, 4, null, false);
        Transform stalls = O21(r2, 1, null, false);
        for (int set = 2; set <= 3; set++)
            for (int i = 0; i < 3; i++) O21(stalls, set, i, i.ToString(), false);
        foreach (int i in new[] { 4, 7, 8 }) O21(stalls, i, null, false);
        O21Menu(O21(r2, 2));

        // Reto 3. Chests and what they hold; feedback images 4-9; riddles: 2 versions x 3
        // questions, the right answer named "0" and the wrong one "1".
        Transform r3 = O21(root, 4, 0), screen3 = O21(r3, 0);
        for (int c = 0; c < 3; c++) { O21(screen3, 1, c, 0, null, false); O21(screen3, 1, c, 1, null, false); }
        Transform retro3 = O21(screen3, 5, null, false);
        for (int i = 4; i <= 9; i++) O21(retro3, i, null, false);
        O21(screen3, 6, null, false);
        Transform riddles = O21(screen3, 7, null, false);
        int[,] right = { { 1, 0, 0 }, { 0, 1, 1 } };
        for (int v = 0; v < 2; v++)
            for (int q = 0; q < 3; q++)
            {
                Transform question = O21(riddles, 3 + v, q, null, false);
                O21(question, right[v, q], "0");
                O21(question, 1 - right[v, q], "1");
            }
        O21Menu(O21(r3, 1));

        // Reto 4. Bubbles; eggs 0-10 and the pen 11; clock; popups; the rescue counters (start
        // at 0) and its popups; the pen door screen.
        Transform r4 = O21(root, 5, 0), eggs = O21(r4, 0);
        O21(eggs, 1, 1, null, false); O21(eggs, 1, 2, null, false);
        Transform nest = O21(eggs, 2, null, false);
        for (int i = 0; i < 11; i++) O21Drag(nest, i, "huevo", -600 + 100 * i, 250);
        O21(nest, 11).localPosition = new Vector3(300, -250, 0);
        foreach (int i in new[] { 4, 6, 7 }) O21(eggs, i, null, false);
        Transform rescue = O21(r4, 1, null, false);
        for (int i = 0; i < 10; i++) O21(rescue, 2, i, 1).gameObject.AddComponent<Text>().text = "0";
        O21(rescue, 4, null, false);
        rescue.Find("pop2").gameObject.SetActive(false);
        Transform door = O21(r4, 2, null, false);
        O21(door, 4, null, false); O21(door, 7, null, false);
        O21Menu(O21(r4, 3));

        // Final evaluation: 2 versions x 5 questions (hidden until shown), options 1-3 whose
        // labels are named by their place; the results screen and its popup.
        Transform final = O21(root, 6, 0);
        for (int v = 0; v < 2; v++)
            for (int q = 0; q < 5; q++)
            {
                Transform question = O21(final, 0, 1, v, q, null, false);
                for (int o = 1; o <= 3; o++) O21(question, o, 0, o.ToString());
            }
        Transform results = O21(final, 1, null, false);
        O21(results, 7, null, false);
        results.Find("cortina").gameObject.SetActive(false);

        // Project: the page popup (text and picture shown from page 1).
        Transform project = O21(root, 7, 0);
        O21(project, 0, 1, 1, null, false); O21(project, 0, 1, 2, null, false);
        O21Menu(O21(project, 1));
    }

    /// <summary>The child at this index path (made blank when missing).</summary>
    static Transform O21(Transform t, params int[] path)
    {
        foreach (int i in path) t = t.GetChild(i);
        return t;
    }

    /// <summary>The child at this index path, named (unless null) and shown or hidden.</summary>
    static Transform O21(Transform t, int i, string name, bool active = true) { return O21(t, new[] { i }, name, active); }
    static Transform O21(Transform t, int i, int j, string name, bool active = true) { return O21(t, new[] { i, j }, name, active); }
    static Transform O21(Transform t, int i, int j, int k, string name, bool active = true) { return O21(t, new[] { i, j, k }, name, active); }
    static Transform O21(Transform t, int i, int j, int k, int l, string name, bool active = true) { return O21(t, new[] { i, j, k, l }, name, active); }

    static Transform O21(Transform t, int[] path, string name, bool active)
    {
        t = O21(t, path);
        if (name != null) t.gameObject.name = name;
        t.gameObject.SetActive(active);
        return t;
    }

    /// <summary>Something dragged: named, with its collider, at (x, y).</summary>
    static Transform O21Drag(Transform parent, int i, string name, float x, float y, bool active = true)
    {
        Transform t = O21(parent, i, name, active);
        t.gameObject.AddComponent<BoxCollider2D>();
        t.localPosition = new Vector3(x, y, 0);
        return t;
    }

    /// <summary>A side menu: 0 its button, 1 the panel with buttons "1"-"4" (sheet, glossary,
    /// credits, home), 2 the sheets (hidden).</summary>
    static void O21Menu(Transform menu)
    {
        for (int i = 0; i < 4; i++) O21(menu, 1, i, (i + 1).ToString());
        O21(menu, 2, null, false);
    }
}
