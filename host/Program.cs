// The start: plays the engine's part. It loads mainMenu, then reads one command a line from
// standard input (see README) until the input ends or the game calls Application.Quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Start has to come first: it gives SceneManager the build list and the scene builder, and
        // loads mainMenu before any command runs. The loop then stops at the end of input or once
        // Application.quitting is set.
        Start();
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null) Exec(line);
    }

    public static void Start()
    {
        SceneManager.sceneNames = Scenes.buildList;
        SceneManager.buildScene = Scenes.Build;
        // Index 0 of Scenes.buildList is mainMenu. Outside a frame, LoadScene builds it at once
        // and then wakes it.
        Application.LoadLevel(0);
    }

    public static void Exec(string line)
    {
        // Runs of spaces give no empty entries, so a blank line leaves nothing and returns.
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        try
        {
            switch (a[0])
            {
                case "load": Application.LoadLevel(a[1]); break;
                case "frames":
                    // The optional second number is the frame length in seconds, 0.02 by default.
                    // For example, "frames 50" runs 50 frames of 0.02 s, which is one second of
                    // game time at timeScale 1.
                    var seconds = a.Length > 2 ? Number(a[2]) : 0.02f;
                    for (int i = 0; i < int.Parse(a[1]); i++) Engine.Frame(seconds);
                    break;
                case "key": Input.Press(Enum.Parse<KeyCode>(a[1])); break;
                case "tap": Input.Tap(Number(a[1]), Number(a[2])); break;
                case "send":
                    var target = Named(a[1]);
                    // A Button whose interactable is false refuses the message. Any other object
                    // passes it to every MonoBehaviour on it, with at most one argument.
                    if (target.GetComponent<Button>() is Button b && !b.interactable) Console.WriteLine(a[1] + " is not interactable");
                    else target.SendMessage(a[2], a.Length > 3 ? Arg(a[3]) : null);
                    break;
                case "slide": Named(a[1]).GetComponent<Slider>().value = Number(a[2]); break;
                // The first active CNJoystick takes the axes. When there is none, the index throws
                // and the error is reported below.
                case "stick": UnityEngine.Object.FindObjectsOfType<CNJoystick>()[0].axis = new Vector2(Number(a[1]), Number(a[2])); break;
                case "move": Named(a[1]).transform.position = new Vector3(Number(a[2]), Number(a[3]), Number(a[4])); break;
                case "tag": Named(a[1]).tag = a[2]; break;
                case "active": Named(a[1]).SetActive(bool.Parse(a[2])); break;
                case "show": Show(string.Join(" ", a.Skip(1))); break;
                case "state":
                    Console.WriteLine($"scene {Application.loadedLevel} {Application.loadedLevelName}, timeScale {Format(Time.timeScale)}, " +
                        $"AudioListener.pause {AudioListener.pause}, ads shown {StartApp.StartAppWrapper.shown}");
                    Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
                    break;
                default: Console.WriteLine("unknown command: " + a[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // Only missing arguments, bad numbers, unknown key names and unknown objects end up
            // here. Other exceptions are not caught.
            Console.WriteLine("cannot do '" + line + "': " + e.Message);
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// The text is tried as a bool, then as a float, and is otherwise kept as text. For example,
    /// "true" gives true and "3" gives 3f, which Engine.Invoke then converts to the method's
    /// parameter type, such as int 3.
    /// </summary>
    static object Arg(string s) =>
        bool.TryParse(s, out var b) ? b : float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : s;

    /// <summary>
    /// Inactive objects are searched too, unlike GameObject.Find, so a hidden panel can still be
    /// named.
    /// </summary>
    static GameObject Named(string name) =>
        Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);

    static void Show(string name)
    {
        // DeclaredOnly leaves out inherited members such as enabled and gameObject, so enabled is
        // prepended by hand for behaviours.
        const BindingFlags own = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        foreach (var o in Engine.objects.Where(o => o.name == name))
        {
            Console.WriteLine($"{o.name}: active {o.activeInHierarchy}, tag {o.tag}, position {o.transform.position}, rotation {o.transform.rotation.eulerAngles}");
            foreach (var c in o.components.Where(c => !(c is Transform)))
            {
                var t = c.GetType();
                var values = t.GetFields(own).Select(f => f.Name + " " + Format(f.GetValue(c)))
                    .Concat(t.GetProperties(own).Select(p => p.Name + " " + Format(p.GetValue(c))));
                if (c is Behaviour behaviour) values = values.Prepend("enabled " + behaviour.enabled);
                Console.WriteLine("  " + t.Name + ": " + string.Join(", ", values));
            }
        }
    }

    /// <summary>
    /// The invariant culture keeps "." as the decimal point. Engine objects print by name, arrays
    /// element by element, and Vector2 is written out by hand because it is not IFormattable.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o.name,
        Array a => "[" + string.Join(", ", a.Cast<object>().Select(Format)) + "]",
        Vector2 v => Format(v.x) + ", " + Format(v.y),
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };
}
