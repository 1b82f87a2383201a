/*
 * Turns one typed line into an action on the running host. Run picks a verb from the first word,
 * and the verbs that touch the game (press, tap, key) run one frame through Engine.Step so their
 * effect shows before the next line is read. Press finds a live component by its type name and
 * calls one of its methods by reflection, converting each text argument to the parameter's type
 * with Parse.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The host's typed commands, one a line.</summary>
public static class Commands
{
    public const string Help = "wait S | press Type[#i] Method [arg] | tap X Y | key Name | net on|off | screen | quit";

    /// <summary>Runs one command and returns what it prints.</summary>
    public static string Run(string line)
    {
        // Repeated spaces leave no empty parts, so "tap  3 4" still reads as tap, 3, 4; an
        // all-space line returns nothing.
        var parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            return "";
        }
        switch (parts[0])
        {
            case "wait":
                Engine.RunSeconds(float.Parse(parts[1], CultureInfo.InvariantCulture));
                return "";
            case "press":
                return Press(parts[1], parts[2], parts.Skip(3).ToArray());
            case "tap":
                Input.Tap(float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
                Engine.Step();
                return "";
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(parts[1], true));
                Engine.Step();
                return "";
            case "net":
                // Any word but off turns the network on, so "net on" and "net yes" act alike.
                Engine.Reachability = parts[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                return "";
            case "screen":
                return Screen();
            case "quit":
                Engine.QuitRequested = true;
                return "";
            default:
                return "unknown command; " + Help;
        }
    }

    /// <summary>Calls a handler on the i-th live, active object with that script (or component),
    /// as Unity's button would, then runs one frame.</summary>
    static string Press(string target, string method, string[] args)
    {
        var name = target.Split('#')[0];
        // Without '#' the index is 0; "Button#2" picks the third active Button found.
        int index = target.Contains('#') ? int.Parse(target.Split('#')[1]) : 0;
        // Only the exact runtime type name matches; base classes and namespace-qualified names
        // find nothing.
        var found = Engine.Live<Component>().Where(c => c.GetType().Name == name && c.gameObject.activeInHierarchy).ToList();
        if (index >= found.Count)
        {
            return "no active " + target;
        }
        var script = found[index];
        // Non-public methods count too; among overloads with the same name and argument count,
        // whichever GetMethods lists first is called.
        var m = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
        if (m == null)
        {
            return "no method " + name + "." + method + " with " + args.Length + " argument(s)";
        }
        var values = m.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
        try
        {
            m.Invoke(script, values);
        }
        catch (TargetInvocationException e)
        {
            // A throwing handler is reported instead of ending the command, and the frame below
            // still runs.
            Engine.ReportException(e.InnerException);
        }
        Engine.Step();
        return "";
    }

    static object Parse(string s, Type t)
    {
        if (t == typeof(GameObject))
        {
            return Engine.Live<GameObject>().FirstOrDefault(g => g.name == s);
        }
        if (t.IsEnum)
        {
            return Enum.Parse(t, s, true);
        }
        // Other types go through Convert with the invariant culture, so "1.5" reads as one and a
        // half whatever the machine's locale.
        return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    /// <summary>The scene name and the text of every active Text.</summary>
    public static string Screen()
    {
        var sb = new StringBuilder("[" + SceneManager.GetActiveScene().name + "]\n");
        foreach (var t in Engine.Live<Text>().Where(t => t.isActiveAndEnabled && !string.IsNullOrEmpty(t.text)))
        {
            sb.Append(t.gameObject.name).Append(": ").Append(t.text).Append('\n');
        }
        return sb.ToString();
    }
}
