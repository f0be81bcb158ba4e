// The start: plays the Unity player's part. It registers the scenes and the prefabs, loads scene 0
// and runs frames on the player's commands (one a line): wait, key, hold, click, drag, tap, show, quit.
using System;
using System.Globalization;
using UnityEngine;

public class Player
{
    // Registers the four scenes and the prefabs under Resources; a fresh start of the engine.
    public static void Register()
    {
        Engine.Reset();
        Engine.RegisterScene(0, BootScenes.Boot);
        Engine.RegisterScene(1, BootScenes.Loading);
        Prefabs.Register();
        MenuScene.Register();
        BattleScene.Register();
    }

    // Registers everything and loads scene 0, as the Unity player does at launch.
    public static Player Start()
    {
        Register();
        Engine.LoadScene(0);
        Engine.Step();
        return new Player();
    }

    public static void Main()
    {
        Player player = Start();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            player.Execute(line);
        Engine.Quit();
    }

    // Thrown only by the parsing of a command's own words.
    class BadCommand : Exception { public BadCommand(string message) : base(message) { } }

    static string Word(string[] w, int i)
    {
        if (i >= w.Length) throw new BadCommand("Missing argument: ");
        return w[i];
    }

    static float Number(string[] w, int i)
    {
        if (!float.TryParse(Word(w, i), NumberStyles.Float, CultureInfo.InvariantCulture, out float n)) throw new BadCommand("Not a number in: ");
        return n;
    }

    // Carries out one command; prints why when it cannot.
    public void Execute(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            switch (w[0])
            {
                case "wait": Engine.Run(Number(w, 1)); break;
                case "key": Key(Word(w, 1), Engine.FrameTime); break;
                case "hold": Key(Word(w, 1), Number(w, 2)); break;
                case "click": Click(new Vector3(Number(w, 1), Number(w, 2), 0)); break;
                case "drag": Drag(new Vector3(Number(w, 1), Number(w, 2), 0), new Vector3(Number(w, 3), Number(w, 4), 0)); break;
                case "tap": Tap(Word(w, 1)); break;
                case "show": Show(Word(w, 1)); break;
                case "quit": Engine.Quit(); break;
                default: Console.WriteLine("Unknown command: " + w[0]); break;
            }
        }
        catch (BadCommand e) { Console.WriteLine(e.Message + line); }
    }

    static void Key(string name, float seconds)
    {
        if (!Enum.TryParse(name, out KeyCode key))
        {
            Console.WriteLine("Unknown key: " + name);
            return;
        }
        Input.SetKey(key, true);
        Engine.Run(Math.Max(seconds, Engine.FrameTime));
        Input.SetKey(key, false);
        Engine.Step();
    }

    public static void Click(Vector3 at)
    {
        Input.mousePosition = at;
        Input.mouseButton = true;
        Engine.Step();
        Input.mouseButton = false;
        Engine.Step();
    }

    static void Drag(Vector3 from, Vector3 to)
    {
        Input.mousePosition = from;
        Input.mouseButton = true;
        Engine.Step();
        for (int i = 1; i <= 6; i++)
        {
            Input.mousePosition = from + (to - from) * (i / 6f);
            Engine.Step();
        }
        Input.mouseButton = false;
        Engine.Step();
    }

    // Clicks where the camera that shows the active object sees its centre.
    static void Tap(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            Console.WriteLine("Cannot tap " + name + ": no active object has that name");
            return;
        }
        Vector3 centre = go.transform.position;
        foreach (Camera cam in Camera.allCameras)
        {
            if (!cam.Sees(centre)) continue;
            Click(cam.WorldToScreenPoint(centre));
            return;
        }
        Console.WriteLine("Cannot tap " + name + ": no camera shows it");
    }

    static void Show(string name)
    {
        GameObject go = Engine.FindAny(name);
        if (go == null)
        {
            Console.WriteLine(name + ": not found");
            return;
        }
        string text = "";
        SpriteText sprite = go.GetComponent<SpriteText>();
        if (sprite != null) text = " text \"" + sprite.Text + "\"";
        else if (go.guiText != null) text = " text \"" + go.guiText.text + "\"";
        Console.WriteLine(name + ": " + (go.active ? "active" : "inactive") + " at " + go.transform.position + " scale " + go.transform.localScale + text);
    }
}
