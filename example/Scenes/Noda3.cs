// ODA 2-3 (energy), package "Oda2_3": one root whose scripts reach every screen through
// Canvas/<n>; the menu takes the screen scripts by position (screen n = component n-3).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class SceneTable
{
    static void RegisterNoda3()
    {
        Engine.RegisterScene("Oda2_3", () =>
        {
            Camera();
            NodaRoot("Noda3", new[] { typeof(AudioSource), typeof(AudioSource), typeof(ANoda3Menu), typeof(BNoda3Marcador),
                typeof(CNoda3Interfaz), typeof(Noda3AnimateText), typeof(Noda3APantalla3), typeof(Noda3BPantalla4),
                typeof(Noda3CPantalla5), typeof(Noda3DPantalla6), typeof(Noda3EPantalla7), typeof(Noda3FPantalla8),
                typeof(Noda3GPantalla9), typeof(Noda3Pantalla10), typeof(Noda3Pantalla11), typeof(Noda3Pantalla12),
                typeof(Noda3Pantalla13), typeof(Noda3Pantalla14), typeof(Noda3Pantalla15) },
                Noda3Children());
        });
    }

    static IEnumerable<string> Noda3Children()
    {
        // The cover (1) lies over the challenge menu (2), which is live at Start so that the menu
        // finds its Retos buttons; every other screen starts hidden.
        yield return "Canvas:Canvas";
        yield return "Canvas/1";
        foreach (string b in new[] { "Reto1", "Reto2", "Reto3", "Reto4", "Proyecto", "RetoFinal" })
            yield return "Canvas/2/Retos/" + b + ":Button";
        for (int n = 3; n <= 15; n++) yield return "Canvas/-" + n;
        // 3: two energy sources to find; pop 0 is the first instruction, shown from the start.
        yield return "Canvas/3/Fuentes/Sol:Button";
        yield return "Canvas/3/Fuentes/Viento:Button";
        yield return "Canvas/3/Pops/0/Ok:Button";
        for (int p = 1; p <= 3; p++) yield return "Canvas/3/Pops/-" + p + "/Ok:Button";
        // 4: the first pop and the closing pop; each device is dragged onto its own source.
        yield return "Canvas/4/Pops/-Instruccion";
        yield return "Canvas/4/Pops/-Fin";
        yield return "Canvas/4/-Opciones/Sol@-10,0";
        yield return "Canvas/4/Opciones/Sol/Panel:BoxCollider2D@30,-20";
        yield return "Canvas/4/Opciones/Viento@10,0";
        yield return "Canvas/4/Opciones/Viento/Molino:BoxCollider2D@-30,-20";
        // 5: forms of energy sorted into the two sources' slots (the drop point is 3.5 to the right).
        yield return "Canvas/5/Pops/Instruccion";
        foreach (string p in new[] { "PopCorrecto", "PopRuta0", "PopRuta1" }) yield return "Canvas/5/Pops/-" + p;
        yield return "Canvas/5/Actividad/Fuente1@0,10";
        for (int s = 1; s <= 3; s++) yield return "Canvas/5/Actividad/Fuente1/" + s + "@3.5,0";
        yield return "Canvas/5/Actividad/Fuente2@0,-10";
        yield return "Canvas/5/Actividad/Fuente2/1@3.5,0";
        foreach (string f in new[] { "Fuente1/-Image1", "Fuente1/-Image2", "Fuente2/-Image1", "Fuente2/-Image2" })
            yield return "Canvas/5/Actividad/" + f;
        int y = 20;
        foreach (string o in new[] { "Calor", "Luz", "Reaccion", "Electricidad", "Movimiento" })
            yield return "Canvas/5/Actividad/Opciones/" + o + ":Image,BoxCollider2D@30," + (y -= 10);
        // 6: the hot chocolate: things dropped on the tripod; the fire starts out.
        yield return "Canvas/6/Pops/-Instruccion";
        yield return "Canvas/6/Pops/-PopCorrecto";
        yield return "Canvas/6/-Actividad/Tripie@0,0";
        yield return "Canvas/6/Actividad/-Fuego";
        y = 20;
        foreach (string o in new[] { "Olla", "Cerillos", "Leche", "Chocolate" })
            yield return "Canvas/6/Actividad/" + o + ":BoxCollider2D@30," + (y -= 10);
        // 7: the answers in Mario's bubble.
        foreach (string o in new[] { "A", "B", "C" }) yield return "Canvas/7/Fondo/GloboMario/" + o + ":Button";
        foreach (string p in new[] { "Instruccion", "PopCorrecto", "PopRuta1", "PopRuta2" }) yield return "Canvas/7/Pops/-" + p;
        // 8: a material dropped on the lid; Pop1 is the instruction, shown from the start.
        yield return "Canvas/8/Pops/Pop1/Ok:Button";
        foreach (string p in new[] { "PopCorrectoA", "PopCorrectoB", "PopIncorrectoA", "PopIncorrectoB" })
            yield return "Canvas/8/Pops/-" + p + "/Ok:Button";
        yield return "Canvas/8/Actividad/Tapa@0,0";
        yield return "Canvas/8/Actividad/Madera:BoxCollider2D@-20,0";
        yield return "Canvas/8/Actividad/Metal:BoxCollider2D@20,0";
        // 9: Pop1 asks the question; the answers' bubble shows later.
        yield return "Canvas/9/Pops/Pop1/Ok:Button";
        yield return "Canvas/9/Pops/-PopCorrecto";
        yield return "Canvas/9/Pops/-PopIncorrecto";
        yield return "Canvas/9/Fondo/-GloboMario";
        // 11: good (S, Sandra) or bad (M, Mario) habits, four rounds.
        yield return "Canvas/11/Pops/Pop1/Ok:Button";
        foreach (string p in new[] { "PopCorrecto", "PopIncorrecto", "PopFin" }) yield return "Canvas/11/Pops/-" + p + "/Ok:Button";
        yield return "Canvas/11/Actividad/S:Button";
        yield return "Canvas/11/Actividad/M:Button";
        // 12: a two-piece jigsaw, each piece dropped on its own place.
        yield return "Canvas/12/Pops/Pop1/Ok:Button";
        yield return "Canvas/12/Pops/-PopFinal/Ok:Button";
        yield return "Canvas/12/Actividad/Rompecabezas/1@-10,0";
        yield return "Canvas/12/Actividad/Rompecabezas/1/Pieza:BoxCollider2D@0,-30";
        yield return "Canvas/12/Actividad/Rompecabezas/2@10,0";
        yield return "Canvas/12/Actividad/Rompecabezas/2/Pieza:BoxCollider2D@0,-30";
        // 13: the store: plants with their prices, shown again under Final once bought.
        yield return "Canvas/13/Fondo/Text:Text";
        yield return "Canvas/13/Fondo/-Globo";
        foreach (var (plant, price) in new[] { ("Girasol", 10), ("Arbol", 20) })
        {
            yield return "Canvas/13/Actividad/Plantas/" + plant + ":Button";
            yield return "Canvas/13/Actividad/Plantas/" + plant + "/Precio:Text=" + price;
            yield return "Canvas/13/-Final/-" + plant;
        }
        yield return "Canvas/13/Pops/-Pop2/Ok:Button";
        // 14: the project: cover, two instruction pops, a menu of scenes.
        yield return "Canvas/14/-Pops";
        yield return "Canvas/14/-Pops2";
        yield return "Canvas/14/Menu/Casa:Button";
        yield return "Canvas/14/-Escenas/-Casa";
        yield return "Canvas/14/-BtnEscenas";
        // 15: the evaluation, one page of five questions for each route, and its results.
        foreach (string e in NodaEvaluacion("Canvas/15")) yield return e;
        // The interface: the two buttons that leave a screen.
        yield return "Canvas/Interfaz/Botones/Inicio:Button";
        yield return "Canvas/Interfaz/Botones/Salir:Button";
    }

    /// <summary>The final evaluation of both Noda ODAs: Pops1 and Pops2 (one a route) each with
    /// a page of questions "1".."5" with options A, B and C, and Terminar; five result rows.</summary>
    static IEnumerable<string> NodaEvaluacion(string screen)
    {
        foreach (string pops in new[] { "Pops1", "Pops2" })
        {
            yield return screen + "/" + pops + "/-Preguntas";
            for (int q = 1; q <= 5; q++)
                foreach (string o in new[] { "A", "B", "C" })
                    yield return screen + "/" + pops + "/Preguntas/" + q + "/" + o + ":Button";
            yield return screen + "/" + pops + "/Preguntas/Terminar:Button";
        }
        for (int q = 1; q <= 5; q++) yield return screen + "/-Resultado/1/" + q;
        yield return screen + "/-PopSalir";
        yield return screen + "/-cortina";
    }

    /// <summary>A Noda root with its children made before anything wakes, as a scene holds them.
    /// Each child is a path ("a/b", made as needed; a name written "-name" starts hidden) with,
    /// optionally, ":Type,Type" (engine components of its last object), "@x,y" (its local
    /// position) and "=text" (its Text).</summary>
    static GameObject NodaRoot(string name, Type[] components, IEnumerable<string> children)
    {
        GameObject root = Root(name);
        root.SetActive(false);
        foreach (string entry in children)
        {
            string spec = entry, text = null;
            int cut = spec.IndexOf('=');
            if (cut >= 0) { text = spec.Substring(cut + 1); spec = spec.Substring(0, cut); }
            string[] at = spec.Split('@');
            string[] types = at[0].Split(':');
            Transform t = root.transform;
            foreach (string part in types[0].Split('/'))
            {
                t = t.Find(part.TrimStart('-'));
                if (part.StartsWith("-")) t.gameObject.SetActive(false);
            }
            if (types.Length > 1)
                foreach (string type in types[1].Split(','))
                    Engine.AddComponent(t.gameObject, typeof(Camera).Assembly.GetTypes().First(x => x.Name == type));
            if (at.Length > 1)
            {
                float[] xy = at[1].Split(',').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                t.localPosition = new Vector3(xy[0], xy[1], 0);
            }
            if (text != null) t.GetComponent<UnityEngine.UI.Text>().text = text;
        }
        foreach (Type type in components) Engine.AddComponent(root, type);
        root.SetActive(true);
        return root;
    }
}
