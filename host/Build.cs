// Helpers the scene builders use to make objects; they stand in for what a scene file holds.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build
{
    /// <summary>
    /// Makes a bare object. The tag goes on first, then the parent with worldPositionStays false,
    /// and only then localPosition. So x, y and z are an offset from the parent, or world
    /// coordinates when there is no parent. Deactivation comes last, after the object is fully
    /// placed.
    /// </summary>
    public static GameObject Go(string name, Component parent = null, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        if (!active) go.SetActive(false);
        return go;
    }
    /// <summary>
    /// Both overloads accept null, so a caller with no parent writes (Component)null to pick the
    /// other one. A null GameObject here becomes a null Component through ?. and the object stays
    /// top-level.
    /// </summary>
    public static GameObject Go(string name, GameObject parent, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true) =>
        Go(name, parent?.transform, x, y, z, tag, active);

    /// <summary>An object that starts hidden, as the scene's panels do.</summary>
    public static GameObject Off(string name, GameObject parent = null) => Go(name, parent, active: false);

    public static T Add<T>(this GameObject go) where T : Component => go.AddComponent<T>();

    public static BoxCollider Box(this GameObject go, float sx = 1, float sy = 1, float sz = 1, bool trigger = false)
    {
        var b = go.AddComponent<BoxCollider>();
        b.size = new Vector3(sx, sy, sz);
        b.isTrigger = trigger;
        return b;
    }

    public static BoxCollider2D Box2D(this GameObject go, float sx = 1, float sy = 1, bool trigger = false)
    {
        var b = go.AddComponent<BoxCollider2D>();
        b.size = new Vector2(sx, sy);
        b.isTrigger = trigger;
        return b;
    }

    /// <summary>
    /// Each action in calls is added to onClick in the order given, so one click runs them in that
    /// order. With no actions the button has no listeners.
    /// </summary>
    public static Button Btn(string name, GameObject parent, params UnityAction[] calls)
    {
        var b = Go(name, parent).AddComponent<Button>();
        foreach (var c in calls) b.onClick.AddListener(c);
        return b;
    }

    public static Text Txt(string name, GameObject parent = null, string text = "")
    {
        var t = Go(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static TextMesh Mesh(string name, GameObject parent = null) => Go(name, parent).AddComponent<TextMesh>();

    /// <summary>
    /// Only maxValue is set; minValue keeps the Slider default of 0, so a bar built with the
    /// default runs from 0 to 100.
    /// </summary>
    public static Slider Bar(string name, GameObject parent = null, float max = 100f)
    {
        var s = Go(name, parent).AddComponent<Slider>();
        s.maxValue = max;
        return s;
    }

    /// <summary>
    /// A z of -10 puts the camera in front of objects at z 0, and the "MainCamera" tag is what
    /// Camera.main looks for.
    /// </summary>
    public static Camera MainCamera(float x = 0, float y = 0, float size = 5f)
    {
        var cam = Go("Main Camera", (Component)null, x, y, -10, "MainCamera").AddComponent<Camera>();
        cam.orthographicSize = size;
        return cam;
    }

    /// <summary>
    /// Each sprite is empty except for its name, and the array keeps the order of names, so index 0
    /// is the first name given.
    /// </summary>
    public static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite { name = n }).ToArray();
}
