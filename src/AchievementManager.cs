using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
    public static AchievementManager Instance { get; private set; }

    /// <summary>
    /// The global challenges; items hold challenges of their own.
    /// </summary>
    public Achievement[] achievements = new Achievement[0];

    /// <summary>
    /// The global challenges the player is working on.
    /// </summary>
    public List<Achievement> activeAchievements = new List<Achievement>();

    public void Awake()
    {
        Instance = this;
        DebugRefresh();
    }

    public void ClearActiveAchievements()
    {
        activeAchievements.Clear();
    }

    /// <summary>
    /// Makes every global challenge that is not done active again.
    /// </summary>
    public void DebugRefresh()
    {
        activeAchievements = achievements.Where(achievement => !achievement.IsDone).ToList();
    }
}
