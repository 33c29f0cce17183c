/// <summary>
/// A panel of the staff debug menu. It is drawn each frame while IsAvailable() says so.
/// </summary>
public abstract class DebugMenu
{
    public abstract string Name { get; }

    public abstract bool IsAvailable();

    public abstract void Draw();
}
