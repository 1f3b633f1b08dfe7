// The start: builds the game scene as Unity would load it, then runs frames and reads typed
// lines, one a line, as a player's input. Ending the input ends the program.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scene.Build();
        EngineHost.Wait(0.5f);
        Console.WriteLine("Ready: click <button>, tap, wait <seconds>, score <n>, fill, show <object>");
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "click":
                    Console.WriteLine(EngineHost.Click(arg) ? "clicked " + arg : arg + " is not on screen or not reachable");
                    EngineHost.Wait(0.1f);
                    break;
                case "tap":
                    EngineHost.MouseDown();
                    EngineHost.RunFrame(0.05f);
                    EngineHost.MouseUp();
                    EngineHost.Wait(0.1f);
                    break;
                case "wait":
                    EngineHost.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "score":
                    Global.Score = int.Parse(arg);
                    EngineHost.Wait(0.5f);
                    break;
                case "fill":
                    // As the board play would leave it: every cell taken, then the check it runs.
                    for (int i = 0; i < Grid.Size * Grid.Size; i++)
                    {
                        Grid.cells[i / Grid.Size, i % Grid.Size] = 1;
                    }
                    Plan.CheckOver();
                    EngineHost.Wait(0.5f);
                    break;
                case "show":
                    Show(arg);
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("unknown: " + line);
                    break;
            }
        }
    }

    // What a named object holds on screen: whether it is active, and its texts.
    static void Show(string name)
    {
        GameObject go = Scene.FindAny(name);
        if (go == null)
        {
            Console.WriteLine(name + ": not in the scene");
            return;
        }
        Console.WriteLine(name + (go.activeInHierarchy ? ": shown" : ": hidden"));
        foreach (Text t in go.GetComponentsInChildren<Text>(false).Where(t => t.text != ""))
        {
            Console.WriteLine("  " + t.gameObject.name + ": " + t.text);
        }
        Slider slider = go.GetComponent<Slider>();
        if (slider != null)
        {
            Console.WriteLine("  value: " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        }
        foreach (ParticleSystem p in go.GetComponentsInChildren<ParticleSystem>(false))
        {
            Console.WriteLine("  " + p.name + (p.isPlaying ? ": playing" : ": stopped"));
        }
    }
}
