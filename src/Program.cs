using System;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the Gift panel in a console. It fills the managers from
/// the game data, as the scene would, then runs a frame at the start and one for each typed line.
/// Arguments: [uuid reportId].
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        GameData.Read<ItemManager>().Awake();
        GameData.Read<AchievementManager>().Awake();
        GameData.Read<LevelManager>().Awake();
        DebugMenu_Gift menu = new DebugMenu_Gift();
        if (args.Length >= 2)
        {
            menu.Setup(args[0], args[1]);
        }
        string line = null;
        do
        {
            if (menu.IsAvailable())
            {
                Console.WriteLine("=== " + menu.Name + " ===");
                GUILayout.Frame(line, menu.Draw);
            }
        }
        while ((line = Console.ReadLine()) != null);
    }
}
