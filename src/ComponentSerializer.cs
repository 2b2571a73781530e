/// <summary>
/// Contract for a named source that reports whether it has data and supplies it.
/// </summary>
public interface ComponentSerializer
{
    bool HasData();
    string GetDataName();
    object GetData();
}
