using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance { get; private set; }

    /// <summary>
    /// The player's ranks, in order.
    /// </summary>
    public LevelDescriptor[] levelDescriptors = new LevelDescriptor[0];

    public class LevelDescriptor
    {
        /// <summary>
        /// How many challenges complete this rank.
        /// </summary>
        public int pointsToComplete;
    }

    public void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Loads the level descriptors from the game data again.
    /// </summary>
    public void Load()
    {
        levelDescriptors = GameData.Read<LevelManager>().levelDescriptors;
    }
}
