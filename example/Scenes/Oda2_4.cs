// ODA 2_4 (mixtures), the station package "Oda2_4": one root with the ODA's scripts and the two
// AudioSources they index (music, effects). The scripts reach its panels by child index (index,
// portada, Reto1-4, RetoFinal, Proyecto, each with its canvas first) and many pieces by index too,
// so those are laid out here in order; everything else is made blank by the stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneTable
{
    static void RegisterOda2_4()
    {
        Engine.RegisterScene("Oda2_4", () =>
        {
            Camera();
            GameObject root = Root("Oda2_4", typeof(AudioSource), typeof(AudioSource), typeof(Oda2_4Reto1),
                typeof(Oda2_4Reto2), typeof(Oda2_4Reto3), typeof(Oda2_4RetoFinal), typeof(Oda2_4TProyecto));

            // A piece to drag (its collider), hidden until its stage.
            Transform Piece(Transform parent, string name, float x, float y, bool active = false)
            {
                return Add(parent, name, active, x, y, typeof(BoxCollider2D));
            }
            // A side menu: its button, the buttons "1"-"4" (fact sheet, glossary, credits, home) and
            // the hidden panel that shows the first three, closed by "zona" (child 4).
            void Menu(Transform parent, string name)
            {
                Transform menu = Add(parent, name);
                Add(menu, "btnMenu");
                Transform buttons = Add(menu, "desplegable");
                for (int i = 1; i <= 4; i++) Add(buttons, i.ToString());
                Transform fondo = Add(menu, "fondo", false);
                Add(fondo, "imagen");
                foreach (string panel in new[] { "ficha", "glosario", "creditos" }) Add(fondo, panel, false);
                Add(fondo, "zona");
            }

            // The panels in their order, each with its canvas; only the index shows at first.
            var panels = new Dictionary<string, Transform>();
            foreach (string panel in new[] { "index", "portada", "Reto1", "Reto2", "Reto3", "Reto4", "RetoFinal", "Proyecto" })
                panels[panel] = Add(Add(root.transform, panel, panel == "index"), "Canvas", true, 0, 0, typeof(Canvas));

            // The cover: the challenge buttons 1-6 (named as the panels they open) and its menu (8).
            Transform cover = panels["portada"];
            foreach (string button in new[] { "fondo", "Reto1", "Reto2", "Reto3", "Reto4", "Proyecto", "RetoFinal", "titulo" })
                Add(cover, button);
            Menu(cover, "Menu");

            // Reto 1 is one screen whose pieces the script takes by index: the utensils and the
            // magnet, the dissolving test (the glass, the test items, the answers), the dinner's
            // food and dishes, and the pop-ups, all hidden until their stage.
            Transform p1 = Add(panels["Reto1"], "pantalla1");
            Menu(panels["Reto1"], "Menu1");
            var named = new Dictionary<int, string>
            {
                [6] = "cuchillo", [8] = "cuchara", [9] = "tazon", [10] = "tenedor", [13] = "iman", [22] = "lupa",
                [23] = "estrellas", [24] = "pop1", [25] = "pop2", [26] = "popP1", [27] = "popImantacion",
                [29] = "soluble", [30] = "insoluble", [31] = "vasoAgua", [55] = "popMezclas", [56] = "popRetroMezcla",
                [57] = "tazonGrande2", [72] = "taza", [74] = "vaso", [75] = "tazonGrande", [76] = "popComida",
                [77] = "popFinalComida",
            };
            string[] tested = { "aceite", "arroz", "cafe", "azucar", "lentejas", "chocolate", "cafe", "arroz" };
            string[] food = { "fresas", "frambuesas", "melon", "kiwi", "aguaCom", "jitomate", "brocoli", "calabazas",
                "zanahorias", "jugo", "azucar", "cafe", "cereal", "lecheCom", null, "jugoNaranja" };
            // Where the utensils (6, 8-10), the magnet (13), the utensils' places when found (14-17)
            // and their other layout (18-21), the glass (31), the test items (32-47, even) and
            // the dinner's bowl, glass and cup (75, 74, 72) lie; the food (58-73) lies in two rows.
            var at = new Dictionary<int, Vector2>
            {
                [6] = new Vector2(-600, 300), [8] = new Vector2(-400, 300), [9] = new Vector2(-200, 300),
                [10] = new Vector2(0, 300), [13] = new Vector2(600, 300), [31] = new Vector2(600, -100),
                [72] = new Vector2(-300, 150), [74] = new Vector2(0, 150), [75] = new Vector2(300, 150),
            };
            for (int i = 14; i < 22; i++) at[i] = new Vector2(-600 + 200 * ((i - 14) % 4), i < 18 ? 500 : 100);
            for (int i = 32; i < 48; i += 2) at[i] = new Vector2(-600 + 200 * ((i - 32) / 2 % 4), -100);
            for (int i = 58; i < 74; i++) if (i != 72) at[i] = new Vector2(-700 + 150 * ((i - 58) % 8), i < 66 ? -300 : -450);
            for (int i = 0; i < 78; i++)
            {
                string name = named.TryGetValue(i, out string n) ? n : "GameObject";
                if (i >= 32 && i < 48 && i % 2 == 0) name = tested[(i - 32) / 2];
                if (i >= 58 && i < 74 && food[i - 58] != null) name = food[i - 58];
                Vector2 place = at.TryGetValue(i, out Vector2 v) ? v : Vector2.zero;
                if (i == 13 || Array.IndexOf(tested, name) >= 0 || Array.IndexOf(food, name) >= 0) Piece(p1, name, place.x, place.y);
                else Add(p1, name, i < 22 || i == 23, place.x, place.y);
            }
            foreach (string pop in new[] { "popHete", "popFinalReto", "globoGrandeM", "globoGrandeC", "picnic" })
                Add(p1, pop, false);
            // The picnic's baskets (heterogeneous, homogeneous) and the dishes to sort into them.
            Add(p1, "canasta1B", false, -400, 150);
            Add(p1, "canasta2B", false, 400, 150);
            string[] dishes = { "ensaladaF", "sopaVerdura", "aguaL", "cafeM", "cerealM", "aguaN" };
            for (int i = 0; i < dishes.Length; i++) Piece(p1, dishes[i], -600 + 200 * i, 450);

            // Reto 2, screen 1: the separating tools (children 18-20, shown with the table), the
            // table to drop them on and the mixtures, one shown at a time.
            Transform r2p1 = Add(panels["Reto2"], "pantalla1"), r2p2 = Add(panels["Reto2"], "pantalla2", false);
            Menu(panels["Reto2"], "Menu");
            for (int i = 0; i < 25; i++)
            {
                string tool = i == 18 ? "colador" : i == 19 ? "escurridor" : i == 20 ? "decantador" : null;
                if (tool != null) Piece(r2p1, tool, -400 + 200 * (i - 18), -300);
                else Add(r2p1, "GameObject", i < 18);
            }
            Add(r2p1, "objetoBase", false, 0, 100);
            foreach (string pop in new[] { "popUpInicial", "popUpRetros1", "pop1", "te", "pasta", "aguaAceite", "aguaArroz", "vino", "aguaAvena" })
                Add(r2p1, pop, false);
            // Screen 2, the maze: the dog (a body without gravity), its leash to pull and the food.
            foreach (string pop in new[] { "pop1", "popUpInicial", "popUpRetros1", "popUpTamizar", "popUpFinal", "pop3", "perro2" })
                Add(r2p2, pop, false);
            Piece(r2p2, "correa", -300, 0);
            Add(r2p2, "perrito", false, -300, 0, typeof(Rigidbody2D));
            Add(r2p2, "croquetas", false, -150, 0);

            // Reto 3: the balloon, the pop-ups, the two tables and the drops to answer with.
            Transform r3p1 = Add(panels["Reto3"], "pantalla1");
            Menu(panels["Reto3"], "Menu");
            foreach (string pop in new[] { "pop1", "pop", "popFinal", "tabla1", "tabla2" })
                Add(r3p1, pop, false);
            for (int i = 1; i <= 4; i++) { Add(r3p1, "gotaF" + i, false); Add(r3p1, "gotaT" + i, false); }

            // The final evaluation: two versions of five questions (the first shown), each with
            // its options 1-3 whose labels are named "1"-"3"; then the results screen.
            Transform e1 = Add(panels["RetoFinal"], "pantalla1"), e2 = Add(panels["RetoFinal"], "pantalla2", false);
            Add(e1, "fondo");
            Transform versions = Add(e1, "versiones");
            for (int v = 1; v <= 2; v++)
            {
                Transform version = Add(versions, "version" + v);
                for (int q = 1; q <= 5; q++)
                {
                    Transform question = Add(version, "p" + q, q == 1);
                    Add(question, "Text");
                    for (int o = 1; o <= 3; o++) Add(Add(question, "opcion" + o), o.ToString());
                }
            }
            Add(e1, "siguiente"); Add(e1, "atras");
            foreach (string part in new[] { "fondo", "titulo", "calificacion", "retros", "terminar", "texto" }) Add(e2, part);
            Transform end = Add(e2, "fin", false);
            foreach (string part in new[] { "fondo", "titulo", "texto", "inicio", "proyecto" }) Add(end, part);
            Add(e2, "cortina", false);

            // The project: the recipe book opens later; a recipe sheet shows one picture at a time.
            Transform pr = Add(panels["Proyecto"], "pantalla1");
            Menu(panels["Proyecto"], "Menu");
            foreach (string part in new[] { "receAbierto", "BtnRegresar", "hoja" }) Add(pr, part, false);
            foreach (string picture in new[] { "licuado", "malteada", "jugo", "fresa", "piña", "chocolate" })
                Add(pr.Find("hoja"), picture, false);
        });
    }
}
