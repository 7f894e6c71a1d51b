using System;
using System.IO;
using UnityEngine;

// Each test starts the engine afresh on its own persistent data folder.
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
}
