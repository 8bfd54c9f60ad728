// The start's scene table: each scene that the scripts load by name, as its root objects and
// their components (AudioSources included), which is all that the missing scenes hold for code.
using System;
using UnityEngine;

public static partial class SceneTable
{
    static GameObject Root(string name, params Type[] components)
    {
        return Engine.CreateObject(name, null, components);
    }

    static GameObject Camera(params Type[] components)
    {
        var types = new Type[components.Length + 1];
        types[0] = typeof(Camera);
        components.CopyTo(types, 1);
        GameObject cam = Engine.CreateObject("Main Camera", null, new Type[0]);
        cam.tag = "MainCamera";
        foreach (Type t in types) Engine.AddComponent(cam, t);
        return cam;
    }

    public static void RegisterAll()
    {
        Engine.RegisterScene("Splash", () => { Camera(); Root("Splash", typeof(Splash)); });
        Engine.RegisterScene("Login", () => { Camera(); });
        Engine.RegisterScene("Home", () => { Camera(); });
    }
}
