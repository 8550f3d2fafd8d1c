/// <summary>
/// Receives the loaded PairData and the user data given to Load.
/// </summary>
public delegate void PairDataEventHandler(PairData pData, object inUserData);
