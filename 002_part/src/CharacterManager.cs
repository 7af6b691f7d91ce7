using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's characters: makes them (each a GameObject of its own, which updates itself every
/// frame), hands out the ones free to be dispatched again, and answers where they are. A new level
/// starts a new manager.
/// </summary>
public class CharacterManager
{
    private static CharacterManager mInstance;

    private List<Character> mCharacters = new List<Character>();

    /// <summary>
    /// The workers' look, as the last worker made has it.
    /// </summary>
    private CharacterType mCurrentSpruceType = CharacterType.CharacterType_Worker;

    public static CharacterManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new CharacterManager();
        }
        return mInstance;
    }

    public static void OnLevelWasLoaded(int level)
    {
        mInstance = null;
    }

    /// <summary>
    /// Makes a character of that type, number characterID of those its building employs.
    /// </summary>
    public Character CreateCharacter(CharacterType type, int characterID)
    {
        GameObject characterObject = new GameObject(type.ToString());
        Character character;
        if (type == CharacterType.CharacterType_Thief)
        {
            character = characterObject.AddComponent<ThiefCharacter>();
        }
        else
        {
            character = characterObject.AddComponent<Character>();
            mCurrentSpruceType = type;
        }
        character.Init(type, characterID);
        mCharacters.Add(character);
        return character;
    }

    /// <summary>
    /// A character of that type not out on an action (never dispatched, or gone again), made if
    /// there is none.
    /// </summary>
    public Character GetFreeCharacter(CharacterType type)
    {
        foreach (Character character in mCharacters)
        {
            if (character.GetCharacterType() == type && (character.State is Character.CharacterStateInactive || character.State is Character.CharacterStateInvisible))
            {
                return character;
            }
        }
        return CreateCharacter(type, 0);
    }

    /// <summary>
    /// Takes a character out of the level for good.
    /// </summary>
    public void FreeCharacter(Character character)
    {
        mCharacters.Remove(character);
        Object.Destroy(character.gameObject);
    }

    public CharacterType GetCurrentSpruceType()
    {
        return mCurrentSpruceType;
    }

    /// <summary>
    /// True when another character out in the level (not the one standing at position itself)
    /// is within the distance, given squared, of position.
    /// </summary>
    public bool IsPositionNearAnyCharacter(Vector2 position, float sqrDistance)
    {
        foreach (Character character in mCharacters)
        {
            if (character.State is Character.CharacterStateInactive || character.State is Character.CharacterStateInvisible || character.State is Character.CharacterStateInAction)
            {
                continue;
            }
            Vector2 offset = character.CenterPosition - position;
            if (offset != Vector2.zero && offset.sqrMagnitude < sqrDistance)
            {
                return true;
            }
        }
        return false;
    }
}
