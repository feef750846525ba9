/// <summary>
/// Three delegate types that take no arguments and return nothing.
/// </summary>
public delegate void MYLOADING_CALLBACK();
public delegate void MYAD_CALLBACK();
public delegate void RateCallBack();
