using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Helpers for the scene builders: objects named after the fields that hold them.</summary>
public static class SceneKit
{
    /// <summary>An object of the scene's art, named after the field that holds it; it carries the
    /// given components and any rendering or UI component a script asks it for.</summary>
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = Engine.Blank(new GameObject(name, components));
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    public static T Add<T>(string name, Transform parent) where T : Component => Make(name, parent, typeof(T)).GetComponent<T>();

    /// <summary>A template object that Instantiate copies; it never runs by itself.</summary>
    public static GameObject Prefab(string name, params Type[] components) => Engine.Prefab(Make(name, null, components));

    /// <summary>Points every empty reference field of a script at a blank object of the field's
    /// type, made under the script's object (arrays are left to the builder).</summary>
    public static T Fill<T>(T script, params string[] except) where T : Component
    {
        foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (except.Contains(f.Name) || !(f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) || f.GetValue(script) != null)
            {
                continue;
            }
            var t = f.FieldType;
            if (t == typeof(GameObject))
            {
                f.SetValue(script, Make(f.Name, script.transform));
            }
            else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
            {
                f.SetValue(script, Make(f.Name, script.transform, t).GetComponent(t));
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(t) && !t.IsAbstract)
            {
                var asset = (UnityEngine.Object)Activator.CreateInstance(t);
                asset.name = f.Name;
                f.SetValue(script, asset);
            }
        }
        return script;
    }

    /// <summary>n blank objects named name_0 … under a parent, each with the given components.</summary>
    public static GameObject[] Many(string name, int n, Transform parent, params Type[] components) =>
        Enumerable.Range(0, n).Select(i => Make(name + "_" + i, parent, components)).ToArray();

    public static T[] Assets<T>(string name, int n) where T : UnityEngine.Object, new() =>
        Enumerable.Range(0, n).Select(i => new T { name = name + "_" + i }).ToArray();

    /// <summary>n blank objects under a parent, each with script T, returned as the scripts.</summary>
    public static T[] Parts<T>(string name, int n, Transform parent) where T : Component =>
        Many(name, n, parent, typeof(T)).Select(g => g.GetComponent<T>()).ToArray();

    /// <summary>Gives an object's Animator a controller of these clips; the first is the default state,
    /// a trigger or bool of a clip's name plays it, and a clip's events call the object's scripts.</summary>
    public static Animator Animate(GameObject go, params AnimationClip[] clips)
    {
        var animator = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
        animator.runtimeAnimatorController = new RuntimeAnimatorController(go.name, clips);
        return animator;
    }

    /// <summary>A clip that calls a script method (an animation event) once, at its end.</summary>
    public static AnimationClip ClipThen(string name, float length, string function) =>
        new AnimationClip(name, length, false, (length, function));

    public static AnimationClip Loop(string name) => new AnimationClip(name, 1f, true);

    public static AnimationClip Clip(string name, float length) => new AnimationClip(name, length, false);

    /// <summary>n controllers named name_0 … that loop an Idle clip.</summary>
    public static RuntimeAnimatorController[] Controllers(string name, int n) =>
        Enumerable.Range(0, n).Select(i => new RuntimeAnimatorController(name + "_" + i, Loop("Idle"))).ToArray();

    /// <summary>An effect that hides itself (EffectFalse.ActiveFalse) at the end of its Play clip: a
    /// prefab, or a hidden child when given a parent; look is its renderer.</summary>
    public static GameObject Effect(string name, float length, Transform parent = null, Type look = null)
    {
        var types = new[] { look ?? typeof(SpriteRenderer), typeof(Animator), typeof(EffectFalse) };
        var go = parent == null ? Prefab(name, types) : Make(name, parent, types);
        Animate(go, ClipThen("Play", length, "ActiveFalse"));
        go.SetActive(parent == null);
        return go;
    }

    /// <summary>A button (Button, Image and a child Text caption).</summary>
    public static GameObject CaptionButton(string name, Transform parent, string caption, params Type[] more)
    {
        var go = Make(name, parent, new[] { typeof(Button), typeof(Image) }.Concat(more).ToArray());
        Add<Text>("Text", go.transform).text = caption;
        return go;
    }
}
