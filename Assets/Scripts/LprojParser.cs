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
    private LprojParser()
    {

    }

    public static Dictionary<string, StringSizePair> ParseLORVOZAFormatWithFile(string fileContent)
    {
        Dictionary<string, StringSizePair> returnVal = new Dictionary<string, StringSizePair>();
        returnVal.Clear();

        try
        {
            // Entries start with a semicolon at the start of a line; splitting on newline plus
            // semicolon separates them while keeping multi-line texts together.
            Regex newLines = new Regex(@"\n;");
            string[] _allRows = newLines.Split(fileContent);
            string[] parts;

            foreach(string str in _allRows)
            {
                // The first line of an entry is the header, with key, font size, modifier and
                // reference text separated by pipes.
                parts = str.TrimStart(';').Split('|');

                StringReader strReader = new StringReader(str);
                /*Skip the first line*/
                strReader.ReadLine();
                // Everything after the header is the text; newlines become "@@" and carriage
                // returns are dropped, so Windows and Unix files give the same result.
                string secondLine = strReader.ReadToEnd();
                secondLine = secondLine.Replace("\n", "@@");
                secondLine = secondLine.Replace("\r", string.Empty);
                /*Just in case the comment row is at the end, although such a thing is not expected*/
                secondLine = secondLine.Trim().Trim('@');

                int size = 0;

                try
                {
                    // An entry whose size is not an integer, or whose header lacks a size field,
                    // is logged and skipped.
                    size = int.Parse(parts[(int)TranslationValues.FontSize], CultureInfo.InvariantCulture);
                }
                catch
                {
                    Debug.LogError("Invalid font size for key: " + parts[(int)TranslationValues.Key] + " with line " + str);
                    continue;
                }
                
                StringSizePair returnValue = new StringSizePair(secondLine, size);

                try
                {
                    // On a duplicate key the first text stays and the later one is only logged.
                    returnVal.Add(parts[(int)TranslationValues.Key], returnValue);
                }
                catch
                {
                    if (returnVal[parts[(int)TranslationValues.Key]].str == returnValue.str)
                    {
                        Debug.LogError("Duplicate Key (" + parts[(int)TranslationValues.Key] + ") - SAME TEXT\n" + returnVal[parts[(int)TranslationValues.Key]].str);
                    }
                    else
                    {
                        Debug.LogError("Duplicate Key (" + parts[(int)TranslationValues.Key] + ") - DIFFERENT TEXT\n1st Text : " + returnVal[parts[(int)TranslationValues.Key]].str + "\n2nd Text : " + returnValue.str);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log("Exception: " + ex.ToString());
        }

        return returnVal;
    }

    /// <summary>
    /// Older format: one line per entry as "key" = "size|x|text"; only the size and third field are
    /// used.
    /// </summary>
    public static Dictionary<string, StringSizePair> ParseLprojWithFile(string filename)
    {
        Dictionary<string, StringSizePair> returnVal = new Dictionary<string, StringSizePair>();
        returnVal.Clear();

        try
        {
            using (StringReader reader = new StringReader(ExternalData.LoadTextFromExternalData(filename)))
            {
                string temp;

                while ((temp = reader.ReadLine()) != null)
                {
                    try
                    {
                        // Splits only at the first '=', so the text may contain '='.
                        string[] parts = temp.Split(new char[] { '=' }, 2);

                        parts[0] = parts[0].Trim().Trim(new char[] { '"' });
                        // Escaped quotes become plain quotes before the surrounding quotes are
                        // trimmed.
                        parts[1] = parts[1].Replace("\\\"", "\"");

                        //Remove the semicolon and whitespace at the end of the line
                        parts[1] = parts[1].Trim().TrimEnd(new char[] { ';' });

                        //Remove the starting and ending ".
                        parts[1] = parts[1].Trim(new char[] { '"' });

                        // Limit of 3 keeps pipes inside the text intact.
                        string[] fontSizeStr = parts[1].Split(new char[] { '|' }, 3);

                        int size = int.Parse(fontSizeStr[0], CultureInfo.InvariantCulture);

                        string translateValue = fontSizeStr[2];

                        StringSizePair returnValue = new StringSizePair(translateValue, size);

                        try
                        {
                            returnVal.Add(parts[0], returnValue);
                        }
                        catch
                        {
                            // Index 0 here means the key, matching parts[0].
                            if (returnVal[parts[(int)TranslationValues.Key]].str == returnValue.str)
                            {
                                Debug.LogError("Duplicate Key (" + parts[(int)TranslationValues.Key] + ") - SAME TEXT\n" + returnVal[parts[(int)TranslationValues.Key]].str);
                            }
                            else
                            {
                                Debug.LogError("Duplicate Key (" + parts[(int)TranslationValues.Key] + ") - DIFFERENT TEXT\n1st Text : " + returnVal[parts[(int)TranslationValues.Key]].str + "\n2nd Text : " + returnValue.str);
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
        return returnVal;
    }

    /// <summary>
    /// Positions of the pipe-separated fields in an entry header.
    /// </summary>
    private enum TranslationValues
    {
        Key = 0,
        FontSize,
        Modifier,
        ReferenceText
    }
}
