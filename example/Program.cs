/*
 * Drives the game from a text console: Main registers the scene builders, loads the first scene,
 * then passes each input line to Run until `quit` or the end of input. Commands that act on the
 * scene (tap, slide, link, gui, key, hit, enter, leave) change state and then advance exactly one
 * frame through Engine.Frame, while show and wait return before that extra frame. Find, Tap and
 * link all search through All, a depth-first walk over Engine.Roots, so the first match in
 * hierarchy order wins. Reflection finds the methods that tap calls and the public fields that
 * `show <name>` prints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The start: does Unity's part. Plays the game's scenes from build index 0 (or the scene named on
/// the command line), runs the frames, takes the player's commands from standard input and prints
/// what the player sees.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        // Engine.Play treats text that parses as an int as a build index, so the default "0" loads
        // build index 0, and any other argument is taken as a scene name.
        Engine.Play(args.Length > 0 ? args[0] : "0");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Run(line)) break;
            }
            catch (Exception e)
            {
                // A malformed command is reported here without ending the session: a missing word
                // gives an index error, a bad number a format error, an unknown name Find's
                // ArgumentException. Because the exception leaves Run early, no frame runs for
                // that command.
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>Runs one command; false for `quit`.</summary>
    public static bool Run(string line)
    {
        // RemoveEmptyEntries drops the empty words that repeated spaces would give, so "tap   X.Y"
        // still splits into exactly two words.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        // Joins every word after the command, so object names and labels with spaces survive for
        // show, link and gui; a run of spaces inside a name collapses to one.
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "quit":
                return false;
            case "wait":
                // Runs round(seconds × 60) frames, so "wait 0.5" runs 30 and "wait 0" runs none.
                // It returns before the single frame at the end of Run, so no extra frame is
                // added.
                Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                return true;
            case "show":
                if (words.Length > 1) ShowFields(Find(rest));
                else Show();
                return true;
            case "tap":
                Tap(words[1], words.Skip(2).ToArray());
                break;
            case "slide":
                Find(words[1]).GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "link":
                // Stands in for a click on a hyperlink: the first active object carrying a
                // TextPic, in hierarchy order, has its onHrefClick raised with the href name taken
                // from the rest of the line.
                All().First(g => g.activeInHierarchy && g.GetComponent<TextPic>() != null).GetComponent<TextPic>().onHrefClick.Invoke(rest);
                break;
            case "gui":
                // gui and key only record the press. The Frame call at the end of Run is where
                // scripts see it, and that frame clears it at its end, so each press lasts exactly
                // one frame.
                Engine.PressGui(rest);
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "hit":
                GameObject a = Find(words[1]), b = Find(words[2]);
                // Each side receives a Collision whose gameObject is the other object, so both
                // scripts learn what they hit. Engine.Send skips a target that is inactive in the
                // hierarchy.
                Engine.Send(a, "OnCollisionEnter", new Collision { gameObject = b });
                Engine.Send(b, "OnCollisionEnter", new Collision { gameObject = a });
                break;
            case "enter":
                // Unlike hit, the trigger message goes only to the first object; the second
                // object's Collider is the argument.
                Engine.Send(Find(words[1]), "OnTriggerEnter", Find(words[2]).GetComponent<Collider>());
                break;
            case "leave":
                Engine.Send(Find(words[1]), "OnTriggerExit", Find(words[2]).GetComponent<Collider>());
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                return true;
        }
        // One frame follows every acting command, so Start, Update, queued destroys and requested
        // scene loads all happen before the next line is read.
        Engine.Frame();
        return true;
    }

    /// <summary>A button press: the public method on the active component of that type.</summary>
    static void Tap(string target, string[] args)
    {
        // The target has the form "TypeName.MethodName". Without a dot, parts[1] throws, and Main
        // reports the error.
        string[] parts = target.Split('.');
        // Matches the short type name against every component of each active object, in hierarchy
        // order. Whether the component is enabled is not checked, so a disabled script can still
        // be tapped.
        Component component = All().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Component>())
            .FirstOrDefault(c => c.GetType().Name == parts[0]);
        // Overloads are told apart only by argument count: the first public method with that name
        // and that number of parameters is used.
        MethodInfo method = component?.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == args.Length);
        // No button calls the purchase's grant: only a paid purchase reaches it.
        if (method == null || target == "VehicleSelection.UnlockAllCarMech")
        {
            Console.WriteLine("no active " + target);
            return;
        }
        // Each word is converted to its parameter's type with the invariant culture, so "0.5"
        // gives 0.5f for a float parameter on any machine.
        object[] values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        // Engine.Invoke logs an exception thrown by the called method and carries on, so the frame
        // in Run still follows.
        Engine.Invoke(() => method.Invoke(component, values));
    }

    /// <summary>Every object in hierarchy order.</summary>
    public static IEnumerable<GameObject> All()
    {
        // Walks each root before its children and children in child order, inactive objects
        // included; Find and Tap apply their own activity filters.
        return Engine.Roots.SelectMany(Tree);
    }

    static IEnumerable<GameObject> Tree(GameObject go)
    {
        yield return go;
        for (int i = 0; i < go.transform.childCount; i++)
            foreach (GameObject child in Tree(go.transform.GetChild(i).gameObject))
                yield return child;
    }

    /// <summary>The first active object with that name, else the first.</summary>
    public static GameObject Find(string name)
    {
        List<GameObject> named = All().Where(g => g.name == name).ToList();
        // Prefers an active object but falls back to an inactive one, so `show` can still inspect
        // a hidden screen. A name that matches nothing throws.
        return named.FirstOrDefault(g => g.activeInHierarchy) ?? named.FirstOrDefault() ?? throw new ArgumentException("no object " + name);
    }

    /// <summary>The active objects with what their UI shows, and the IMGUI labels of the last frame.</summary>
    static void Show()
    {
        // Starts only at active roots and descends only into children that are themselves active,
        // so everything printed is active in the hierarchy.
        foreach (GameObject root in Engine.Roots.Where(g => g.activeSelf))
            ShowTree(root, 0);
        if (Engine.GuiLabels.Count > 0)
            Console.WriteLine("gui: " + string.Join(" | ", Engine.GuiLabels.Select(l => l.Replace('\n', ' '))));
    }

    static void ShowTree(GameObject go, int depth)
    {
        Console.WriteLine(new string(' ', depth * 2) + Describe(go));
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            if (child.activeSelf) ShowTree(child, depth + 1);
        }
    }

    static string Describe(GameObject go)
    {
        List<string> parts = new List<string> { go.name };
        foreach (Component c in go.GetComponents<Component>())
        {
            // A disabled Text is still listed, marked "(hidden)". An Image fill is rounded to two
            // decimals (0.333 prints as "0.33"); its sprite appears only when set, and its colour
            // only when it is not white.
            if (c is Text text) parts.Add((text.enabled ? "\"" : "(hidden) \"") + text.text + "\" " + text.color);
            if (c is Image image) parts.Add("fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + (image.sprite ? " sprite " + image.sprite.name : "") + (image.color.Equals(Color.white) ? "" : " " + image.color));
            if (c is Button button && !button.interactable) parts.Add("not interactable");
            if (c is Slider slider) parts.Add("value " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            if (c is AudioSource audio && audio.isPlaying) parts.Add("playing " + (audio.clip ? audio.clip.name : "nothing"));
        }
        return string.Join("  ", parts);
    }

    /// <summary>The public fields of that object's components.</summary>
    static void ShowFields(GameObject go)
    {
        Console.WriteLine(Describe(go) + (go.activeInHierarchy ? "" : "  (inactive)"));
        // A new Transform serves as the baseline of default values: a Transform field is printed
        // only when it differs from it, so an untouched Transform adds no lines. Every other
        // component prints all of its public fields.
        Transform unmoved = new Transform();
        foreach (Component c in go.GetComponents<Component>())
            foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (!(c is Transform) || !Equals(field.GetValue(c), field.GetValue(unmoved)))
                    Console.WriteLine("  " + c.GetType().Name + "." + field.Name + " = " + Format(field.GetValue(c)));
    }

    static string Format(object value)
    {
        // Engine objects print by name, or "null" when missing or destroyed, through their
        // overloaded bool. A Material uses its ToString instead.
        if (value is UnityEngine.Object o) return o ? (o is Material ? o.ToString() : o.name) : "null";
        // Dictionaries are checked before other enumerables because IDictionary is itself
        // IEnumerable. Strings are excluded so they do not print as lists of characters, and
        // nested values are formatted recursively.
        if (value is IDictionary map) return "{" + string.Join(", ", map.Keys.Cast<object>().Select(k => k + ": " + Format(map[k]))) + "}";
        if (value is IEnumerable list && !(value is string)) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        // Floats show at most three decimals: 0.25 prints as "0.25", and 1f/3 as "0.333".
        if (value is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
        return value == null ? "null" : value.ToString();
    }
}
