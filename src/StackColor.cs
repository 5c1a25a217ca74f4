/// <summary>
/// Four block colors, in the same order as the host's level-one block prefabs.
/// </summary>
public enum StackColor { YELLOW, GREEN, BLUE, RED }
