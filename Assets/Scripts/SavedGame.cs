using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// The level left unfinished, kept as one JSON text in the current profile's GameSaved and put
/// back when the player continues it (ParamsObject.mContinueGame): the resources, the workers'
/// mount, each building and each character out. Of each it keeps the fields marked
/// [SimpleAttribute] or [Vector2Attribute]: plain values as they are, a Vector2 as [x, y], a
/// building as its place in the level's list, a building type as its name, a road's point as its
/// identifier and position, a list item by item, and any other object (a state, an action, a
/// timer, a payload) as its class and its own marked fields.
/// </summary>
public static class SavedGame
{
    private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        Converters = { new JsonStringEnumConverter() }
    };

    /// <summary>
    /// Saves the level being played, level of its episode, in the current profile, with the
    /// achievements' counters.
    /// </summary>
    public static void Save(int level)
    {
        Dictionary<string, object> game = new Dictionary<string, object>();
        game["ResourceManager"] = WriteFields(ResourceManager.Instance());
        game["CharacterManager"] = WriteFields(CharacterManager.Instance());
        game["Buildings"] = BuildingManager.Instance().GetBuildings().ConvertAll(WriteFields);
        List<object> characters = new List<object>();
        foreach (Character character in CharacterManager.Instance().GetCharacters())
        {
            if (!(character.State is Character.CharacterStateInactive || character.State is Character.CharacterStateInvisible))
            {
                Dictionary<string, object> saved = WriteFields(character);
                saved["Position"] = Write(character.CenterPosition);
                characters.Add(saved);
            }
        }
        game["Characters"] = characters;

        SaveGameProfile profile = SaveGameGlobals.Instance.CurrentProfile;
        profile.GameStateEpisodeToLoad = EpisodesManager.Instance.SelectedContent.SaveGameIndex;
        profile.GameStateLevelToLoad = level;
        profile.GameSaved = JsonSerializer.Serialize(game, Options);
        profile.IsValidResume = true;
        AchievementManager.Instance().SaveAchievementsToProfile();
    }

    /// <summary>
    /// Puts the saved game back into the level just loaded without its buildings.
    /// </summary>
    public static void Restore(string text)
    {
        JsonElement game = JsonDocument.Parse(text).RootElement;
        Fill(ResourceManager.Instance(), game.GetProperty("ResourceManager"));
        Fill(CharacterManager.Instance(), game.GetProperty("CharacterManager"));
        foreach (JsonElement saved in game.GetProperty("Buildings").EnumerateArray())
        {
            Building building = Building.CreateBuilding(saved.GetProperty("mOrigInfo").GetString(), saved.GetProperty("mGridX").GetInt32(), saved.GetProperty("mGridY").GetInt32());
            Fill(building, saved);
            building.Restore();
        }
        foreach (JsonElement saved in game.GetProperty("Characters").EnumerateArray())
        {
            Type type = Type.GetType(saved.GetProperty("Class").GetString());
            Character character = (Character)new GameObject(type.Name).AddComponent(type);
            Fill(character, saved);
            character.Init(saved.GetProperty("mCharacterID").GetInt32());
            character.CenterPosition = (Vector2)Read(saved.GetProperty("Position"), typeof(Vector2));
            character.Restore();
            CharacterManager.Instance().AddCharacter(character, (Building)Read(saved.GetProperty("mSource"), typeof(Building)));
        }
    }

    /// <summary>
    /// Ends the saved game (its level won, or a level started from the map): the next level loads
    /// with its own buildings and Play goes on to the map.
    /// </summary>
    public static void End()
    {
        LoadLevelHelper.GetOrCreateParamObject().mContinueGame = false;
        SaveGameProfile profile = SaveGameGlobals.Instance.CurrentProfile;
        profile.GameSaved = "None";
        profile.IsValidResume = false;
        profile.Save();
    }

    private static object Write(object value)
    {
        if (value == null || value is string || value is Array || value.GetType().IsPrimitive || value.GetType().IsEnum)
        {
            return value;
        }
        if (value is Vector2)
        {
            Vector2 vector = (Vector2)value;
            return new float[] { vector.x, vector.y };
        }
        if (value is Building)
        {
            return BuildingManager.Instance().GetBuildings().IndexOf((Building)value);
        }
        if (value is BuildingInfo)
        {
            return ((BuildingInfo)value).buildingType;
        }
        RouteEngine.Location location = value as RouteEngine.Location;
        if (location != null)
        {
            return new Dictionary<string, object> { { "Identifier", location.Identifier }, { "Position", Write(location.Position) } };
        }
        if (value is IList)
        {
            List<object> items = new List<object>();
            foreach (object item in (IList)value)
            {
                items.Add(Write(item));
            }
            return items;
        }
        return WriteFields(value);
    }

    /// <summary>
    /// The object's class and its marked fields.
    /// </summary>
    private static Dictionary<string, object> WriteFields(object value)
    {
        Dictionary<string, object> fields = new Dictionary<string, object>();
        fields["Class"] = value.GetType().FullName;
        foreach (FieldInfo field in MarkedFields(value.GetType()))
        {
            fields[field.Name] = Write(field.GetValue(value));
        }
        return fields;
    }

    private static object Read(JsonElement saved, Type type)
    {
        if (saved.ValueKind == JsonValueKind.Null)
        {
            return null;
        }
        if (type == typeof(Vector2))
        {
            return new Vector2(saved[0].GetSingle(), saved[1].GetSingle());
        }
        if (type == typeof(Building))
        {
            return BuildingManager.Instance().GetBuildings()[saved.GetInt32()];
        }
        if (type == typeof(BuildingInfo))
        {
            return BuildingsInfoLoader.GetBuildingInfo(saved.GetString());
        }
        if (type == typeof(RouteEngine.Location))
        {
            // A point of the roads is the level's own; the character's own spot is made again.
            string identifier = saved.GetProperty("Identifier").GetString();
            return RouteEngine.FindLocation(identifier) ?? new RouteEngine.Location(identifier, (Vector2)Read(saved.GetProperty("Position"), typeof(Vector2)));
        }
        if (saved.ValueKind == JsonValueKind.Object)
        {
            object value = RuntimeHelpers.GetUninitializedObject(Type.GetType(saved.GetProperty("Class").GetString()));
            Fill(value, saved);
            return value;
        }
        if (typeof(IList).IsAssignableFrom(type) && !type.IsArray)
        {
            IList list = (IList)Activator.CreateInstance(type);
            foreach (JsonElement item in saved.EnumerateArray())
            {
                list.Add(Read(item, type.GetGenericArguments()[0]));
            }
            return list;
        }
        return saved.Deserialize(type, Options);
    }

    /// <summary>
    /// Sets the object's marked fields that the save holds.
    /// </summary>
    private static void Fill(object target, JsonElement saved)
    {
        foreach (FieldInfo field in MarkedFields(target.GetType()))
        {
            JsonElement value;
            if (saved.TryGetProperty(field.Name, out value))
            {
                field.SetValue(target, Read(value, field.FieldType));
            }
        }
    }

    /// <summary>
    /// The fields marked [SimpleAttribute] or [Vector2Attribute] of the type and of its bases.
    /// </summary>
    private static List<FieldInfo> MarkedFields(Type type)
    {
        List<FieldInfo> fields = new List<FieldInfo>();
        for (; type != null; type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (field.IsDefined(typeof(SimpleAttribute), false) || field.IsDefined(typeof(Vector2Attribute), false))
                {
                    fields.Add(field);
                }
            }
        }
        return fields;
    }
}
