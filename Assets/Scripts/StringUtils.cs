using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Text helpers.
/// </summary>
public static class StringUtils
{
    /// <summary>
    /// The mean width of a character, in character sizes: fonts are art, so text is measured by
    /// this.
    /// </summary>
    private const float CharacterWidth = 0.5f;

    /// <summary>
    /// Breaks the text mesh's lines between words so that none is wider than maxWidth; a single
    /// word wider than that keeps a line of its own. Line breaks already there stay.
    /// </summary>
    public static void WrapText(TextMesh textMesh, float maxWidth)
    {
        float maxCharacters = maxWidth / (textMesh.characterSize * CharacterWidth);
        List<string> lines = new List<string>();
        foreach (string paragraph in textMesh.text.Split('\n'))
        {
            string line = null;
            foreach (string word in paragraph.Split(' '))
            {
                if (line != null && line.Length + 1 + word.Length > maxCharacters)
                {
                    lines.Add(line);
                    line = word;
                }
                else
                {
                    line = line == null ? word : line + " " + word;
                }
            }
            lines.Add(line);
        }
        textMesh.text = string.Join("\n", lines.ToArray());
    }
}
