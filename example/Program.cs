/*
 * Runs the game from text: it registers the scenes, loads scene 0 and steps one frame, then plays
 * each non-blank input line and prints the screen after it, until Application.Quit is called or
 * input ends. Play turns a line into axis values, method calls and key presses, then steps the
 * frames. Screen lists the active scene and each live object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads scene 0, then reads lines "FRAMES [Axis=value]... [KeyCode]...
/// [Component.Method]...", runs them and prints the screen after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        // LoadScene only records the index, so the menu is built at the end of this frame and its
        // scripts start on the next one.
        Engine.Frame();
        Console.Write(Screen());
        string line;
        while (!Engine.QuitCalled && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            Play(line);
            Console.Write(Screen());
        }
    }

    // Axes are held for the frames, keys pressed on the first of them, and methods called before
    // them, as a UI button click does.
    public static void Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var held = new List<string>();
        foreach (string word in words.Skip(1))
        {
            // A word with '=' is split there, so "Vertical1=0.5" keeps its decimal point.
            string[] parts = word.Split(word.Contains('=') ? '=' : '.');
            if (word.Contains('='))
            {
                Engine.SetAxis(parts[0], float.Parse(parts[1], CultureInfo.InvariantCulture));
                held.Add(parts[0]);
            }
            else if (word.Contains('.'))
            {
                Type type = typeof(MenuManager).Assembly.GetType(parts[0]);
                // The method runs on the first live component of that type, before any frame;
                // First throws if there is none.
                type.GetMethod(parts[1]).Invoke(Engine.Objects.Select(o => o.GetComponent(type)).First(c => c != null), null);
            }
            else Engine.Press(Enum.Parse<KeyCode>(word));
        }
        // A count of 0 runs no frame, so a pressed key stays down into the next line; at 0.02 s a
        // frame, "50 ..." is one second of game time.
        for (int i = int.Parse(words[0]); i > 0 && !Engine.QuitCalled; i--) Engine.Frame();
        held.ForEach(axis => Engine.SetAxis(axis, 0));
    }

    // The scene's name, then a line per active object.
    public static string Screen()
    {
        var screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + "\n");
        foreach (GameObject o in Engine.Objects)
        {
            Vector3 p = o.transform.position;
            screen.Append(FormattableString.Invariant($"{o.name} [{o.tag}] ({p.x:0.00}, {p.y:0.00}, {p.z:0.00})"));
            if (o.GetComponent<Text>() is Text text) screen.Append($" text=\"{text.text}\"" + Shade(text.color));
            if (o.GetComponent<Slider>() is Slider slider) screen.Append(FormattableString.Invariant($" value={slider.value}"));
            if (o.GetComponent<Image>() is Image image) screen.Append(Shade(image.color));
            if (o.GetComponent<Renderer>() is Renderer renderer) screen.Append(Shade(renderer.material.color));
            if (o.GetComponent<Camera>() is Camera camera) screen.Append(FormattableString.Invariant($" fov={camera.fieldOfView:0.00}"));
            screen.Append('\n');
        }
        return screen.ToString();
    }

    /// <summary>
    /// Math.Round takes a .5 to the even neighbour: a channel of 0.5 gives 127.5, printed as 128.
    /// </summary>
    static string Shade(Color c) => $" color={Math.Round(c.r * 255)},{Math.Round(c.g * 255)},{Math.Round(c.b * 255)},{Math.Round(c.a * 255)}";
}
