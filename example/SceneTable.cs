// The start's scene table: each scene that the scripts load by name, as its root objects and
// their components (AudioSources included), which is all that the missing scenes hold for code.
using System;
using UnityEngine;

public static partial class SceneTable
{
    /// <summary>A root object with its components, all attached before it wakes.</summary>
    static GameObject Root(string name, params Type[] components)
    {
        return Engine.CreateObject(name, null, components);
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
        Engine.RegisterScene("Login", () => { Camera(); });
        Engine.RegisterScene("Home", () => { Camera(); });
    }
}
