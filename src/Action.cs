namespace BelriMex
{
    using System;

    /// <summary>
    /// Project delegates under the BelriMex namespace that share names with the System delegates,
    /// so a file that imports both namespaces gets ambiguous references.
    /// </summary>
    public delegate void Action();

    public delegate void Action<T1, T2>(T1 param1, T2 param2);
    public delegate void Action<T1, T2, T3>(T1 param1, T2 param2, T3 param3);

    public delegate R Func<R>();
    public delegate R Func<T, R>(T param);
    public delegate R Func<T1, T2, R>(T1 param1, T2 param2);
    public delegate R Func<T1, T2, T3, R>(T1 param1, T2 param2, T3 param3);
}
