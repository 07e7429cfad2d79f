/// <summary>
/// Called by DirectionManager when a move ends.
/// </summary>
public delegate void CallBackFunc(PassParam objParam);
