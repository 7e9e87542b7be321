using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host afresh in mainMenu and drives it with the host's own commands.</summary>
public abstract class HostScene
{
    protected HostScene()
    {
        Engine.objects.Clear();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        AudioListener.pause = false;
        Application.quitting = false;
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        Program.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Exec(command);
    }

    protected static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
    protected static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();
    protected static string TextOf(string name) => Get<UnityEngine.UI.Text>(name).text;
}
