/*
 * Checks how LprojParser turns a text of ";KEY|size||" headers, each followed by text lines, into
 * a key-to-text-and-font-size dictionary: joined lines, skipped entries and duplicate keys.
 */
using System.Collections.Generic;
using Xunit;

public class LprojParserTests
{
    [Fact]
    public void TextLinesAfterTheHeaderAreJoinedWithAtSigns()
    {
        // CRLF and LF line endings are mixed on purpose; both split lines the same way, and the
        // two lines join with "@@".
        Dictionary<string, StringSizePair> texts = LprojParser.ParseLORVOZAFormatWithFile(";QUESTION|30||\r\nDelete the profile\r\n{0}?\r\n;OK|28||\nOK\n");

        Assert.Equal("Delete the profile@@{0}?", texts["QUESTION"].str);
        Assert.Equal(30, texts["QUESTION"].fontSize);
        Assert.Equal("OK", texts["OK"].str);
    }

    [Fact]
    public void EntryWithABadFontSizeIsSkipped()
    {
        // "big" does not parse as a font size, so that entry is dropped while the next one still
        // loads.
        Dictionary<string, StringSizePair> texts = LprojParser.ParseLORVOZAFormatWithFile(";TITLE|big||\nTitle\n;OK|28||\nOK");

        Assert.False(texts.ContainsKey("TITLE"));
        Assert.Equal("OK", texts["OK"].str);
    }

    [Fact]
    public void DuplicateKeyKeepsTheFirstText()
    {
        // The second PLAY entry loses both its text and its font size of 40.
        Dictionary<string, StringSizePair> texts = LprojParser.ParseLORVOZAFormatWithFile(";PLAY|28||\nPlay\n;PLAY|40||\nStart");

        Assert.Equal("Play", texts["PLAY"].str);
        Assert.Equal(28, texts["PLAY"].fontSize);
    }
}
