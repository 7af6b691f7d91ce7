// Stand-in for Prime31's demo result logger: logs an SDK result in one line, tables and lists written out.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ResultLogger
{
    public static void logObject(object result)
    {
        Debug.Log("ResultLogger: " + Format(result));
    }

    internal static string Format(object value)
    {
        List<string> parts = new List<string>();
        if (value is IDictionary table)
        {
            foreach (DictionaryEntry entry in table)
            {
                parts.Add(entry.Key + ": " + Format(entry.Value));
            }
            return "{" + string.Join(", ", parts) + "}";
        }
        if (value is IEnumerable list && !(value is string))
        {
            foreach (object item in list)
            {
                parts.Add(Format(item));
            }
            return "[" + string.Join(", ", parts) + "]";
        }
        return value == null ? "null" : value.ToString();
    }
}
