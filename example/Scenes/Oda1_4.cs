// ODA 1_4 (masks): one root, named "ODA4" as Oda1_4_Menu names its snapshot when it goes back to
// the menu, with its scripts and the two AudioSources that the sound manager indexes.
using UnityEngine;

public static partial class SceneTable
{
    static void RegisterOda1_4()
    {
        Engine.RegisterScene("Oda1_4", () =>
        {
            Camera();
            GameObject oda = Root("ODA4", typeof(AudioSource), typeof(AudioSource), typeof(Oda1_4_Inicio), typeof(Oda1_4_Menu),
                typeof(Oda1_4_Reto1), typeof(Oda1_1ASoundManager), typeof(Oda1_4_RetoFinal));
            // The screens behind the intro, and Reto 1's pop-ups and happy mask, which wait for
            // their moment.
            Oda1Hide(oda, "Menu", "Reto1", "Reto2", "Reto3", "RetoFinal", "Reto1/popIndicacion", "Reto1/popFinReto", "Reto1/MascaraFeliz");
            // Each of the ten questions' answer pop-ups.
            for (int i = 1; i <= 10; i++)
                Oda1Hide(oda, "Reto1/Pregunta" + i + "/popAcierto", "Reto1/Pregunta" + i + "/popError1", "Reto1/Pregunta" + i + "/popError2");
            // The final evaluation's five questions (each with its buttons "bien", "mal1", "mal2").
            for (int i = 1; i <= 5; i++) oda.transform.Find("RetoFinal/preguntas/pregunta" + i);
        });
    }

    /// <summary>Children (paths from the root) that the scene holds inactive.</summary>
    static void Oda1Hide(GameObject root, params string[] paths)
    {
        foreach (string path in paths) root.transform.Find(path).gameObject.SetActive(false);
    }
}
