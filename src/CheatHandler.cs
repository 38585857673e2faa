/// <summary>
/// Handler signature that receives the cheat as a plain string, not a CheatType.
/// </summary>
public delegate void CheatHandler(string type);
