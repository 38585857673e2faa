/// <summary>
/// Handler signature that receives only the sender, typed as a plain object.
/// </summary>
public delegate void OptionsHandler(object sender);
