// ODA 2_9 (areas of triangles and trapezoids): the scene "Oda2_9", named as the station's package.
// One root with two AudioSources (music, effects) and the ODA's scripts; its first child is the
// Canvas holding index, portada, Reto1-Reto4, RetoFinal and the side menu. Only what a job needs
// set beforehand is set: the screens and pop-ups that start hidden, the pieces to drag or tap
// (collider and place) in the order the scripts index them, their targets, and the questions.
using System;
using UnityEngine;

public static partial class SceneTable
{
    static void RegisterOda2_9()
    {
        Engine.RegisterScene("Oda2_9", () =>
        {
            Camera();
            Transform oda = Root("Oda2_9", typeof(AudioSource), typeof(AudioSource), typeof(Oda2_9_Reto1), typeof(Oda2_9_Reto2),
                typeof(Oda2_9_Reto3), typeof(Oda2_9_Reto4), typeof(Oda2_9_RetoFinal), typeof(Oda2_9_Menu)).transform.Find("Canvas");
            void Off(string under, params string[] paths) { foreach (string p in paths) oda.Find(under + p).gameObject.SetActive(false); }
            void Place(string path, float x, float y) { oda.Find(path).localPosition = new Vector3(x, y, 0); }
            void Piece(string path, float x, float y, Type collider = null)
            {
                Place(path, x, y);
                oda.Find(path).gameObject.AddComponent(collider ?? typeof(BoxCollider2D));
            }

            foreach (string screen in new[] { "index", "portada", "Reto1", "Reto2", "Reto3", "Reto4", "RetoFinal", "Menu" }) oda.Find(screen);
            Off("", "portada", "Reto1", "Reto2", "Reto3", "Reto4", "RetoFinal");

            // Reto 1: a figure to assemble (pantalla2) and a trapezoid (pantalla4), each in two
            // versions whose pieces lie below the outline ("cuadroBase"). By index, version1/2 of
            // pantalla2 hold a background, the two right pieces, the outline, eight wrong pieces
            // and a frame; of pantalla4, version1 holds a background, three right pieces, the
            // outline, four wrong ones (the last two polygons) and a frame, version2 a background,
            // four right pieces (the 2nd and 4th polygons), three wrong ones, the outline, a frame.
            const string R1 = "Reto1/";
            foreach (string v in new[] { "version1", "version2" })
            {
                string p2 = R1 + "pantalla2/" + v + "/";
                oda.Find(p2 + "fondo");
                for (int i = 1; i <= 2; i++)
                {
                    Transform right = new GameObject("bien", typeof(BoxCollider2D)).transform;
                    right.SetParent(oda.Find(R1 + "pantalla2/" + v), false);
                    right.localPosition = new Vector3(-550 + 100 * i, -250, 0);
                }
                Place(p2 + "cuadroBase", 0, 150);
                for (int i = 1; i <= 8; i++) Piece(p2 + "mal" + i, -250 + 100 * i, -250);
                oda.Find(p2 + "marco");
                string p4 = R1 + "pantalla4/" + v + "/";
                oda.Find(p4 + "fondo");
                if (v == "version1")
                {
                    for (int i = 1; i <= 3; i++) Piece(p4 + "bien" + i, -550 + 100 * i, -250);
                    Place(p4 + "cuadroBase", 0, 150);
                    for (int i = 1; i <= 4; i++) Piece(p4 + "mal" + i, -150 + 100 * i, -250, i > 2 ? typeof(PolygonCollider2D) : null);
                }
                else
                {
                    for (int i = 1; i <= 4; i++) Piece(p4 + "bien" + i, -550 + 100 * i, -250, i % 2 == 0 ? typeof(PolygonCollider2D) : null);
                    foreach (int i in new[] { 1, 2, 4 }) Piece(p4 + "mal" + i, -50 + 100 * i, -250);
                    Place(p4 + "cuadroBase", 0, 150);
                }
                oda.Find(p4 + "marco");
            }
            Off(R1, "pantalla2", "pantalla3", "pantalla4", "pantalla5", "pantalla5/pop");
            foreach (string p in new[] { "pantalla2/", "pantalla4/" })
                Off(R1 + p, "version1", "version2", "popFichas", "popReint", "popSorpresa", "popSorpresa/cajaAbierta",
                    "popSorpresa/globo", "popSorpresa/globo/formula", "popSorpresa/btnAceptar");

            // Reto 2: the robot in two versions; each of its three broken parts (a head, a hand or
            // the body, a foot) comes with a base, measures and three pieces below it.
            string[][] parts = { new[] { "cabezaMal", "manoMal", "pieMal" }, new[] { "manoMal", "cuerpoMal", "pieMal" } };
            for (int v = 0; v < 2; v++)
            {
                string p = "Reto2/pantalla1/version" + (v + 1) + "/";
                Off(p, "robotDes");
                for (int part = 1; part <= 3; part++)
                {
                    Place(p + parts[v][part - 1], -250 + 250 * (part - 1), 200);
                    Off(p, parts[v][part - 1], "base" + part, "medida" + part, "medidas" + part);
                    Piece(p + "mal" + part + "1", -300, -300);
                    Piece(p + "mal" + part + "2", 0, -300);
                    Piece(p + "bien" + part, 300, -300);
                    Off(p, "mal" + part + "1", "mal" + part + "2", "bien" + part);
                }
            }
            Off("Reto2/", "pantalla1/version1", "pantalla1/version2", "pantalla1/pop", "pantalla1/popFichas", "pantalla1/popReint",
                "pantalla2", "pantalla2/pop");

            // Reto 3: three rounds of three figures a version, dropped into the basket ("canasta2").
            string[][] figures =
            {
                new[] { "img11bien", "img12", "img13bien", "img21bien", "img22bien", "img23", "img31", "img32bien", "img33bien" },
                new[] { "img11", "img12bien", "img13bien", "img21bien", "img22bien", "img23", "img31bien", "img32bien", "img33" },
            };
            for (int v = 0; v < 2; v++)
                for (int i = 0; i < 9; i++) Piece("Reto3/pantalla2/version" + (v + 1) + "/" + figures[v][i], -300 + 300 * (i % 3), -200);
            Place("Reto3/pantalla2/canasta2", 0, 200);
            Off("Reto3/", "pantalla1/pop", "pantalla2", "pantalla2/version1", "pantalla2/version2", "pantalla2/popReint",
                "pantalla2/popFichas", "pantalla3", "pantalla3/pop");

            // Reto 4: ten falling figures a version, six of them right; the end screen's first
            // child tells that all were found, its second that some were missed.
            for (int v = 1; v <= 2; v++)
                for (int i = 1; i <= 10; i++)
                {
                    string figure = "Reto4/pantalla2/version" + v + "/figura" + i + (i <= 6 ? "bien" : "");
                    Piece(figure, 0, 600);
                    Off("", figure);
                }
            oda.Find("Reto4/pantalla3/encontradas");
            oda.Find("Reto4/pantalla3/faltantes");
            Off("Reto4/", "pantalla1/pop", "pantalla2", "pantalla2/pop", "pantalla2/popTiempo", "pantalla2/popTiempo/pop",
                "pantalla3", "pantalla3/encontradas", "pantalla3/faltantes", "pantalla3/pop");

            // The final challenge: ten questions (five are asked), each with its text and three answers.
            for (int q = 0; q < 10; q++)
            {
                oda.Find("RetoFinal/pop/" + q + "/pregunta").gameObject.AddComponent<UnityEngine.UI.Text>().text = "Pregunta " + (q + 1);
                Off("RetoFinal/pop/", q.ToString());
            }
            Off("RetoFinal/", "calificaciones", "btnTerminar", "cortina");
        });
    }
}
