/*
 * Tests ConfigManager.getConfig, which turns config text into a flat list of nodes in file order:
 * one node per value, plus a begin node and an end node for each section. Each value's node type
 * is picked from the form of its text, and unreadable lines are dropped.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class ConfigManagerTests
{
    [Fact]
    public void ValuesAreTypedByTheirText()
    {
        // "true" gives a BoolNode, 12 an IntNode, 2.5 a FloatNode, and any other text a
        // StringNode. The quoted "42" is kept as a string, not an int.
        List<Node> nodes = ConfigManager.getConfig("FLAG = true\nCOUNT = 12\nTIME = 2.5\nID = com.example.game\nCODE = \"42\"");

        Assert.True(((BoolNode)nodes[0]).boolValue);
        Assert.Equal(12, ((IntNode)nodes[1]).intValue);
        Assert.Equal(2.5f, ((FloatNode)nodes[2]).floatValue);
        Assert.Equal("com.example.game", ((StringNode)nodes[3]).stringValue);
        Assert.Equal("42", ((StringNode)nodes[4]).stringValue);
        // The raw value text is kept, with the quotes around "42" removed.
        Assert.Equal(new[] { "true", "12", "2.5", "com.example.game", "42" }, nodes.Select(n => ((ValueNode)n).value));
        Assert.Equal(new[] { "FLAG", "COUNT", "TIME", "ID", "CODE" }, nodes.Select(n => n.name));
    }

    [Fact]
    public void SectionsNestAndEachEndCarriesItsSectionName()
    {
        List<Node> nodes = ConfigManager.getConfig("MENU {\n  MENUID = 1\n  MENU_ITEM {\n    TEXTID = PLAY\n  }\n}\n");

        // Nesting shows only as order, and each closing brace's node takes the name of the section
        // it closes.
        Assert.Equal(new[] { "Begin MENU", "Value MENUID", "Begin MENU_ITEM", "Value TEXTID", "End MENU_ITEM", "End MENU" },
            nodes.Select(n => (n is BeginSectionNode ? "Begin " : n is EndSectionNode ? "End " : "Value ") + n.name));
    }

    [Fact]
    public void CommentsBlankAndUnreadableLinesAreSkipped()
    {
        // Of the CRLF-ended lines, the '#' comment, the blank line, the line without '=' and the
        // unmatched '}' all yield no node, leaving MAJOR alone.
        List<Node> nodes = ConfigManager.getConfig("# version\r\n\r\nNOT A VALUE\r\n}\r\nMAJOR = 1\r\n");

        IntNode major = Assert.IsType<IntNode>(Assert.Single(nodes));
        Assert.Equal("MAJOR", major.name);
        Assert.Equal("1", major.value);
    }
}
