// ODA 1_1 (advertising and health): one root, "ODA1", with its scripts and the two AudioSources
// that the sound manager indexes. The reto templates are copied by Oda1_1TMenu when opened.
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
    static void RegisterOda1_1()
    {
        Engine.RegisterScene("Oda1_1", () =>
        {
            Camera();
            GameObject oda = Root("ODA1", typeof(AudioSource), typeof(AudioSource), typeof(Oda1_1Inicio), typeof(Oda1_1TMenu),
                typeof(Oda1_1GenericUI), typeof(Oda1_1DropDownMenu), typeof(Oda1_1ASoundManager), typeof(Oda1_1Reto1),
                typeof(Oda1_1Reto2), typeof(Oda1_1Reto3), typeof(Oda1_1Reto4), typeof(Oda1_1RetoFinal));
            // retoActivo is None in the Inspector: the retos set it when they open.
            oda.GetComponent<Oda1_1Reto1>().retoActivo = null;
            oda.GetComponent<Oda1_1Reto2>().retoActivo = null;
            oda.GetComponent<Oda1_1Reto3>().retoActivo = null;
            oda.GetComponent<Oda1_1Reto4>().retoActivo = null;
            oda.GetComponent<Oda1_1RetoFinal>().retoActivo = null;
            // Behind the intro: the menu, the shared interface and its pop-ups; the reto templates;
            // the final's curtain.
            Oda1Hide(oda, "Menu", "GenericUI", "GenericUI/imgBlockScreen/popUpInfo", "GenericUI/imgBlockScreen/popUp2Button",
                "GenericUI/imgBlockScreen/PopUpNoReto4", "reto1", "reto2", "reto3", "reto4", "retoFinal", "retoFinal/cortina");
            // The backpack's nine slots, in the order of Oda1_1GenericUI.Herramientas, and the two
            // hidden sets that a slot copies when earned (its name then contains "act") or reset.
            Oda1Hide(oda, "GenericUI/gameUI/herramientasActivas", "GenericUI/gameUI/herramientasInactivas");
            foreach (string tool in System.Enum.GetNames(typeof(Oda1_1GenericUI.Herramientas)))
            {
                oda.transform.Find("GenericUI/gameUI/herramientas/" + tool);
                oda.transform.Find("GenericUI/gameUI/herramientasActivas/" + tool + "_act");
                oda.transform.Find("GenericUI/gameUI/herramientasInactivas/" + tool);
            }
            // Reto 1: the tools hidden in its scene.
            foreach (string tool in new[] { "pinceles", "vaso", "godete", "pinturas", "lapiz" }) oda.transform.Find("reto1/herramientas/" + tool);
            // Reto 2: slogan and title pieces (tag, the slot their answer names), the slots, and the
            // tools it awards.
            Oda1_1Piece(oda, "reto2/piezas/eslogan1", "eslogan", 1);
            Oda1_1Piece(oda, "reto2/piezas/eslogan2", "eslogan", 2);
            Oda1_1Piece(oda, "reto2/piezas/titulo1", "titulo", 3);
            oda.transform.Find("reto2/espacios/1").tag = "eslogan";
            oda.transform.Find("reto2/espacios/2").tag = "eslogan";
            oda.transform.Find("reto2/espacios/3").tag = "titulo";
            foreach (string tool in new[] { "letras", "goma", "sacapuntas", "libreta" }) oda.transform.Find("reto2/herramientas/" + tool);
            // Reto 3: eleven phrases and their scanner texts, paired by index.
            for (int i = 0; i <= 10; i++)
            {
                oda.transform.Find("reto3/Escena2/frases/frase" + i);
                oda.transform.Find("reto3/Escena2/escaner/frase" + i);
            }
            // Reto 4: a title card and an image card, and the advertisement's two slots.
            Oda1_1Piece(oda, "reto4/tarjetas/titulo1", "titulo", 0);
            Oda1_1Piece(oda, "reto4/tarjetas/imagen1", "imagen", 0);
            oda.transform.Find("reto4/espacios/titulo").tag = "titulo";
            oda.transform.Find("reto4/espacios/anuncio").tag = "imagen";
            // The final quiz: eight questions, then the four children that Oda1_1RetoFinal skips.
            for (int i = 1; i <= 8; i++) Oda1Hide(oda, "retoFinal/preguntas/pregunta" + i);
            foreach (string child in new[] { "btnAtras", "btnSiguiente", "txtNumPregunta", "extraInfo" }) oda.transform.Find("retoFinal/preguntas/" + child);
        });
    }

    /// <summary>A drag piece: its tag, its picture and (Reto 2) its answer.</summary>
    static void Oda1_1Piece(GameObject root, string path, string tag, int respuesta)
    {
        GameObject piece = root.transform.Find(path).gameObject;
        piece.tag = tag;
        piece.GetComponent<Image>().sprite = new Sprite { name = piece.name };
        if (respuesta > 0) ((Oda1_1DragReto2)Engine.AddComponent(piece, typeof(Oda1_1DragReto2))).respuesta = respuesta;
    }
}
