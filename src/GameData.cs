using System;
using System.IO;
using System.Text.Json;

/// <summary>
/// Reads the game data that the scene holds (GameData.json beside the program): each manager takes
/// its own fields from it.
/// </summary>
public static class GameData
{
    private static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true };

    public static T Read<T>()
    {
        return JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameData.json")), s_options);
    }
}
