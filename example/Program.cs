// The console host that plays the Unity player's part: it loads the first scene (default
// start_game), then reads the player's commands from standard input, one a line, and turns them
// into frames, input, clicks and contacts (README.md, "Start"). It ends at the end of the input or
// when the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    // Each command's least number of arguments.
    static readonly Dictionary<string, int> Arity = new Dictionary<string, int> {
        ["wait"] = 1, ["tilt"] = 2, ["touch"] = 2, ["release"] = 0, ["tap"] = 2, ["key"] = 1, ["click"] = 1, ["set"] = 2,
        ["enter"] = 1, ["exit"] = 1, ["hit"] = 1, ["load"] = 1, ["screen"] = 0, ["where"] = 1 };

    static void Main(string[] args)
    {
        Engine.sceneBuilder = Scenes.Build;
        Engine.LoadScene(args.Length > 0 ? args[0] : "start_game");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (!Arity.TryGetValue(a[0], out int n) || a.Length <= n) Console.WriteLine("unknown command: " + line);
            else
            {
                try { Run(a); }
                catch (FormatException) { Console.WriteLine("bad number in: " + line); }
                catch (Exception e) { Console.WriteLine("error: " + e); } // as Unity logs an exception thrown by a handler
            }
        }
    }

    static void Run(string[] a)
    {
        float F(int i) => float.Parse(a[i], Inv);
        string other = a.Length > 2 ? a[2] : "Ball";
        switch (a[0])
        {
            case "wait": Engine.Run(F(1)); return;
            case "tilt": Input.acceleration = new Vector3(F(1), F(2), -1); return;
            case "load": Application.LoadLevel(a[1]); return;
            case "screen": ShowScreen(); return;
            case "where": Where(a[1]); return;
            case "touch": Input.SetFinger(new Vector2(F(1), F(2))); break;
            case "release": Input.ReleaseFinger(); break;
            case "tap": Input.Tap(new Vector2(F(1), F(2))); break;
            case "key": Input.KeyUp(a[1]); break;
            case "click": Click(a[1], a.Length > 2 ? int.Parse(a[2], Inv) : 1); break;
            case "set":
                var slider = Active(a[1]).Select(g => g.GetComponent<Slider>()).FirstOrDefault(s => s != null);
                if (slider != null) slider.value = F(2);
                else Console.WriteLine("[set] no active slider " + a[1]);
                break;
            default: // enter, exit, hit
                var x = GameObject.Find(a[1]);
                var y = GameObject.Find(other);
                if (x == null || y == null) Console.WriteLine($"[{a[0]}] no active object {(x == null ? a[1] : other)}");
                else if (a[0] == "enter") Physics.Enter(x, y);
                else if (a[0] == "exit") Physics.Exit(x, y);
                else Physics.Hit(x, y);
                break;
        }
        // What the player does is seen by the next frame.
        if (!Engine.quit) Engine.Step();
    }

    // The active objects of the scene in hierarchy order (roots in creation order, depth first);
    // for the screen, not those that a UI animation keeps hidden (its animator's "hide" is set).
    static List<GameObject> All(bool shownOnly = false)
    {
        var list = new List<GameObject>();
        void Walk(GameObject g)
        {
            if (!g.activeSelf || (shownOnly && g.GetComponent<Animator>()?.GetBool("hide") == true)) return;
            list.Add(g);
            for (int i = 0; i < g.transform.childCount; i++) Walk(g.transform.GetChild(i).gameObject);
        }
        foreach (var root in Engine.Roots.ToList()) Walk(root);
        return list;
    }

    // The active objects named `path`: a name, or the end of a path Parent/Child.
    static IEnumerable<GameObject> Active(string path)
    {
        var names = path.Split('/');
        return All().Where(g =>
        {
            var t = g.transform;
            for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != names[i]) return false;
            return true;
        });
    }

    static void Click(string name, int n)
    {
        var button = Active(name).Select(g => g.GetComponent<Button>()).Where(b => b != null).Skip(n - 1).FirstOrDefault();
        var toggle = Active(name).Select(g => g.GetComponent<Toggle>()).FirstOrDefault(t => t != null);
        if (button != null) button.onClick.Invoke();
        else if (toggle != null) toggle.isOn = !toggle.isOn;
        else Console.WriteLine($"[click] no active button or toggle {name}" + (n > 1 ? " " + n : ""));
    }

    static void ShowScreen()
    {
        foreach (var g in All(true))
        {
            void Show(string what) => Console.WriteLine($"[screen] {g.name}: {what}");
            var ui = g.GetComponent<TextMeshProUGUI>();
            if (ui != null && ui.enabled && !string.IsNullOrEmpty(ui.text)) Show(ui.text);
            var text = g.GetComponent<TextMeshPro>();
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) Show(text.text);
            var image = g.GetComponent<Image>();
            if (image != null && image.enabled && image.sprite != null) Show($"[{image.sprite.name}]");
            var sprite = g.GetComponent<SpriteRenderer>();
            if (sprite != null && sprite.enabled && sprite.sprite != null) Show($"[{sprite.sprite.name}]");
            var renderer = g.GetComponent<Renderer>();
            if (renderer != null && !(renderer is SpriteRenderer) && renderer.enabled && renderer.material != null) Show($"({renderer.material.name})");
            var light = g.GetComponent<Light>();
            if (light != null && light.enabled) Console.WriteLine("[light] " + g.name);
        }
    }

    static void Where(string name)
    {
        var g = GameObject.Find(name);
        if (g == null) { Console.WriteLine("[where] no active object " + name); return; }
        Vector3 p = g.transform.position, e = g.transform.eulerAngles;
        // Rounded first so that a tiny negative value prints as 0.00, not -0.00.
        var values = new[] { p.x, p.y, p.z, e.x, e.y, e.z }.Select(v => ((float)Math.Round(v, 2) + 0f).ToString("F2", Inv));
        Console.WriteLine($"[where] {name} {string.Join(" ", values)}");
    }
}
