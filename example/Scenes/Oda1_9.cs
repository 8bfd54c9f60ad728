// ODA 1_9: only its intro has a script. One root, "ODA9", with the intro's script; the menu and
// the shared interface wait behind the intro.
using UnityEngine;

public static partial class SceneTable
{
    static void RegisterOda1_9()
    {
        Engine.RegisterScene("Oda1_9", () =>
        {
            Camera();
            GameObject oda = Root("ODA9", typeof(Oda1_9TInicio_ODA09));
            Oda1Hide(oda, "menu", "genericUI");
        });
    }
}
