/// <summary>
/// Tool kinds; selecting a CanRead tool shows the reading glass.
/// </summary>
public enum ToolType
{
    Normal,
    CanRead,
}
