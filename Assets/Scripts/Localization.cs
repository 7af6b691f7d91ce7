/*
 * Holds localized strings with their font sizes, filled once by LprojParser in the constructor and
 * looked up by ID. An empty or unknown ID returns a size-28 placeholder instead of failing, and
 * each unknown ID is warned about only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StringSizePair
{
    public string str;
    public int fontSize;

    public StringSizePair(string s, int size)
    {
        str = s;
        fontSize = size;
    }

    public float FontScale()
    {
        // The size is divided by 100, so a size of 28 gives a scale of 0.28.
        return fontSize/100f;
    }
}

public class Localization : ILocalization
{
    public Localization(string fileContent)
    {
        _translationData.AddRange(LprojParser.ParseLORVOZAFormatWithFile(fileContent));
    }

    public StringSizePair TranslateText(string id)
    {
        if(id.Length==0)
        {
            return new StringSizePair( "ID : <Empty String>", 28);
        }

        StringSizePair returnVal = null;

        if (_translationData.TryGetValue(id, out returnVal))
        {
            return returnVal;
        }
        else
        {
            if (!missingKeys.Contains(id))
            {
                Debug.LogWarning("ID: " + id);
                missingKeys.Add(id);
            }
            return new StringSizePair("ID : " + id, 28); 
        }
    }

    private HashSet<string> missingKeys = new HashSet<string>();
    private Dictionary<string, StringSizePair> _translationData = new Dictionary<string, StringSizePair>();
}
