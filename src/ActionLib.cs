/*
 * Two internal classes each expose a static string-to-int Map, null until assigned.
 */
using System.Collections.Generic;

internal class InternalLookupB
{
    internal static Dictionary<string, int> Map;
}

internal class InternalLookupA
{
    internal static Dictionary<string, int> Map;
}
