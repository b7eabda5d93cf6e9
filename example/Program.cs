// The start: does the engine's part for the game scripts. It loads the scene menu, then reads one
// command a line from standard input and plays it as the player would (# starts a comment):
//   wait S                 lets S seconds pass, in frames of 1/60 s
//   cut X                  the blade sweeps over the first object on screen tagged or named X
//   click OBJECT METHOD    presses the button wired to public METHOD on the object named OBJECT
//   hold KEY S             holds KEY (space) for S seconds
//   show                   prints the screen
// --prefs FILE loads PlayerPrefs from key=value lines first and writes them back at the end.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const float FrameTime = 1f / 60;

    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string prefs = args.Length == 2 && args[0] == "--prefs" ? args[1] : null;
        if (prefs != null && File.Exists(prefs))
        {
            foreach (string[] pair in File.ReadAllLines(prefs).Select(l => l.Split('=')).Where(p => p.Length == 2))
            {
                PlayerPrefs.SetInt(pair[0].Trim(), int.Parse(pair[1]));
            }
        }
        Scenes.Register();
        Scenes.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
        if (prefs != null)
        {
            File.WriteAllLines(prefs, Engine.Prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static void Run(string line)
    {
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        Console.WriteLine("> " + string.Join(" ", words));
        switch (words[0])
        {
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Wait(seconds);
                break;
            case "cut" when words.Length == 2:
                Cut(words[1]);
                break;
            case "click" when words.Length == 3:
                Click(words[1], words[2]);
                break;
            case "hold" when words.Length == 3 && Enum.TryParse(words[1], true, out KeyCode key) && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float held):
                Engine.Held.Add(key);
                Wait(held);
                Engine.Held.Remove(key);
                break;
            case "show" when words.Length == 1:
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + string.Join(" ", words));
                break;
        }
    }

    static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
        {
            Engine.Frame(FrameTime);
        }
    }

    /// <summary>On screen: active and within 20 units of the camera, so an object moved 100 units
    /// away after a cut no longer counts.</summary>
    static void Cut(string name)
    {
        GameObject blade = GameObject.FindGameObjectWithTag("blade");
        Vector3 view = Camera.main.transform.position;
        GameObject target = Engine.Active().FirstOrDefault(g => (g.tag == name || g.name == name || g.name == name + "(Clone)")
            && Math.Abs(g.transform.position.x - view.x) < 20 && Math.Abs(g.transform.position.y - view.y) < 20);
        if (target == null || blade == null)
        {
            Console.WriteLine(name + " is not on screen");
            return;
        }
        Engine.Cut(target, blade.GetComponent<Collider2D>());
        Engine.Frame(FrameTime);
    }

    static void Click(string name, string method)
    {
        MonoBehaviour script = GameObject.Find(name)?.GetComponent<MonoBehaviour>();
        MethodInfo action = script?.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
        if (action == null)
        {
            Console.WriteLine("no button " + method + " on " + name + " on screen");
            return;
        }
        action.Invoke(script, null);
        Engine.Frame(FrameTime);
    }

    static void Show()
    {
        var vignette = Scenes.Profile.vignette.settings;
        Console.WriteLine($"scene {Engine.Scene}, time scale {Time.timeScale:0.##}, volume {AudioListener.volume}, vignette {vignette.intensity} {vignette.color}, camera {Camera.main?.transform.position}");
        foreach (GameObject g in Engine.Active())
        {
            string path = g.name;
            for (Transform t = g.transform.parent; t != null; t = t.parent)
            {
                path = t.name + "/" + path;
            }
            string text = g.GetComponent<TextMeshProUGUI>()?.text ?? g.GetComponent<TextMeshPro>()?.text;
            Text label = g.GetComponent<Text>();
            Image image = g.GetComponent<Image>();
            SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
            if (text != null)
            {
                Console.WriteLine($"  {path}: \"{text}\"");
            }
            if (label != null)
            {
                Console.WriteLine($"  {path}: \"{label.text}\" {label.color}");
            }
            if (image != null)
            {
                Console.WriteLine($"  {path}: image {image.sprite?.name ?? "none"} {image.color} fill {image.fillAmount:0.###} {(image.enabled ? "shown" : "hidden")}");
            }
            if (sprite != null && sprite.enabled && sprite.sprite != null)
            {
                Console.WriteLine($"  {path}: sprite {sprite.sprite.name} at {g.transform.position}");
            }
        }
    }
}
