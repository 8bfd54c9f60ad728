// ODA 2_6 (fables), the station package "Oda2_6": one root with the ODA's scripts and the two
// AudioSources they index (music, effects). Reto 3, Reto 4 and the evaluation start disabled:
// the challenge menu enables each one as it opens it (and the evaluation's Start plays its
// music). Its first child is the canvas with the panels; the rest is made blank by the stand-in.
using UnityEngine;

public static partial class SceneTable
{
    static void RegisterOda2_6()
    {
        Engine.RegisterScene("Oda2_6", () =>
        {
            Camera();
            GameObject root = Root("Oda2_6", typeof(AudioSource), typeof(AudioSource), typeof(Oda2_6Reto1),
                typeof(Oda2_6Menu), typeof(Oda2_6Reto2), typeof(Oda2_6Reto3), typeof(Oda2_6Reto4), typeof(Oda2_6RetoFinal));
            root.GetComponent<Oda2_6Reto3>().enabled = false;
            root.GetComponent<Oda2_6Reto4>().enabled = false;
            root.GetComponent<Oda2_6RetoFinal>().enabled = false;

            // A piece to drag: its collider covers one world unit (the canvas is in world units).
            void Piece(Transform parent, string name, float x, float y)
            {
                Add(parent, name, true, x, y, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = Vector2.one;
            }
            // Hidden children of a screen (pop-ups, feedback), and a hidden "retro" under one with
            // one hidden note per answer.
            void Hidden(Transform parent, params string[] names) { foreach (string name in names) Add(parent, name, false); }
            void Notes(Transform parent, int count)
            {
                Transform retro = Add(parent, "retro");
                for (int i = 0; i < count; i++) Add(retro, i.ToString(), false);
            }

            // The canvas; only the index shows at first, the menu's extra panels are hidden.
            Transform canvas = Add(root.transform, "Canvas", true, 0, 0, typeof(Canvas));
            Add(canvas, "Index");
            Transform[] panels = new Transform[7];
            string[] names = { "Retos", "Reto1", "Reto2", "Reto3", "Reto4", "Evaluacion", "Menu" };
            for (int i = 0; i < names.Length; i++) panels[i] = Add(canvas, names[i], false);
            Transform fondo = Add(panels[6], "fondo", false);
            Hidden(fondo, "ficha", "glosario", "creditos");

            // Reto 1, screen 3: the balloon and the pop-up that open later.
            Transform reto1 = panels[1];
            Hidden(Add(reto1, "pantalla3"), "globo", "pop");
            // Screen 4, in two variants: four puzzles of paper strips (templates "0"-"3", only the
            // first shown) with their pieces in a row, the ten places above them, and the feedback.
            Transform p4 = Add(reto1, "pantalla4", false);
            int[][] pieces = { new[] { 5, 7, 7, 10 }, new[] { 10, 5, 7, 10 } };
            for (int v = 0; v < 2; v++)
            {
                Transform variant = Add(p4, (v + 1).ToString(), false);
                Hidden(variant, "correcto", "intento", "terminar");
                Notes(Add(variant, "incorrecto", false), 4);
                Transform papeles = Add(variant, "papeles"), posiciones = Add(variant, "posiciones");
                for (int j = 0; j < 4; j++)
                {
                    Transform puzzle = Add(papeles, j.ToString(), j == 0);
                    for (int k = 0; k < pieces[v][j]; k++) Piece(puzzle, k.ToString(), -13.5f + 3 * k, -5);
                }
                for (int k = 0; k < 10; k++) Add(posiciones, k.ToString(), true, -13.5f + 3 * k, 5);
            }
            // Screen 5, in two variants: the four monkeys to seat on the four benches above them.
            Transform p5 = Add(reto1, "pantalla5", false);
            for (int v = 1; v <= 2; v++)
            {
                Transform variant = Add(p5, v.ToString(), false);
                Hidden(variant, "terminar");
                Notes(Add(variant, "correcto", false), 4);
                Notes(Add(variant, "incorrecto", false), 4);
                Transform changos = Add(variant, "changos"), bancas = Add(variant, "bancas");
                for (int k = 0; k < 4; k++)
                {
                    Piece(changos, k.ToString(), -9 + 6 * k, -8);
                    Add(bancas, k.ToString(), true, -9 + 6 * k, 8);
                }
            }

            // Reto 2: the text-type question, then two table questions, each in two variants.
            Transform reto2 = panels[2];
            Transform p6 = Add(reto2, "pantalla6");
            Hidden(p6, "globo", "explosion", "conejos");
            Transform ninos = Add(p6, "niños");
            for (int i = 0; i < 3; i++) Hidden(Add(ninos, "niño" + i), "conejo");
            foreach (string screen in new[] { "pantalla7", "pantalla8" })
            {
                Transform s = Add(reto2, screen, false);
                for (int v = 1; v <= 2; v++)
                {
                    Transform variant = Add(s, v.ToString(), false);
                    Hidden(variant, "correcto", "incorrecto");
                    string[] answers = screen == "pantalla8" ? new[] { "mal", "bien", "mal1" } : v == 1 ? new[] { "mal", "correcta" } : new[] { "mal", "correcta1", "correcta2" };
                    foreach (string answer in answers) Hidden(Add(variant, answer), "marca");
                }
            }

            // Reto 3: screens 9 to 12 in two variants, with the pop-ups and buttons shown later.
            Transform reto3 = panels[3];
            for (int n = 9; n <= 12; n++)
            {
                Transform s = Add(reto3, "pantalla" + n, n == 9);
                for (int v = 1; v <= 2; v++)
                {
                    Transform variant = Add(s, v.ToString(), false);
                    if (n == 9) Hidden(variant, "pop", "correcto", "incorrecto");
                    if (n == 10) Hidden(variant, "pregunta", "pop", "correcto", "incorrecto");
                    if (n == 11) Hidden(variant, "continuar");
                    if (n == 12) Hidden(variant, "globo", "continuar");
                }
            }

            // Reto 4: buying tips (screen 13), then the cards to place (screen 15).
            Transform reto4 = panels[4];
            Hidden(Add(reto4, "pantalla13"), "consejo", "Incorrecto");
            Transform p15 = Add(reto4, "pantalla15", false);
            Hidden(p15, "terminar");
            Transform cards = Add(p15, "papeles"), places = Add(p15, "posiciones");
            for (int k = 1; k <= 4; k++) Piece(cards, k.ToString(), -7.5f + 3 * k, -5);
            for (int k = 1; k <= 3; k++) Add(places, k.ToString(), true, -6 + 3 * k, 5);

            // The evaluation: nine questions "0"-"8" shown one at a time, each with its right and
            // wrong answers; the results (a mark, a tick or a cross and points per answer).
            Transform evaluacion = panels[5];
            Transform preguntas = Add(evaluacion, "preguntas");
            for (int q = 0; q < 9; q++)
            {
                Transform question = Add(preguntas, q.ToString(), false);
                Add(question, "Text");
                foreach (string answer in new[] { "bien", "mal1", "mal2" }) Add(Add(question, answer), "Text");
            }
            Hidden(evaluacion, "terminar", "inicio", "guardar", "evaluacion");
            Transform respuestas = Add(Add(evaluacion, "resultados", false), "respuestas");
            for (int a = 0; a < 5; a++)
            {
                Transform answer = Add(respuestas, a.ToString());
                Hidden(answer, "correcto", "incorrecto");
                Add(answer, "puntos");
            }
        });
    }
}
