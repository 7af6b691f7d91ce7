/*
 * Parses localization text into a dictionary that maps keys to a text and a font size. The LORVOZA
 * format splits content into entries at lines starting with ';': the first line of an entry holds
 * pipe-separated fields, and the lines after it form the text. ParseLprojWithFile reads "key" =
 * "size|field|text"; lines instead. In both formats, bad entries and duplicate keys are logged and
 * skipped, so the first value for a key wins. An unexpected failure returns whatever was parsed up
 * to that point.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;
using UnityEngine;

/*
 * .LPROJ file parser for files which use LORVOZA's formatting.
 * 
 * This includes the following format features :
 * 
 * 1. FontSize
 * 2. Multi-Line text
 *
 * To use correctly, call ParseLORVOZAFormatWithFile.
 */

public class LprojParser
{
    /// <summary>
    /// The private constructor limits the class to its static methods.
    /// </summary>
    private LprojParser()
    {

    }

    public static Dictionary<string, StringSizePair> ParseLORVOZAFormatWithFile(string fileContent)
    {
        Dictionary<string, StringSizePair> translations = new Dictionary<string, StringSizePair>();
        translations.Clear();

        try
        {
            Regex newLines = new Regex(@"\n;");
            string[] entries = newLines.Split(fileContent);
            string[] parts;

            foreach(string entry in entries)
            {
                // The leading ';' is trimmed because the first entry keeps its marker after the
                // split. Splitting the whole entry on '|' puts the key and the font size at
                // indexes 0 and 1.
                parts = entry.TrimStart(';').Split('|');

                // For example, "HELLO|30|x\r\nHello\r\nWorld" skips its first line and yields the
                // text "Hello@@World", with newlines turned into "@@" and carriage returns
                // dropped.
                StringReader strReader = new StringReader(entry);
                /*Skip the first line*/
                strReader.ReadLine();
                string entryText = strReader.ReadToEnd();
                entryText = entryText.Replace("\n", "@@");
                entryText = entryText.Replace("\r", string.Empty);
                /*Just in case the comment row is at the end, although such a thing is not expected*/
                entryText = entryText.Trim().Trim('@');

                int size = 0;

                // An entry with no '|' or a non-numeric size fails here and is skipped.
                try
                {
                    size = int.Parse(parts[(int)TranslationValues.FontSize], CultureInfo.InvariantCulture);
                }
                catch
                {
                    Debug.LogError("Invalid font size for key: " + parts[(int)TranslationValues.Key] + " with line " + entry);
                    continue;
                }
                
                StringSizePair pair = new StringSizePair(entryText, size);

                // Add throws on a key already present, so the existing value stays in place and
                // only a log entry is written.
                try
                {
                    translations.Add(parts[(int)TranslationValues.Key], pair);
                }
                catch
                {
                    if (translations[parts[(int)TranslationValues.Key]].str == pair.str)
                    {
                        Debug.LogError("Duplicate Key (" + parts[(int)TranslationValues.Key] + ") - SAME TEXT\n" + translations[parts[(int)TranslationValues.Key]].str);
                    }
                    else
                    {
                        Debug.LogError("Duplicate Key (" + parts[(int)TranslationValues.Key] + ") - DIFFERENT TEXT\n1st Text : " + translations[parts[(int)TranslationValues.Key]].str + "\n2nd Text : " + pair.str);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log("Exception: " + ex.ToString());
        }

        return translations;
    }

    public static Dictionary<string, StringSizePair> ParseLprojWithFile(string filename)
    {
        Dictionary<string, StringSizePair> translations = new Dictionary<string, StringSizePair>();
        translations.Clear();

        try
        {
            using (StringReader reader = new StringReader(ExternalData.LoadTextFromExternalData(filename)))
            {
                string line;

                while ((line = reader.ReadLine()) != null)
                {
                    try
                    {
                        // The line splits only at the first '=', so the text may contain '='. A
                        // line with no '=', including a blank line, throws and is logged as a
                        // warning.
                        string[] parts = line.Split(new char[] { '=' }, 2);

                        parts[0] = parts[0].Trim().Trim(new char[] { '"' });
                        parts[1] = parts[1].Replace("\\\"", "\"");

                        //Remove the semicolon and whitespace at the end of the line
                        parts[1] = parts[1].Trim().TrimEnd(new char[] { ';' });

                        //Remove the starting and ending ".
                        parts[1] = parts[1].Trim(new char[] { '"' });

                        // At most 3 fields are split, so for "30|x|Hi | there" the size is 30 and
                        // the text is "Hi | there". The middle field is not read.
                        string[] fields = parts[1].Split(new char[] { '|' }, 3);

                        int size = int.Parse(fields[0], CultureInfo.InvariantCulture);

                        string translateValue = fields[2];

                        StringSizePair pair = new StringSizePair(translateValue, size);

                        try
                        {
                            translations.Add(parts[0], pair);
                        }
                        catch
                        {
                            if (translations[parts[(int)TranslationValues.Key]].str == pair.str)
                            {
                                Debug.LogError("Duplicate Key (" + parts[(int)TranslationValues.Key] + ") - SAME TEXT\n" + translations[parts[(int)TranslationValues.Key]].str);
                            }
                            else
                            {
                                Debug.LogError("Duplicate Key (" + parts[(int)TranslationValues.Key] + ") - DIFFERENT TEXT\n1st Text : " + translations[parts[(int)TranslationValues.Key]].str + "\n2nd Text : " + pair.str);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.LogWarning("Exception: " + ex.ToString());
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log("Exception: " + ex.ToString());
        }
        return translations;
    }

    /// <summary>
    /// These are the indexes of the pipe-separated fields on an entry's first line; only Key and
    /// FontSize are read here.
    /// </summary>
    private enum TranslationValues
    {
        Key = 0,
        FontSize,
        Modifier,
        ReferenceText
    }
}
