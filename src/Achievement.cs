/// <summary>
/// A challenge. Whether it is done is kept in the persistent profile.
/// </summary>
public class Achievement
{
    public string name;

    public bool IsDone
    {
        get { return GameState.GetInt("achievement_" + name) != 0; }
        set { GameState.SetInt("achievement_" + name, value ? 1 : 0); }
    }

    /// <summary>
    /// Takes the challenge off the player's active challenges.
    /// </summary>
    public void Complete()
    {
        AchievementManager.Instance.activeAchievements.Remove(this);
    }
}
