// Starts the game through the player's own builders, in a fresh folder of its own for PlayerPrefs.json.
using System;
using System.Globalization;
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game : IDisposable
{
    public readonly string Folder = Directory.CreateTempSubdirectory("game").FullName;
    public Player Player;

    public string PrefsFile { get { return Path.Combine(Folder, "PlayerPrefs.json"); } }

    public Game()
    {
        PlayerPrefs.FilePath = PrefsFile;
        Application.platform = RuntimePlatform.WindowsEditor;
    }

    // Starts the player (scene 0) and runs the given game time.
    public Game Start(float seconds = 0.5f)
    {
        Player = Player.Start();
        Engine.Run(seconds);
        return this;
    }

    // Enters the battle of a level (1..5) as the loading scene opens it, the game started first if
    // it has not, with the profile set up and a seed for Random; returns the level's spawner.
    public InsectsLocus Battle(int level = 1, bool tutorial = false, int gold = 500, int seed = 1)
    {
        if (Player == null) Start();
        GameInfo.memberInfo.selectScene = level - 1;
        GameInfo.memberInfo.tutorialState = tutorial;
        GameInfo.memberInfo.gold = gold;
        UnityEngine.Random.seed = seed;
        Engine.LoadScene(3);
        Do("wait 1");
        return GameObject.Find("insectsLocus").GetComponent<InsectsLocus>();
    }

    public static int Gold { get { return GameInfo.memberInfo.gold; } }

    // Whether the object of that name (an active one first) is active.
    public static bool Active(string name)
    {
        GameObject go = Engine.FindAny(name);
        return go != null && go.active;
    }

    public void Do(params string[] commands)
    {
        foreach (string command in commands) Player.Execute(command);
    }

    // The profile as saved in PlayerPrefs.json.
    public static MemberInfoDto Saved()
    {
        PlayerPrefs.Reload();
        return JsonMapper.ToObject<MemberInfoDto>(PlayerPrefs.GetString("MemberInfoDto"));
    }

    // Clicks where the battle camera shows a world point.
    public void ClickAt(Vector3 world)
    {
        Vector3 s = MainGUI.battleCamera.WorldToScreenPoint(world);
        Do(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", s.x, s.y));
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(Folder, true);
    }
}
