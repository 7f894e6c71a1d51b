using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

// Each test starts the engine afresh on its own persistent data folder, and plays through the host.
static class World
{
    public static string Fresh()
    {
        string path = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(path);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", path);
        Engine.Reset();
        return path;
    }

    // The player starts the game from the menu (a new game on a fresh folder, else a continue).
    public static void Start()
    {
        Host.Start();
        Host.Do("wait 0.1");
        Host.Do("tap Play");
        Host.Do("wait 0.1");
    }

    // A new game, past the intro pages and the tutorial: ready to play.
    public static void Play()
    {
        Fresh();
        Start();
        for (int i = 0; i < 3; i++) Host.Do("tap ButtonSkip");
        Host.Do("tap ButtonCloseTutor");
    }

    // The game quit and started again on the same data folder.
    public static void Restart()
    {
        Engine.Reset();
        Start();
    }

    public static string Id(string itemName) => ItemsSetup.Instance.GetStatsByName(itemName).itemID;

    // Every log line from now on.
    public static List<string> Logs()
    {
        var logs = new List<string>();
        Application.logMessageReceived += (text, trace, type) => logs.Add(text);
        return logs;
    }

    // The journal's lines, the queued ones too.
    public static List<string> Journal()
    {
        Transform j = LootJournal.Instance.transform;
        return Enumerable.Range(0, j.childCount).Select(i => j.GetChild(i).GetComponent<LootJournalItem>().text.text).ToList();
    }
}
