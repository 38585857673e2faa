/// <summary>
/// Parameterless, void-returning handler signature named for the loading of a room.
/// </summary>
public delegate void RoomLoadingHandler();
