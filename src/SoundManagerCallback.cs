/// <summary>
/// Parameterless, void-returning callback signature named for the sound manager.
/// </summary>
public delegate void SoundManagerCallback();
