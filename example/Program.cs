using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. It builds the scenes, loads MainMenu and runs frames from
/// commands typed one a line (see README).
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Starts the game afresh in MainMenu and runs its first frame.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.Start(0);
        Engine.Step();
    }

    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            switch (w[0])
            {
                case "wait": Engine.Step(w.Length > 1 ? int.Parse(w[1]) : 1); return;
                case "hold": Input.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture)); return;
                case "press": Input.Press(w[1]); return;
                case "click": Click(w[1], w.Length > 2 ? w[2] : null); return;
                case "show": Show(); return;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException) { }
        Console.WriteLine("commands: wait [N], hold Horizontal V, press NAME, click METHOD [ARG], show");
    }

    /// <summary>What a UI button, slider or toggle does: calls the public method on every active script that has it.</summary>
    static void Click(string method, string arg)
    {
        bool found = false;
        foreach (MonoBehaviour script in Engine.Active().SelectMany(go => go.GetComponents<MonoBehaviour>()).Where(m => m.enabled))
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (m == null || m.GetParameters().Length != (arg == null ? 0 : 1)) continue;
            found = true;
            object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            try { m.Invoke(script, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
        if (!found) Console.WriteLine("no active script has " + method);
    }

    /// <summary>The renderer's stand-in: each active object with its position, slider and text.</summary>
    static void Show()
    {
        Console.WriteLine($"scene {UnityEngine.SceneManagement.SceneManager.GetActiveScene().name}, time {Time.time:0.00}");
        foreach (GameObject go in Engine.Active())
        {
            string line = $"  {go.name} {(Vector2)go.transform.position}";
            if (go.GetComponent<Slider>() is Slider s) line += $" slider {s.value:0.##}/{s.maxValue:0.##}";
            if (go.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI t && t.enabled) line += $" text \"{t.text}\"";
            Console.WriteLine(line);
        }
    }
}
