// The start: plays the shop's scene, taking taps as typed commands, one a line (see the README).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Commands drives the scene from standard input. Main builds the scene once, then passes each
/// input line to run, which acts on the line's first word and afterwards always advances the game.
/// </summary>
public static class Commands
{
    public static void Main()
    {
        // The scene is built and one frame is run before any input is read, so the first command
        // acts on a scene that has already had a frame.
        ShopScene.build();
        Player.runFrames(1);
        string line;
        // ReadLine returns null only at the end of input, which ends the program; an empty line is
        // not null and still goes through run, which only runs frames for it.
        while ((line = Console.ReadLine()) != null)
        {
            run(line);
        }
    }

    // Runs one command, then frames for half a second of game time.
    public static void run(string line)
    {
        // RemoveEmptyEntries keeps repeated spaces from making empty words. A blank line gives an
        // empty array, whose FirstOrDefault is null, which matches case null.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "call":
                    // "call T M a b" gives the type name T, the method name M and the arguments
                    // ["a", "b"]. A line with fewer than three words throws
                    // IndexOutOfRangeException, which the catch reports as missing words.
                    call(words[1], words[2], words.Skip(3).ToArray());
                    break;
                case "click":
                    component<Button>(words[1]).onClick.Invoke();
                    break;
                case "type":
                    // The words after the path are joined again with single spaces, so "type
                    // AddressInput 12   Main Street" sets the text "12 Main Street".
                    component<InputField>(words[1]).text = string.Join(" ", words.Skip(2));
                    break;
                case "pick":
                    // int.Parse throws FormatException for a word that is not a number, and the
                    // catch prints its message.
                    component<Dropdown>(words[1]).value = int.Parse(words[2]);
                    break;
                case "show":
                    // Each active root object is printed with no index at depth 0, and show goes
                    // on down through its active children.
                    Player.objects.Where(o => o.transform.parent == null && o.activeSelf).ToList().ForEach(o => show(o, 0, ""));
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            // Any other exception prints only its message, and the loop goes on with the next
            // line.
            Console.WriteLine(e is IndexOutOfRangeException ? "missing words: " + line : e.Message);
        }
        // With a frameTime of 1/60 this gives 0.5 × 60 = 30 frames. The frames run even after an
        // unknown or failed command.
        Player.runFrames((int)Math.Round(0.5f / Player.frameTime));
    }

    // An object's name, then child indexes: "ItemList/0".
    public static GameObject find(string path)
    {
        // "ItemList/0" splits into ["ItemList", "0"]: the first object in Player.objects named
        // ItemList, then its child at index 0. Inactive objects match too.
        string[] parts = path.Split('/');
        GameObject found = Player.objects.FirstOrDefault(o => o.name == parts[0]);
        foreach (string part in parts.Skip(1))
        {
            // An unknown first name, a word that is not a number, or an index outside
            // 0..childCount-1 all give null rather than throwing.
            if (found == null || !int.TryParse(part, out int index) || index < 0 || index >= found.transform.childCount)
            {
                return null;
            }
            found = found.transform.GetChild(index).gameObject;
        }
        return found;
    }

    static T component<T>(string path) where T : Component
    {
        GameObject found = find(path);
        if (found == null || found.GetComponent<T>() == null)
        {
            throw new ArgumentException("no " + typeof(T).Name + " at " + path);
        }
        // This check comes after the existence check, so a hidden target gets its own message.
        // activeInHierarchy is false when any parent is inactive, so a control on a hidden panel
        // cannot be used.
        if (!found.activeInHierarchy)
        {
            throw new ArgumentException(path + " is not on the screen");
        }
        return found.GetComponent<T>();
    }

    // A button bound in the inspector: a public method of the scene's component of that type.
    static void call(string typeName, string methodName, string[] args)
    {
        // The name must be the full type name in the assembly that holds BasicNavigationScript;
        // for an unknown name GetType returns null.
        Type type = typeof(BasicNavigationScript).Assembly.GetType(typeName);
        UnityEngine.Object target = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
        // Only public instance methods count. An overloaded name makes GetMethod throw
        // AmbiguousMatchException, which run prints.
        MethodInfo method = target?.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance);
        if (method == null || method.GetParameters().Length != args.Length)
        {
            throw new ArgumentException("no component " + typeName + " with a method " + methodName + " of " + args.Length + " arguments");
        }
        // Each word is converted to its parameter's type, so "3" becomes 3 for an int.
        // DoNotWrapExceptions lets the method's own exception reach run's catch, and its message
        // is printed.
        method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray(), null);
    }

    // An object active in the hierarchy and what it shows, indented under its parent with its child index.
    static void show(GameObject shown, int depth, string index)
    {
        // Depth 2 indents four spaces, and index is "3 " for child 3, so the line starts "    3
        // Name".
        List<string> parts = new List<string> { new string(' ', 2 * depth) + index + shown.name };
        Text text = shown.GetComponent<Text>();
        InputField input = shown.GetComponent<InputField>();
        Dropdown dropdown = shown.GetComponent<Dropdown>();
        Image image = shown.GetComponent<Image>();
        RawImage raw = shown.GetComponent<RawImage>();
        RectTransform rect = shown.GetComponent<RectTransform>();
        VideoPlayer video = shown.GetComponent<VideoPlayer>();
        if (text != null) parts.Add("\"" + text.text + "\"");
        if (input != null) parts.Add("[" + input.text + "]");
        if (dropdown != null) parts.Add("{" + string.Join(", ", dropdown.options.Select(o => o.text)) + "} value " + dropdown.value);
        if (image != null) parts.Add("sprite " + size(image.sprite?.texture));
        if (raw != null) parts.Add("texture " + size(raw.texture));
        // Offsets are printed only when at least one of them is nonzero.
        if (rect.offsetMin.x != 0 || rect.offsetMin.y != 0 || rect.offsetMax.x != 0 || rect.offsetMax.y != 0)
        {
            parts.Add($"offsets ({rect.offsetMin.x}, {rect.offsetMin.y}) ({rect.offsetMax.x}, {rect.offsetMax.y})");
        }
        if (video != null) parts.Add(video.isPlaying ? "playing" : "not playing");
        Console.WriteLine(string.Join(" ", parts));
        for (int i = 0; i < shown.transform.childCount; i++)
        {
            GameObject child = shown.transform.GetChild(i).gameObject;
            // Inactive children are skipped, but each shown child keeps its real index, so the
            // printed numbers always match the child indexes that find expects.
            if (child.activeSelf)
            {
                show(child, depth + 1, i + " ");
            }
        }
    }

    static string size(Texture texture)
    {
        return texture == null ? "none" : texture.width + "x" + texture.height;
    }
}
