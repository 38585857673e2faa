/// <summary>
/// Lists back-end operations: loading or saving status and grid, plus UNKNOWN.
/// </summary>
public enum BackEndOperationType {
    UNKNOWN,
    LOAD_STATUS,
    SAVE_STATUS,
    LOAD_GRID,
    SAVE_GRID
}
