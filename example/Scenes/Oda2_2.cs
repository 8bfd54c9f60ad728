// ODA 2_2 (the solar system), the station package "Oda2_2": one root with the ODA's scripts and
// the two AudioSources they index (music, effects). Its first child is the canvas with the
// panels; everything else the scripts look up is made blank by the stand-in.
using UnityEngine;

public static partial class SceneTable
{
    static void RegisterOda2_2()
    {
        Engine.RegisterScene("Oda2_2", () =>
        {
            Camera();
            GameObject root = Root("Oda2_2", typeof(AudioSource), typeof(AudioSource), typeof(Oda2_2_Reto1),
                typeof(Oda2_2_Reto2), typeof(Oda2_2_Reto3), typeof(Oda2_2_Menu), typeof(Oda2_2_Proyecto));


            // The canvas; only the index shows at first: the cover, the menu and every challenge
            // panel are opened by the scripts.
            Transform canvas = Add(root.transform, "Canvas", true, 0, 0, typeof(Canvas));
            Add(canvas, "index");
            foreach (string panel in new[] { "portada", "Reto1", "Reto2", "Reto3", "Reto4", "RetoFinal", "Proyecto", "Menu" })
                Add(canvas, panel, false);
            Add(canvas.Find("Menu"), "fondo", false);

            // Reto 1: three screens, the later ones hidden; balloons and pop-ups that open later.
            Transform reto1 = canvas.Find("Reto1");
            Transform p1 = Add(reto1, "pantalla1"), p2 = Add(reto1, "pantalla2", false), p3 = Add(reto1, "pantalla3", false);
            Add(p1, "globo", false); Add(p1, "globo2", false);
            // The helmet and the suit to drag (colliders), and where each goes.
            Add(p2, "casco1", true, -300, -200, typeof(BoxCollider2D));
            Add(p2, "uni1", true, -100, -200, typeof(BoxCollider2D));
            Add(p2, "cascoBase", true, 200, 100);
            Add(p2, "uniBase", true, 400, 100);
            foreach (string pop in new[] { "globo2", "popUp", "popRetros", "popDef", "popParte3", "popFinal", "popFinAyuda", "btnAyuda" })
                Add(p3, pop, false);
            // The planets wait in a row below (y < -240 means "not on its orbit yet"), each under
            // its orbit.
            Transform planetas = Add(p3, "planetas");
            string[] planets = { "mercurio", "venus", "marte", "jupiter", "saturno", "urano", "neptuno" };
            string[] orbits = { "orbMercurio", "orbVenus", "orbMarte", "orbJupiter", "orbSaturno", "orbUrano", "orbNeptuno" };
            for (int i = 0; i < planets.Length; i++)
            {
                Add(planetas, planets[i], true, -450 + 150 * i, -300, typeof(BoxCollider2D));
                Add(planetas, orbits[i], true, -450 + 150 * i, 100);
            }

            // Reto 2: five screens; the memory cards show their faces only when turned; the
            // concept map's pieces (colliders) sit below their places.
            Transform reto2 = canvas.Find("Reto2");
            Transform r2p1 = Add(reto2, "pantalla1");
            Add(r2p1, "explosion", false); Add(r2p1, "pop", false);
            for (int i = 2; i <= 5; i++) Add(reto2, "pantalla" + i, false);
            Transform r2p3 = reto2.Find("pantalla3");
            Add(r2p3, "pregunta", false); Add(r2p3, "popAvanza", false);
            Transform juego = Add(r2p3, "juego");
            foreach (string kind in new[] { "tarj", "resp" })
                for (int i = 1; i <= 6; i++)
                {
                    Transform card = Add(juego, kind + i);
                    Add(card, "v1", false); Add(card, "v2", false);
                    if (kind == "resp") Add(card, "Image", false);
                }
            Transform r2p4 = reto2.Find("pantalla4");
            Add(r2p4, "globo2"); Add(r2p4, "globo", false);
            Transform r2p5 = reto2.Find("pantalla5");
            Add(r2p5, "popFinal", false);
            for (int i = 1; i <= 8; i++)
            {
                Transform piece = Add(r2p5, "opcion" + i, true, -700 + 175 * i, -300, typeof(BoxCollider2D));
                Add(piece, "v1", false); Add(piece, "v2", false);
                Add(r2p5, "op" + i, true, -700 + 175 * i, 200);
            }

            // Reto 3: the balloons, then the mission screen with its hidden pop-ups and answer
            // buttons.
            Transform reto3 = canvas.Find("Reto3");
            Transform r3p1 = Add(reto3, "pantalla1");
            Add(r3p1, "globo1", false); Add(r3p1, "globo2", false);
            Transform r3p2 = Add(reto3, "pantalla2", false);
            foreach (string pop in new[] { "popRetros", "popUpMovCorrecto_1", "popFinal", "rotacion", "traslacion" })
                Add(r3p2, pop, false);

            // The project: its step-by-step pop-up opens after the first one.
            Add(canvas.Find("Proyecto"), "pop", false);
        });
    }
}
