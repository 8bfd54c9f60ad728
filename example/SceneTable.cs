// The start's scene table: each scene that the scripts load by name, as its root objects and
// their components (AudioSources included), which is all that the missing scenes hold for code.
using System;
using UnityEngine;

public static partial class SceneTable
{
    /// <summary>The server's address, the sign-in scene's setting (ends in "/").</summary>
    public static string ServerUrl = "http://127.0.0.1/";

    /// <summary>A root object with its components, all attached before it wakes.</summary>
    static GameObject Root(string name, params Type[] components)
    {
        return Engine.CreateObject(name, null, components);
    }

    /// <summary>A child made beforehand: shown or hidden, at a place, with the components it needs.</summary>
    static Transform Add(Transform parent, string name, bool active = true, float x = 0, float y = 0, params Type[] types)
    {
        Transform t = Engine.CreateObject(name, parent, types).transform;
        t.localPosition = new Vector3(x, y, 0);
        t.gameObject.SetActive(active);
        return t;
    }

    /// <summary>The scene's main camera (tag MainCamera) with these components beside Camera.</summary>
    static GameObject Camera(params Type[] components)
    {
        var types = new Type[components.Length + 1];
        types[0] = typeof(Camera);
        components.CopyTo(types, 1);
        return Engine.CreateObject("Main Camera", "MainCamera", null, types);
    }

    /// <summary>Registers the shell's scenes, then each ODA's (every other static Register*
    /// method of this class, one a file under Scenes/).</summary>
    public static void RegisterAll()
    {
        foreach (var m in typeof(SceneTable).GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
            if (m.Name.StartsWith("Register") && m.Name != nameof(RegisterAll) && m.GetParameters().Length == 0) m.Invoke(null, null);
        Engine.RegisterScene("Splash", () => { Camera(); Root("Splash", typeof(Splash)); });
        Engine.RegisterScene("Login", () =>
        {
            Camera();
            Root("Login", typeof(Login)).GetComponent<Login>().server = ServerUrl;
        });
        Engine.RegisterScene("Home", () =>
        {
            // The station list sits two levels down (Estaciones scales its rows to its
            // grandparent); help, settings and the attempts panel start hidden.
            GameObject home = Root("Home");
            GameObject lista = Engine.CreateObject("Lista", home.transform);
            GameObject estaciones = Engine.CreateObject("Estaciones", lista.transform, typeof(Estaciones));
            Home2 home2 = Camera(typeof(Home2), typeof(Descarga), typeof(HomeGeneral)).GetComponent<Home2>();
            home2.inicio = estaciones;
            home2.ayuda.SetActive(false);
            home2.config.SetActive(false);
            home2.detalle.SetActive(false);
        });
    }
}
