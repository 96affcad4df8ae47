// The console host that plays the Unity player's part: small helpers that lay out scene objects
// (UI elements, popups, 3D parts) as the editor would, and wire a script's fields to its children
// by name, as the editor's inspector references would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Ui
{
    public static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

    public static GameObject Go(string name, GameObject parent = null, Vector3 at = default)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = at;
        return go;
    }

    // A trigger sphere.
    public static GameObject Zone(string name, GameObject parent, Vector3 at, float radius)
    {
        var go = Go(name, parent, at);
        var c = go.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = true;
        return go;
    }

    public static GameObject Block(string name, GameObject parent, Vector3 at, Vector3 size, bool trigger = true)
    {
        var go = Go(name, parent, at);
        var c = go.AddComponent<BoxCollider>();
        c.size = size;
        c.isTrigger = trigger;
        return go;
    }

    public static GameObject Mesh(string name, GameObject parent, string material = null, Vector3 at = default)
    {
        var go = Go(name, parent, at);
        var r = go.AddComponent<MeshRenderer>();
        if (material != null) r.material = new Material(material);
        return go;
    }

    public static GameObject SpriteGo(string name, GameObject parent, string sprite = null)
    {
        var go = Go(name, parent);
        var r = go.AddComponent<SpriteRenderer>();
        if (sprite != null) r.sprite = new Sprite(sprite);
        return go;
    }

    public static GameObject Off(this GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // An animator with the given states (no length: each stays until the script moves on).
    public static GameObject States(this GameObject go, params string[] states)
    {
        var a = go.AddComponent<Animator>();
        foreach (var s in states) a.AddState(s);
        return go;
    }

    // A show/hide animator and the UI animation script T (UIScaleAnimation, UIFadeAnimation, UIButtonAnimation).
    public static GameObject Anim<T>(this GameObject go) where T : Component
    {
        go.States("show", "hide").AddComponent<T>();
        return go;
    }

    public static GameObject Rect(string name, GameObject parent = null)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static GameObject Txt(GameObject parent, string name)
    {
        var go = Rect(name, parent);
        go.AddComponent<TextMeshProUGUI>();
        return go;
    }

    public static GameObject Img(GameObject parent, string name, string sprite = null)
    {
        var go = Rect(name, parent);
        var i = go.AddComponent<Image>();
        if (sprite != null) i.sprite = new Sprite(sprite);
        return go;
    }

    // A button with its image (a sprite named after it), the handler its onClick calls, and a text child if named.
    public static GameObject Btn(GameObject parent, string name, UnityAction onClick = null, string text = null)
    {
        var go = Img(parent, name, name);
        var b = go.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        if (text != null) Txt(go, text);
        return go;
    }

    public static GameObject Tgl(GameObject parent, string name)
    {
        var go = Rect(name, parent);
        go.AddComponent<Toggle>();
        Txt(go, name + "Label");
        return go;
    }

    public static GameObject Sld(GameObject parent, string name)
    {
        var go = Rect(name, parent);
        go.AddComponent<Slider>();
        return go;
    }

    // A popup canvas: shown first (with the given animation events), then `hide` and its EndHiding event.
    public static GameObject Popup<T>(string name, out T popup, params (float time, string method)[] showEvents) where T : Component
    {
        var go = Rect(name);
        go.AddComponent<Animator>().AddState("show", 1, "shown", showEvents).AddState("shown")
            .AddState("hide", 0.5f, null, (0.25f, "EndHiding"));
        popup = go.AddComponent<T>();
        return go;
    }

    // Sets each empty public GameObject/Transform/Component field of target to the nearest object
    // under root (default: target's own object) named as the field (without an m_ prefix, any case).
    public static T Fill<T>(T target, GameObject root = null) where T : Component
    {
        var under = Below(root ?? target.gameObject).ToList();
        foreach (var f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var t = f.FieldType;
            if ((t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) || f.GetValue(target) != null) continue;
            var key = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
            var go = under.FirstOrDefault(g => string.Equals(g.name, key, StringComparison.OrdinalIgnoreCase));
            if (go == null) continue;
            f.SetValue(target, t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : (object)go.GetComponent(t));
        }
        return target;
    }

    // The objects under root, nearest first.
    static IEnumerable<GameObject> Below(GameObject root)
    {
        var queue = new Queue<Transform>();
        queue.Enqueue(root.transform);
        while (queue.Count > 0)
        {
            var t = queue.Dequeue();
            for (int i = 0; i < t.childCount; i++)
            {
                var c = t.GetChild(i);
                yield return c.gameObject;
                queue.Enqueue(c);
            }
        }
    }
}
