// The start: does the engine's part. It builds the two scenes in code, loads the menu, then reads
// button presses from standard input, runs the frames and prints what a player would see change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    public static void Start()
    {
        Engine.Scenes[0] = Scenes.Menu;
        Engine.Scenes[1] = Scenes.Level;
        Engine.LoadScene(0);
    }

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Line(line);
    }

    // "OBJECT METHOD [NUMBER]" presses a button, then one frame runs; "wait SECONDS" runs frames.
    public static void Line(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        var before = Engine.Objects.ToDictionary(g => g, Look);
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
            Wait(seconds);
        else if (words.Length <= 3 && Engine.Send(words[0], words.Length > 1 ? words[1] : "", words.Length == 3 && int.TryParse(words[2], out var n) ? n : (object)null))
            Engine.Frame();
        else
        {
            Console.WriteLine("No active object '" + words[0] + "' with that method: " + line);
            return;
        }
        foreach (var g in Engine.Objects)
        {
            before.TryGetValue(g, out var old);
            var now = Look(g);
            if (now.text != null && now.text != (old.text ?? "")) Console.WriteLine(g.name + ": " + now.text);
            if (old.go != null && now.bar != old.bar) Console.WriteLine(g.name + ": " + now.bar);
            if (old.go != null && now.shown != old.shown) Console.WriteLine(g.name + (now.shown ? " shown" : " hidden"));
        }
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.Step); i++) Engine.Frame();
    }

    static (GameObject go, bool shown, string text, string bar) Look(GameObject g)
    {
        var slider = g.GetComponent<Slider>();
        var image = g.GetComponent<Image>();
        return (g, g.activeSelf, g.GetComponent<Text>()?.text,
            slider != null ? slider.value.ToString("0.#", CultureInfo.InvariantCulture) + "/" + slider.maxValue.ToString("0.#", CultureInfo.InvariantCulture)
            : image?.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
    }
}
