using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's characters (each a GameObject of its own, which updates itself every frame): every
/// frame it sends out the thieves of the thief buildings, making a thief for each; it sends the
/// sanctuary's workers and priests to the buildings whose actions need them, making more as they
/// are all out, and calls them back; it keeps the workers' spruce-up and answers where the
/// characters are. A new level starts a new manager.
/// </summary>
public class CharacterManager
{
    private static CharacterManager mInstance;

    private List<Character> mCharacters = new List<Character>();

    /// <summary>
    /// Each thief building's thief, and the seconds until it goes out again.
    /// </summary>
    private Dictionary<Building, Character> mThieves = new Dictionary<Building, Character>();
    private Dictionary<Building, float> mThiefDelays = new Dictionary<Building, float>();
    private GameObject mUpdater;

    /// <summary>
    /// The workers' mount: the sanctuary's spruce-up makes them camels, then elephants.
    /// </summary>
    [SimpleAttribute]
    private CharacterType mCurrentSpruceType = CharacterType.CharacterType_Worker;

    public static CharacterManager Instance()
    {
        if (mInstance == null)
        {
            mInstance = new CharacterManager();
        }
        return mInstance;
    }

    /// <summary>
    /// A scene change (level -1) drops the manager; a level starting (LevelLoader gives its
    /// number) makes the level's manager, which updates itself from then on.
    /// </summary>
    public static void OnLevelWasLoaded(int level)
    {
        mInstance = null;
        if (level >= 0)
        {
            Instance();
        }
    }

    private CharacterManager()
    {
        mUpdater = new GameObject("CharacterManager");
        mUpdater.AddComponent<Updater>();
    }

    /// <summary>
    /// Each thief building sends its thief to a sanctuary or a temple chosen at random, a random
    /// time between its minimum and maximum frequency after the level starts or the thief is
    /// back from his last outing.
    /// </summary>
    public void Update()
    {
        foreach (Building building in BuildingManager.Instance().GetBuildings())
        {
            ThiefBuildingInfo info = building.GetBuildingInfo() as ThiefBuildingInfo;
            if (info == null)
            {
                continue;
            }
            if (!mThiefDelays.ContainsKey(building))
            {
                mThieves[building] = CreateThief();
                mThiefDelays[building] = Random.Range(info.MinimumFrequencyInSeconds, info.MaximumFrequencyInSeconds);
            }
            Character thief = mThieves[building];
            if (!(thief.State is Character.CharacterStateInactive || thief.State is Character.CharacterStateInvisible))
            {
                continue;
            }
            mThiefDelays[building] -= Time.deltaTime;
            if (mThiefDelays[building] > 0f)
            {
                continue;
            }
            List<Building> targets = BuildingManager.Instance().GetBuildingsOfType(BuildingTypeID.Sanctuary, false);
            targets.AddRange(BuildingManager.Instance().GetBuildingsOfType(BuildingTypeID.Temple, false));
            if (targets.Count > 0)
            {
                thief.Dispatch(new ThiefCharacter.CharacterAction_Thief_Steal(), building, targets[Random.Range(0, targets.Count)]);
                mThiefDelays[building] = Random.Range(info.MinimumFrequencyInSeconds, info.MaximumFrequencyInSeconds);
            }
        }
    }

    private Character CreateThief()
    {
        Character thief = new GameObject("Thief").AddComponent<ThiefCharacter>();
        thief.Init(0);
        mCharacters.Add(thief);
        return thief;
    }

    /// <summary>
    /// Sends workers and priests from the sanctuary to the building, free ones first.
    /// </summary>
    public void DispatchWorkers(Building building, int workers, int priests)
    {
        Building sanctuary = BuildingManager.Instance().GetBuildingsOfType(BuildingTypeID.Sanctuary, false)[0];
        for (int i = 0; i < workers + priests; i++)
        {
            bool priest = i >= workers;
            WorkerCharacter worker = (WorkerCharacter)mCharacters.Find(character => character is WorkerCharacter
                && ((WorkerCharacter)character).IsPriest == priest && character.State is Character.CharacterStateInactive);
            if (worker == null)
            {
                worker = new GameObject(priest ? "Priest" : "Worker").AddComponent<WorkerCharacter>();
                worker.IsPriest = priest;
                worker.Init(mCharacters.Count);
                mCharacters.Add(worker);
            }
            worker.Dispatch(new WorkerCharacter.CharacterAction_Work(), sanctuary, building);
        }
    }

    /// <summary>
    /// The building's action is over or cancelled: its workers and priests go back.
    /// </summary>
    public void RecallWorkers(Building building)
    {
        foreach (Character character in mCharacters)
        {
            WorkerCharacter worker = character as WorkerCharacter;
            if (worker != null)
            {
                worker.Recall(building);
            }
        }
    }

    public List<Character> GetCharacters()
    {
        return mCharacters;
    }

    /// <summary>
    /// A character of a saved game, back in the level from the building he came from: he ends his
    /// outing and is called back as the others; a thief is his building's again, out until he is
    /// back.
    /// </summary>
    public void AddCharacter(Character character, Building source)
    {
        mCharacters.Add(character);
        ThiefBuildingInfo info = source.GetBuildingInfo() as ThiefBuildingInfo;
        if (info != null)
        {
            mThieves[source] = character;
            mThiefDelays[source] = Random.Range(info.MinimumFrequencyInSeconds, info.MaximumFrequencyInSeconds);
        }
    }

    public CharacterType GetCurrentSpruceType()
    {
        return mCurrentSpruceType;
    }

    public void SpruceUp(CharacterType mount)
    {
        mCurrentSpruceType = mount;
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

    private class Updater : MonoBehaviour
    {
        private void Update()
        {
            if (mInstance != null && mInstance.mUpdater == gameObject)
            {
                mInstance.Update();
            }
        }
    }
}
