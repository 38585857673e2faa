/// <summary>
/// Parameterless, void-returning handler signature named for the start of a level.
/// </summary>
public delegate void LevelStartHandler();
