using UnityEngine;

public class GUITutorials : MonoBehaviour
{
    public static GUITutorials Instance { get; private set; }

    public bool AutoShow;

    /// <summary>
    /// Called by the engine when the object is loaded.
    /// </summary>
    public void Awake()
    {
        Instance = this;
    }
}
