// Stand-in only (no SDK has it): the one console line each SDK stand-in writes for a call it receives,
// as the device log would show it.
using System;
using System.Collections.Generic;
using System.Linq;

internal static class SdkLog
{
    /// Writes "<sdk>: <what>".
    public static void Write(string sdk, string what)
    {
        Console.WriteLine(sdk + ": " + what);
    }

    /// Writes "<sdk>: <what>", then the values as " k=v,k=v" when there are any.
    public static void Write<T>(string sdk, string what, IEnumerable<KeyValuePair<string, T>> values)
    {
        Write(sdk, values == null || !values.Any() ? what : what + " " + string.Join(",", values.Select(v => v.Key + "=" + v.Value)));
    }
}
