/// <summary>
/// Delegado a invocar cuando termina la carga correctamente.
/// </summary>
public delegate void LoadFinishOk();
