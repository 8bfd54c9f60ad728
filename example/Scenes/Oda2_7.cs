// ODA 2_7 (nutrients and healthy eating): the scene "Oda2_7", named as the station's package.
// One root with two AudioSources (music, effects) and the ODA's scripts; its children by index are
// 0 index, 1 portada, 2-6 the challenges (3 and 6 have no script), 7 the project, each with its
// Canvas first. Only what a job needs set beforehand is set: the screens and pop-ups that start
// hidden, the falling foods and the drag pieces (collider and place), and their drop targets.
using System;
using UnityEngine;

public static partial class SceneTable
{
    static void RegisterOda2_7()
    {
        Engine.RegisterScene("Oda2_7", () =>
        {
            Camera();
            Transform oda = Root("Oda2_7", typeof(AudioSource), typeof(AudioSource), typeof(Oda2_7_Reto1),
                typeof(Oda2_7_Reto2), typeof(Oda2_7_Reto4), typeof(Oda2_7_Proyecto)).transform;
            void Off(params string[] paths) { foreach (string p in paths) oda.Find(p).gameObject.SetActive(false); }
            void At(string path, float x, float y) { oda.Find(path).localPosition = new Vector3(x, y, 0); }
            void Piece(string path, float x, float y) { At(path, x, y); oda.Find(path).gameObject.AddComponent<BoxCollider2D>(); }

            foreach (string screen in new[] { "index", "portada", "reto1", "reto2", "reto3", "reto4", "retoFinal", "proyecto" })
                oda.Find(screen + "/Canvas");
            Off("portada", "reto1", "reto2", "reto3", "reto4", "retoFinal", "proyecto");

            // Reto 1: the dialogue (pantalla1), then the game (pantalla2), where 48 foods fall from
            // "version1": the names the taps accept, one food each.
            // Each star counter holds an icon and then its Text (read both by index and by name).
            foreach (string p in new[] { "pantalla1", "pantalla2" }) { oda.Find("reto1/Canvas/" + p + "/estrellas/icono"); oda.Find("reto1/Canvas/" + p + "/estrellas/Text"); }
            Off("reto1/Canvas/pantalla1/pop1", "reto1/Canvas/pantalla1/pop2", "reto1/Canvas/pantalla2",
                "reto1/Canvas/pantalla2/popNutrimentos", "reto1/Canvas/pantalla2/popTerminar/btnVolver",
                "reto1/Canvas/pantalla2/popTerminar/btnSeguir", "reto1/Canvas/pantalla2/popTerminar/btnAceptar",
                "reto1/Canvas/pantalla2/popTerminar", "reto1/Canvas/pantalla2/popFinal");
            foreach (string food in new[] { "bimbo", "cereal", "pasta", "arroz", "platoCereal", "bolillo", "tortillas", "sopaLetras",
                "tostadas", "harina", "sandwich", "uvas", "pera", "manzana", "jitomate", "lechuga", "zanahoria", "ciruela", "durazno",
                "brocoli", "chayote", "aguacate", "canola", "aceiteCoco", "almendras", "cacahuates", "chicharron", "tocino", "mojarra",
                "mayonesa", "nuez", "leche", "yogur", "bistec", "chuleta", "pollo", "huevos", "queso", "pechuga", "col", "papas",
                "champs", "platano", "sal", "calabaza", "cebolla", "chicharos", "ejotes" })
                Piece("reto1/Canvas/pantalla2/version1/" + food, 0, 600);

            // Reto 2: the plate (pantalla2) and the basket (pantalla3), each with a shelf of foods
            // below and its drop target above.
            foreach (string p in new[] { "pantalla1", "pantalla2", "pantalla3" }) oda.Find("reto2/Canvas/" + p);
            Off("reto2/Canvas/pantalla1/pop1", "reto2/Canvas/pantalla1/pop2", "reto2/Canvas/pantalla1/popUpInicial",
                "reto2/Canvas/pantalla2", "reto2/Canvas/pantalla3");
            string[] plate = { "carne", "vegetales", "pasta", "galletas", "frutas" }, basket = { "carne", "vegetales", "pasta", "pastel", "frutas" };
            for (int i = 0; i < 5; i++)
            {
                Piece("reto2/Canvas/pantalla2/" + plate[i], -300 + 150 * i, -250);
                Piece("reto2/Canvas/pantalla3/" + basket[i], -300 + 150 * i, -250);
            }
            At("reto2/Canvas/pantalla2/objetoBase", 0, 150);
            At("reto2/Canvas/pantalla3/canasta", 0, 150);
            foreach (string p in new[] { "pantalla2", "pantalla3" })
                Off("reto2/Canvas/" + p + "/popRetro/btnAceptar", "reto2/Canvas/" + p + "/popRetro/btnReintentar",
                    "reto2/Canvas/" + p + "/popRetro/btnSeguir", "reto2/Canvas/" + p + "/popRetro");
            Off("reto2/Canvas/pantalla3/popUpFinal");

            // Reto 4: the menu (pantalla2: a background, then the slots c1-c6 and b1-b2 by index, and
            // the dishes and drinks to drag into them) and the star shop (pantalla3).
            foreach (string p in new[] { "pantalla1", "pantalla2", "pantalla3" }) oda.Find("reto4/Canvas/" + p);
            oda.Find("reto4/Canvas/pantalla2/fondo");
            string[] slots = { "c1", "c2", "c3", "c4", "c5", "c6", "b1", "b2" };
            for (int i = 0; i < 8; i++) At("reto4/Canvas/pantalla2/" + slots[i], i < 6 ? -375 + 150 * i : -150 + 300 * (i - 6), i < 6 ? 250 : 100);
            string[] dishes = { "comida_sopa", "comida_sanwich", "comida", "comida", "comida", "comida", "bebida", "bebida" };
            for (int i = 0; i < 8; i++)
            {
                Transform dish = new GameObject(dishes[i], typeof(BoxCollider2D)).transform;
                dish.SetParent(oda.Find("reto4/Canvas/pantalla2"), false);
                dish.localPosition = new Vector3(-450 + 110 * i, -200, 0);
            }
            Piece("reto4/Canvas/pantalla2/mal", -300, -350);
            Piece("reto4/Canvas/pantalla2/mal_tocino", -150, -350);
            Piece("reto4/Canvas/pantalla2/mal_postres", 0, -350);
            Off("reto4/Canvas/pantalla1/pop1", "reto4/Canvas/pantalla1/pop2", "reto4/Canvas/pantalla1/pop",
                "reto4/Canvas/pantalla2", "reto4/Canvas/pantalla2/pop", "reto4/Canvas/pantalla2/popRetro", "reto4/Canvas/pantalla3");
            foreach (string p in new[] { "popMeseros", "popDecoraciones", "popFinal", "popSin", "popSinEs", "final",
                "uni1", "uni2", "uni3", "uni4", "deco1", "deco2", "deco3", "deco4" })
                Off("reto4/Canvas/pantalla3/" + p);
            for (int i = 1; i <= 4; i++)
                Off("reto4/Canvas/pantalla3/final/restas/" + i, "reto4/Canvas/pantalla3/final/uniformes/" + i,
                    "reto4/Canvas/pantalla3/final/decoraciones/" + i);

            // The project: its start screen, two bubbles and a four-step pager.
            Off("proyecto/Canvas/pantalla1/pop1", "proyecto/Canvas/pantalla1/pop2",
                "proyecto/Canvas/pantalla1/pop/img2", "proyecto/Canvas/pantalla1/pop/img3", "proyecto/Canvas/pantalla1/pop/img4",
                "proyecto/Canvas/pantalla1/pop");
        });
    }
}
