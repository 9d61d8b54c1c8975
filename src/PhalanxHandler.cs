/*
 * Exposes one static string-to-integer dictionary shared across the assembly.
 */
using System.Collections.Generic;

class PhalanxHandler
{
    internal static Dictionary<string, int> Lookup;
}
