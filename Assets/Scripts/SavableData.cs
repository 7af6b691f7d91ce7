using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Base of the save games. The public instance fields of the subclass (less those marked
/// NonSerialized) are kept together as one JSON text, name to value, in the PlayerPrefs entry
/// that Preferences names.
/// </summary>
public class SavableData
{
    [NonSerialized]
    public WSPlayerPrefs Preferences;

    /// <summary>
    /// Set by Load when the stored save does not match its checksum; cleared by Save.
    /// </summary>
    [NonSerialized]
    public bool IsCorrupted;

    protected SavableData(WSPlayerPrefs preferences)
    {
        Preferences = preferences;
    }

    /// <summary>
    /// Fills the fields from the stored save. When nothing is stored, or the save is corrupted,
    /// the fields get InitValues instead.
    /// </summary>
    public void Load()
    {
        string data = Preferences.Data;
        IsCorrupted = Preferences.IsCorrupted;
        if (data == null || IsCorrupted)
        {
            InitValues();
            return;
        }

        Dictionary<string, JsonElement> values = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(data);
        foreach (FieldInfo field in SavedFields)
        {
            JsonElement value;
            if (values.TryGetValue(field.Name, out value))
            {
                field.SetValue(this, value.Deserialize(field.FieldType));
            }
        }
    }

    public virtual void Save()
    {
        Dictionary<string, object> values = new Dictionary<string, object>();
        foreach (FieldInfo field in SavedFields)
        {
            values[field.Name] = field.GetValue(this);
        }
        Preferences.Data = JsonSerializer.Serialize(values, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        IsCorrupted = false;
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The values a save starts with; by default those the fields are declared with.
    /// </summary>
    protected virtual void InitValues()
    {
    }

    private IEnumerable<FieldInfo> SavedFields
    {
        get
        {
            return GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(info => !info.IsDefined(typeof(NonSerializedAttribute), false));
        }
    }
}
