// The start: what Unity does for this code, no more. It builds the scenes of SceneTable, loads
// Splash, runs frames, and turns the player's input into engine calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Host
{
    public const float Frame = 1f / 30f;

    /// <summary>Registers the scenes, loads Splash and runs its first frames.</summary>
    public void Start()
    {
        Engine.Reset();
        SceneTable.RegisterAll();
        Engine.LoadScene("Splash");
        Frames(3);
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.RunFrame(Frame);
    }

    public void Wait(float seconds) { Engine.Wait(seconds, Frame); }

    /// <summary>An object by path from a root: names split by "/", or "#n" for the n-th child.
    /// A name that holds a space is quoted on a command line; its spaces reach here as U+00A0.</summary>
    public GameObject Find(string path)
    {
        string[] parts = path.Replace('\u00a0', ' ').Split('/');
        GameObject go = Engine.Roots.LastOrDefault(r => r.name == parts[0] && r.activeSelf)
            ?? Engine.Roots.LastOrDefault(r => r.name == parts[0]);
        for (int i = 1; go != null && i < parts.Length; i++)
        {
            Transform t = go.transform, next = null;
            if (parts[i].StartsWith("#") && int.TryParse(parts[i].Substring(1), out int n))
                next = n < t.childCount ? t.GetChild(n) : null;
            else
                foreach (Transform c in t)
                    if (c.name == parts[i] && (next == null || !next.gameObject.activeSelf)) next = c;
            go = next == null ? null : next.gameObject;
        }
        if (go == null) throw new ArgumentException("No object " + path);
        return go;
    }

    /// <summary>Taps a UI Button; false when it is inactive or not interactable.</summary>
    public bool Press(string path)
    {
        bool done = Find(path).GetComponent<Button>().Press();
        Frames(1);
        return done;
    }

    /// <summary>Calls a 2D Toolkit handler by name on the object, with the item's tk2dUIItem.</summary>
    public void Tk(string targetPath, string method, string itemPath = null)
    {
        GameObject target = Find(targetPath);
        var item = Find(itemPath ?? targetPath).GetComponent<tk2dUIItem>();
        MonoBehaviour owner = target.GetComponents<MonoBehaviour>()
            .FirstOrDefault(m => m.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null);
        if (owner == null) throw new ArgumentException("No handler " + method + " on " + targetPath);
        Engine.CallByName(owner, method, item);
        Frames(1);
    }

    /// <summary>Types a line into an InputField.</summary>
    public void Type(string path, string text)
    {
        Find(path).GetComponent<InputField>().text = text;
        Frames(1);
    }

    /// <summary>A tap with the mouse at the object's position.</summary>
    public void Click(string path) { ClickAt(Find(path).transform.position); }

    public void ClickAt(Vector3 point)
    {
        Input.MoveMouse(point);
        Input.SetMouseButton(0, true);
        Frames(1);
        Input.SetMouseButton(0, false);
        Frames(1);
    }

    /// <summary>Drags one object onto another: through its drag handlers when it has them, else
    /// with the mouse held from its position to the other's.</summary>
    public void Drag(string fromPath, string toPath)
    {
        GameObject from = Find(fromPath), to = Find(toPath);
        Vector3 start = from.transform.position, end = to.transform.position;
        if (from.GetComponents<MonoBehaviour>().Any(m => m is IBeginDragHandler || m is IDragHandler))
        {
            var e = new PointerEventData(null) { position = start, pressPosition = start, pointerDrag = from, pointerEnter = from, pointerPress = from, pressEventCamera = Camera.main };
            foreach (var h in from.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(e);
            e.position = end; e.delta = end - start; e.pointerEnter = to;
            foreach (var h in from.GetComponents<IDragHandler>()) h.OnDrag(e);
            foreach (var h in to.GetComponents<IDropHandler>()) h.OnDrop(e);
            foreach (var h in from.GetComponents<IEndDragHandler>()) h.OnEndDrag(e);
            Frames(1);
            return;
        }
        Input.MoveMouse(start);
        Input.SetMouseButton(0, true);
        Frames(2);
        Input.MoveMouse((start + end) / 2);
        Frames(1);
        Input.MoveMouse(end);
        Frames(2);
        Input.SetMouseButton(0, false);
        Frames(2);
    }

    /// <summary>The active hierarchy, one object a line, with the texts it shows.</summary>
    public string Tree()
    {
        var sb = new StringBuilder();
        foreach (GameObject root in Engine.Roots) Print(root.transform, 0, sb);
        return sb.ToString();
    }

    static void Print(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf) return;
        sb.Append(' ', depth * 2).Append(t.name);
        foreach (Component c in t.GetComponents<Component>())
        {
            string text = c is Text x ? x.text : c is tk2dTextMesh m ? m.text : c is InputField f ? f.text : null;
            if (!string.IsNullOrEmpty(text)) sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
        }
        sb.AppendLine();
        foreach (Transform c in t) Print(c, depth + 1, sb);
    }

    public string Prefs()
    {
        return string.Join("\n", PlayerPrefs.All().Select(p => p.Key + " = " + p.Value));
    }

    /// <summary>Runs one command line; false on quit.</summary>
    public bool Command(string line)
    {
        string[] w = System.Text.RegularExpressions.Regex.Replace(line.Trim(), "\"([^\"]*)\"", m => m.Groups[1].Value.Replace(' ', '\u00a0'))
            .Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        string Arg(int i) => i < w.Length ? w[i] : null;
        switch (w[0])
        {
            case "press": Console.WriteLine(Press(Arg(1)) ? "pressed" : "not pressable"); break;
            case "tk": Tk(Arg(1), w[2].Split(' ')[0], w[2].Contains(' ') ? w[2].Substring(w[2].IndexOf(' ') + 1) : null); break;
            case "type": Type(Arg(1), Arg(2) ?? ""); break;
            case "click": Click(Arg(1)); break;
            case "drag": Drag(Arg(1), Arg(2)); break;
            case "wait": Wait(float.Parse(Arg(1), System.Globalization.CultureInfo.InvariantCulture)); break;
            case "load": Engine.LoadScene(Arg(1)); Frames(2); break;
            case "tree": Console.Write(Tree()); break;
            case "prefs": Console.WriteLine(Prefs()); break;
            case "scene": Console.WriteLine(Engine.ActiveScene); break;
            case "quit": return false;
            default: Console.WriteLine("commands: press P | tk P method [item] | type P text | click P | drag P Q | wait S | load scene | tree | prefs | scene | quit"); break;
        }
        return true;
    }
}
