/// <summary>
/// Declares the callback delegate shapes. There is one set that returns nothing and one generic on
/// a result R, each taking zero to three typed arguments.
/// </summary>
public delegate void cf_GlobalCallback();
public delegate R cf_GlobalCallbackReturn<R>();

public delegate R cf_GlobalCallbackReturn<T, R>(T arg1);
public delegate R cf_GlobalCallbackReturn<T, U, R>(T arg1, U arg2);
public delegate R cf_GlobalCallbackReturn<T, U, V, R>(T arg1, U arg2, V arg3);

public delegate void cf_GlobalCallback<T>(T arg1);
public delegate void cf_GlobalCallback<T, U>(T arg1, U arg2);
public delegate void cf_GlobalCallback<T, U, V>(T arg1, U arg2, V arg3);
