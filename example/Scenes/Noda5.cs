// ODA 2-5 (kingdoms, biodiversity, food chains), package "Oda2_5": one root whose scripts reach
// every screen through Canvas/<n>; the menu takes the screen scripts by position (screen n =
// component n-3). The children are written as for NodaRoot (Noda3.cs).
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneTable
{
    static void RegisterNoda5()
    {
        Engine.RegisterScene("Oda2_5", () =>
        {
            Camera();
            NodaRoot("Noda5", new[] { typeof(AudioSource), typeof(AudioSource), typeof(Noda5RMenu), typeof(Noda5SMarcador),
                typeof(Noda5TInterfaz), typeof(Noda5QAnimateText), typeof(Noda5APantalla3), typeof(Noda5BPantalla4),
                typeof(Noda5CPantalla5), typeof(Noda5DPantalla6), typeof(Noda5EPantalla7), typeof(Noda5FPantalla8),
                typeof(Noda5GPantalla9), typeof(Noda5Pantalla10), typeof(Noda5Pantalla11), typeof(Noda5Pantalla12),
                typeof(Noda5Pantalla13), typeof(Noda5Pantalla14), typeof(Noda5Pantalla15), typeof(Noda5Pantalla16),
                typeof(Noda5Pantalla17), typeof(Noda5Pantalla18), typeof(Noda5Pantalla19), typeof(Noda5Pantalla20) },
                Noda5Children());
        });
    }

    static IEnumerable<string> Noda5Children()
    {
        // The cover (1) lies over the challenge menu (2), which is live at Start so that the menu
        // finds its Retos buttons; every other screen starts hidden.
        yield return "Canvas:Canvas";
        yield return "Canvas/1";
        foreach (string b in new[] { "Reto1", "Reto2", "Reto3", "Reto4", "Proyecto", "RetoFinal" })
            yield return "Canvas/2/Retos/" + b + ":Button";
        for (int n = 3; n <= 20; n++) yield return "Canvas/-" + n;
        // 3: the grandfather's bubble shows once the boy has spoken.
        yield return "Canvas/3/-GloboAbuelo";
        // 4: the boy's bubble shows after the quiz; the things to tap, one a kingdom.
        yield return "Canvas/4/-GloboNino";
        yield return "Canvas/4/Pops/-PopUp1/Ok:Button";
        foreach (string o in new[] { "Ardilla", "Queso", "Flores", "Hongo", "Amebas" }) yield return "Canvas/4/Actividad/" + o + ":Image";
        // 5: where to travel.
        yield return "Canvas/5/Actividad/Selva:Button";
        yield return "Canvas/5/Actividad/Desierto:Button";
        foreach (string p in new[] { "PopFinal", "PopIncorrecto" }) yield return "Canvas/5/Pops/-" + p + "/Ok:Button";
        // 6: the boy's line, then the closing pop.
        yield return "Canvas/6/Pops/-PopFinal/Ok:Button";
        // 7: the animals of each route's riddles.
        foreach (string a in new[] { "Guacamaya", "Lobo", "Jaguar", "Coyote" }) yield return "Canvas/7/-Ruta1/" + a + ":Button";
        foreach (string a in new[] { "Lobo", "Coyote", "Oso", "Aguila" }) yield return "Canvas/7/-Ruta2/" + a + ":Button";
        foreach (string p in new[] { "PopRetro", "PopFinal" }) yield return "Canvas/7/Pops/-" + p + "/Ok:Button";
        // 8: the map; seven animals, five of them shown by the version drawn, moved off the map by
        // the earthquake.
        yield return "Canvas/8/Pops/PopUp1/Ok:Button";
        foreach (string p in new[] { "PopUp2", "PopFinal" }) yield return "Canvas/8/Pops/-" + p + "/Ok:Button";
        yield return "Canvas/8/Mexico@0,0";
        string[] animales = { "Jaguar", "Ajolote", "Quetzal", "Tortuga", "Lobo", "Oso", "Aguila" };
        for (int i = 0; i < animales.Length; i++)
        {
            yield return "Canvas/8/AnimalesMexico/" + animales[i];
            yield return "Canvas/8/-AnimalesMovidos/" + animales[i] + ":BoxCollider2D@" + (20 * i - 60) + ",40";
        }
        // 9: each item dropped on its same-named place (a place holds its label until filled).
        foreach (string r in new[] { "Ruta0", "Ruta1" })
            foreach (var (lugar, x) in new[] { ("Selva", -10), ("Desierto", 10) })
            {
                yield return "Canvas/9/Actividad/-" + r + "/" + lugar + ":Image@" + x + ",20";
                yield return "Canvas/9/Actividad/" + r + "/" + lugar + "/Etiqueta";
            }
        yield return "Canvas/9/Actividad/Opciones/Selva:BoxCollider2D@-30,-20";
        yield return "Canvas/9/Actividad/Opciones/Desierto:BoxCollider2D@30,-20";
        foreach (string p in new[] { "PopError", "PopFinal" }) yield return "Canvas/9/Pops/-" + p + "/Ok:Button";
        // 10: the backpack; four things it needs and one harmful.
        yield return "Canvas/10/Pops/PopUp1/Ok:Button";
        foreach (string p in new[] { "PopError", "PopFinal" }) yield return "Canvas/10/Pops/-" + p + "/Ok:Button";
        yield return "Canvas/10/Mochila@0,0";
        int x10 = -40;
        foreach (string o in new[] { "Semillas", "Maletín veterinario", "Bolsa", "Extintor", "Hacha" })
            yield return "Canvas/10/Objetos/" + o + ":BoxCollider2D@" + (x10 += 15) + ",-30";
        // 11: the missions, one a food chain.
        foreach (string m in new[] { "1", "2", "3", "4" }) yield return "Canvas/11/Misiones/" + m + ":Button";
        // 12-15: each chain's animals, prey first.
        var cadenas = new[] { ("12", "Conejo", "Serpiente", "Aguila"), ("13", "Camaron", "PezEspada", "Ballena"),
            ("14", "Insecto", "Raton", "Zorro"), ("15", "Oveja", "Zorro", "Leon") };
        foreach (var (n, a, b, c) in cadenas)
        {
            yield return "Canvas/" + n + "/Actividad/" + a + ":BoxCollider2D@-20,0";
            yield return "Canvas/" + n + "/Actividad/" + b + ":BoxCollider2D@0,0";
            yield return "Canvas/" + n + "/Actividad/" + c + ":BoxCollider2D@20,0";
            yield return "Canvas/" + n + "/Pops/-PopError/Ok:Button";
        }
        yield return "Canvas/15/Pops/-PopFinal/Ok:Button";
        // 16: the shop: an animal, then its food, then a helper, each with its price in stars.
        foreach (var (fila, cosas) in new[] { ("Animales", new[] { ("Aguila", 10), ("Jaguar", 12) }),
            ("-Comida", new[] { ("Aguila", 4), ("Jaguar", 4) }), ("-Personas", new[] { ("Veterinario", 6), ("Biologa", 6) }) })
            foreach (var (cosa, precio) in cosas)
            {
                yield return "Canvas/16/Actividad/" + fila + "/" + cosa + ":Button";
                yield return "Canvas/16/Actividad/" + fila.TrimStart('-') + "/" + cosa + "/Precio:Text=" + precio;
            }
        foreach (string p in new[] { "PopComida", "PopComida2", "PopPersonas" }) yield return "Canvas/16/Pops/-" + p + "/Ok:Button";
        // 18: the shelter's sign, the chosen animal and its food, the dragged copy and the timer.
        yield return "Canvas/18/Actividad/Letrero/Texto:Text";
        foreach (string a in new[] { "Aguila", "Jaguar" })
        {
            yield return "Canvas/18/Actividad/Animales/-" + a + "@0,30";
            yield return "Canvas/18/Actividad/Comida/-" + a + ":BoxCollider2D@-30,-30";
        }
        yield return "Canvas/18/Actividad/Obj@30,-30";
        yield return "Canvas/18/Pops/PopUp1/Ok:Button";
        yield return "Canvas/18/Pops/-PopFinal/Ok:Button";
        // 19: the evaluation.
        foreach (string e in NodaEvaluacion("Canvas/19")) yield return e;
        // 20: the project: a cover over two pages, then the buttons that page through them.
        yield return "Canvas/20/Portada";
        yield return "Canvas/20/Pops/1";
        yield return "Canvas/20/Pops/-2";
        yield return "Canvas/20/Pops/Siguiente:Button";
        yield return "Canvas/20/Pops/-Anterior:Button";
        yield return "Canvas/20/Pops/-Terminar:Button";
        // The interface: the two buttons that leave a screen.
        yield return "Canvas/Interfaz/Botones/Inicio:Button";
        yield return "Canvas/Interfaz/Botones/Salir:Button";
    }
}
