using UnityEngine;

public class SkiGameManager : MonoBehaviour
{
    public static SkiGameManager Instance { get; private set; }

    public bool TitleScreenActive;

    /// <summary>
    /// Called by the engine when the object is loaded.
    /// </summary>
    public void Awake()
    {
        Instance = this;
    }
}
