using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the registered scene objects depth-sorted: every frame, each one's z follows the bottom
/// edge of its sprite, so that what stands lower on screen is in front (nearer the camera, at a
/// lower z), behind the GUI (z -620 and below).
/// </summary>
public static class ZManager
{
    /// <summary>
    /// z per screen unit of height: the bottom of the screen (768) comes to -384.
    /// </summary>
    private const float DepthPerUnit = -0.5f;

    private static readonly Dictionary<GameObject, Sprite> mObjects = new Dictionary<GameObject, Sprite>();
    private static GameObject mSorter;

    public static void OnLevelWasLoaded(int level)
    {
        mObjects.Clear();
    }

    public static void RemoveObject(GameObject obj)
    {
        mObjects.Remove(obj);
    }

    /// <summary>
    /// The first object of a scene makes the scene's sorter.
    /// </summary>
    public static void AddGameObject(GameObject obj, Sprite sprite)
    {
        mObjects[obj] = sprite;
        if (mSorter == null)
        {
            mSorter = new GameObject("ZManager");
            mSorter.AddComponent<Sorter>();
        }
    }

    private class Sorter : MonoBehaviour
    {
        private void LateUpdate()
        {
            foreach (KeyValuePair<GameObject, Sprite> entry in new List<KeyValuePair<GameObject, Sprite>>(mObjects))
            {
                if (entry.Key == null)
                {
                    mObjects.Remove(entry.Key);
                }
                else
                {
                    entry.Value.SetZ((entry.Value.GetPosition().y + entry.Value.height) * DepthPerUnit);
                }
            }
        }
    }
}
