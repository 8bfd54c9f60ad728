// ODA 1_7 (fractions): one root carrying every script of the ODA and the two AudioSources its
// sound manager indexes (0 music, 1 effects). The screens are its children, found by name by
// Oda1_7_Menu and by index by the challenges; what is set up here is only what a job can't run
// without.
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
    static void RegisterOda1_7()
    {
        Engine.RegisterScene("Oda1_7", () =>
        {
            Camera();
            GameObject oda = Root("Oda1_7", typeof(AudioSource), typeof(AudioSource), typeof(Oda1_7_Menu),
                typeof(Oda1_7_MyTimer), typeof(Oda1_7_SoundManager), typeof(Oda1_7_DropDownMenu),
                typeof(Oda1_7_Reto1), typeof(Oda1_7_Reto3), typeof(Oda1_7_RetoFinal));

            // Reto 1's candy (child 5) and bonus (child 6) templates, hidden: a sprite with a
            // collider of one board cell, named Type_Colour; a bonus is named after its colour.
            Transform reto1 = oda.transform.Find("Reto1");
            foreach (string colour in new[] { "Roja", "Azul", "Verde", "Amarilla", "Morada" })
            {
                Engine.CreateObject("Ficha_" + colour, reto1.GetChild(5), typeof(SpriteRenderer), typeof(BoxCollider2D))
                    .GetComponent<BoxCollider2D>().size = Vector2.one;
                Engine.CreateObject("Bonus_" + colour, reto1.GetChild(6), typeof(SpriteRenderer), typeof(BoxCollider2D))
                    .GetComponent<BoxCollider2D>().size = Vector2.one;
            }
            reto1.GetChild(5).gameObject.SetActive(false);
            reto1.GetChild(6).gameObject.SetActive(false);
            reto1.GetChild(7).gameObject.SetActive(false);

            // Reto 3's bubble template (child 4), hidden: each bubble is a copy set active.
            oda.transform.Find("Reto3").GetChild(4).gameObject.SetActive(false);

            // The final test: the three answer buttons (their listeners are added before the
            // first question is shown), and the results, yes/no box and curtain, hidden.
            Transform retoFinal = oda.transform.Find("RetoFinal");
            for (int i = 0; i < 3; i++) Engine.CreateObject("Respuesta" + (i + 1), retoFinal.GetChild(0).GetChild(3), typeof(Button));
            for (int i = 1; i <= 3; i++) retoFinal.GetChild(i).gameObject.SetActive(false);
        });
    }
}
