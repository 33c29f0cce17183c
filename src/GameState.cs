/// <summary>
/// The game's stored values, kept in the persistent profile. With no profile set, nothing is kept
/// and every int reads 0.
/// </summary>
public static class GameState
{
    public static Profile PersistentProfile;

    public static int GetInt(string key)
    {
        int value = 0;
        if (PersistentProfile != null)
        {
            PersistentProfile.ints.TryGetValue(key, out value);
        }
        return value;
    }

    public static void SetInt(string key, int value)
    {
        if (PersistentProfile != null)
        {
            PersistentProfile.ints[key] = value;
        }
    }

    public static void AddHighScore(string board, string name, int score, int rank)
    {
        PersistentProfile.highScores.Add(new Profile.HighScore { board = board, name = name, score = score, rank = rank });
    }

    /// <summary>
    /// Deletes every int and high score of the persistent profile.
    /// </summary>
    public static void DeleteAll()
    {
        if (PersistentProfile != null)
        {
            PersistentProfile.ints.Clear();
            PersistentProfile.highScores.Clear();
        }
    }
}
