// Summary:
//     Callback que deben de proporcionar los procesos que llaman a las operaciones
//     de back end.
public delegate void LegoBackEndCallbackStr(CommResult cr, string msg);
