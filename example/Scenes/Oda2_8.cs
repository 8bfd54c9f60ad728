// ODA 2_8 (the puppy's house): the scene "Oda2_8", named as the station's package. One root with
// two AudioSources (music, effects) and the ODA's scripts (Reto1 first: Reto4 takes its sources);
// its children are Index, Retos, Reto1-Reto4 and Evaluacion, each with a Canvas, and at index 7
// the side menu's canvas. Only what a job needs set beforehand is set: the screens and pop-ups
// that start hidden, the pieces to drag (collider and place) and the places they go.
using System;
using UnityEngine;

public static partial class SceneTable
{
    static void RegisterOda2_8()
    {
        Engine.RegisterScene("Oda2_8", () =>
        {
            Camera();
            Transform oda = Root("Oda2_8", typeof(AudioSource), typeof(AudioSource), typeof(Oda2_8_Reto1), typeof(Oda2_8_Reto2),
                typeof(Oda2_8_Reto3), typeof(Oda2_8_Reto4), typeof(Oda2_8_Evaluacion), typeof(Oda2_8_Menu)).transform;
            void Off(string under, params string[] paths) { foreach (string p in paths) oda.Find(under + p).gameObject.SetActive(false); }
            void Piece(string path, float x, float y) { oda.Find(path).localPosition = new Vector3(x, y, 0); oda.Find(path).gameObject.AddComponent<BoxCollider2D>(); }
            void Place(string path, float x, float y) { oda.Find(path).localPosition = new Vector3(x, y, 0); }

            foreach (string screen in new[] { "Index", "Retos", "Reto1", "Reto2", "Reto3", "Reto4", "Evaluacion" })
                oda.Find(screen + "/Canvas");
            oda.Find("Menu/Menu");
            Off("", "Retos", "Reto1", "Reto2", "Reto3", "Reto4", "Evaluacion");

            // Reto 1: the bubble (pantalla2), the paving (pantalla3), the house (pantalla4), the
            // fence (pantalla5) and the end (pantalla7); each later screen in two versions, "1" and
            // "2". Paving stones and fence pieces lie below their slots ("posAdoquines").
            const string R1 = "Reto1/Canvas/";
            Off(R1, "pantalla2/globo", "pantalla3", "pantalla4", "pantalla5", "pantalla7", "pantalla7/globo");
            foreach (string v in new[] { "1", "2" })
            {
                int fences = v == "1" ? 8 : 10;
                Off(R1 + "pantalla3/" + v + "/", "correcto", "Incorrecto", "cansado", "popListo", "popNo", "adoquines", "piso2",
                    v == "1" ? "animCuadro" : "animTriangulo");
                Off(R1 + "pantalla5/" + v + "/", "correcto", "Incorrecto", "cansado", "popListo", "popNo", "adoquines", "piso2", "animCuadro");
                for (int i = 0; i < fences; i++)
                {
                    if (i < 8)
                    {
                        Place(R1 + "pantalla3/" + v + "/posAdoquines/" + i, -350 + 100 * i, 100);
                        Piece(R1 + "pantalla3/" + v + "/adoquines/" + i, -350 + 100 * i, -250);
                    }
                    Place(R1 + "pantalla5/" + v + "/posAdoquines/" + i, -450 + 100 * i, 100);
                    Piece(R1 + "pantalla5/" + v + "/adoquines/" + i, -450 + 100 * i, -250);
                }
                Piece(R1 + "pantalla4/" + v + "/casas/1", -300, -200);
                Piece(R1 + "pantalla4/" + v + "/casas/2", 300, -200);
                Off(R1 + "pantalla4/" + v + "/", "globo");
                Off(R1, "pantalla3/" + v, "pantalla4/" + v, "pantalla5/" + v);
            }
            Place(R1 + "pantalla4/1/posicion", 0, 100);
            Place(R1 + "pantalla4/2/posiciones/1", -200, 100);
            Place(R1 + "pantalla4/2/posiciones/2", 200, 100);

            // Reto 2: the beds (pantalla8-13), Reto 3: the walks (pantalla14-17), Reto 4: the
            // question and the shop (pantalla18-21); each opens on its first screen.
            Off("Reto2/Canvas/", "pantalla9", "pantalla10", "pantalla11", "pantalla12", "pantalla12/globo", "pantalla13", "pantalla13/globo", "pantalla13/pop");
            Off("Reto3/Canvas/", "pantalla15", "pantalla15.5", "pantalla16", "pantalla17", "pantalla17/globo", "pantalla17/pop");
            Off("Reto4/Canvas/", "pantalla19", "pantalla20", "pantalla20/compra", "pantalla20/continuar", "pantalla20/incorrecto",
                "pantalla21", "pantalla21/globo", "pantalla21/continuar");
            foreach (string v in new[] { "1", "2" })
            {
                Off("Reto2/Canvas/pantalla9/" + v + "/", "correcto", "Incorrecto", "popNo", "popAyuda");
                Off("Reto2/Canvas/pantalla11/" + v + "/", "correcto", "Incorrecto", "popNo");
                Off("Reto3/Canvas/pantalla15/" + v + "/", "correcto", "Incorrecto", "popNo");
                Off("Reto3/Canvas/pantalla16/" + v + "/", "correcto", "Incorrecto", "popNo");
                // The four answers of the pick-two question, each with its highlight first.
                foreach (string answer in new[] { "bien", "bien2", "mal1", "mal2" })
                    Off("Reto3/Canvas/pantalla16/" + v + "/respuestas/" + answer + "/", "marca");
                Off("Reto4/Canvas/pantalla19/" + v + "/", "correcto", "Incorrecto", "pop");
                Off("", "Reto2/Canvas/pantalla9/" + v, "Reto2/Canvas/pantalla11/" + v, "Reto3/Canvas/pantalla15/" + v,
                    "Reto3/Canvas/pantalla16/" + v, "Reto4/Canvas/pantalla19/" + v);
            }
            for (int i = 1; i <= 4; i++) Off("Reto4/Canvas/pantalla21/accesorios/", i.ToString());

            // The evaluation: pantalla24's first two children are the question sets "1" and "2",
            // five questions each, the first one showing.
            foreach (string v in new[] { "1", "2" })
            {
                for (int q = 0; q < 5; q++) oda.Find("Evaluacion/Canvas/pantalla24/" + v + "/" + q);
                Off("Evaluacion/Canvas/pantalla24/" + v + "/", "1", "2", "3", "4");
                Off("Evaluacion/Canvas/pantalla24/", v);
            }
            Off("Evaluacion/Canvas/", "pantalla24/terminar", "pantalla24/popTerminar", "resultados/guardar", "resultados");
        });
    }
}
