using System.Text.Json.Serialization;

/// <summary>
/// Something the player can unlock. Its flags are kept in the persistent profile.
/// </summary>
[JsonDerivedType(typeof(Slope), "Slope")]
public class Item
{
    public string name;
    public Achievement[] achievements = new Achievement[0];

    public bool Unlocked
    {
        get { return GameState.GetInt("item_unlocked_" + name) != 0; }
        set { GameState.SetInt("item_unlocked_" + name, value ? 1 : 0); }
    }

    public bool IsNew
    {
        get { return GameState.GetInt("item_new_" + name) != 0; }
        set { GameState.SetInt("item_new_" + name, value ? 1 : 0); }
    }

    public bool HasBeenUsed
    {
        get { return GameState.GetInt("item_used_" + name) != 0; }
        set { GameState.SetInt("item_used_" + name, value ? 1 : 0); }
    }
}

public class Slope : Item
{
    /// <summary>
    /// The board under which the slope's high scores are kept.
    /// </summary>
    public string getLeaderboardId()
    {
        return "leaderboard_" + name;
    }
}
