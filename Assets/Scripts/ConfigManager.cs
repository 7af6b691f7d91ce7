using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reads a config text into a flat list of nodes, in file order. One entry a line:
///   NAME = value   a value node typed by its text: true or false gives a BoolNode, a whole number
///                  an IntNode, a number with a point a FloatNode, anything else a StringNode (text
///                  in double quotes is always a StringNode, without the quotes)
///   NAME {         begins a section named NAME; sections may nest
///   }              ends the innermost open section; the end node carries that section's name
/// Blank lines and lines starting with # are skipped. Any other line is logged and skipped.
/// </summary>
public static class ConfigManager
{
    public static List<Node> getConfig(TextAsset asset)
    {
        return getConfig(asset.text);
    }

    public static List<Node> getConfig(string text)
    {
        List<Node> nodes = new List<Node>();
        Stack<string> openSections = new Stack<string>();

        foreach (string rawLine in text.Split('\n'))
        {
            string line = rawLine.Trim();
            int equals = line.IndexOf('=');

            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            else if (equals > 0)
            {
                nodes.Add(CreateValueNode(line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim()));
            }
            else if (line.EndsWith("{"))
            {
                string name = line.TrimEnd('{').Trim();
                openSections.Push(name);
                nodes.Add(new BeginSectionNode { name = name });
            }
            else if (line == "}" && openSections.Count > 0)
            {
                nodes.Add(new EndSectionNode { name = openSections.Pop() });
            }
            else
            {
                Debug.LogError("Config line not understood: " + line);
            }
        }

        return nodes;
    }

    private static ValueNode CreateValueNode(string name, string value)
    {
        bool boolValue;
        int intValue;
        float floatValue;

        if (value.Length >= 2 && value.StartsWith("\"") && value.EndsWith("\""))
        {
            value = value.Substring(1, value.Length - 2);
        }
        else if (bool.TryParse(value, out boolValue))
        {
            return new BoolNode { name = name, value = value, boolValue = boolValue };
        }
        else if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
        {
            return new IntNode { name = name, value = value, intValue = intValue };
        }
        else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue))
        {
            return new FloatNode { name = name, value = value, floatValue = floatValue };
        }

        return new StringNode { name = name, value = value, stringValue = value };
    }
}
