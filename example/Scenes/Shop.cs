// The licence shop's scene, which HomeGeneral.openShop loads.
using UnityEngine;

public static partial class SceneTable
{
    static void RegisterShop()
    {
        Engine.RegisterScene("Licencias", () =>
        {
            // The camera carries HomeGeneral: a paid purchase links its invoice through it.
            Camera(typeof(HomeGeneral));
            // The shop of the package: its licences and payment types, and the store's products.
            Root("Licencias", typeof(Licencias), typeof(Purchaser));
        });
    }
}
